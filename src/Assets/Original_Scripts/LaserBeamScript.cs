/*
 * Traces a laser past reflecting, splitting and power receptors by raycasting, and lays a fixed
 * pool of UI segment objects along the path. Launch records the start point and starts a
 * coroutine. On every physics step the coroutine hides all segments, resets the shared size
 * counter and receptor, and traces rightward from Positions[0] again. LaunchLaser places segment
 * size at Positions[size], casts a ray, stores the hit point in Positions[size+1] and stretches
 * the segment to it. It then recurses through the SetReflection methods, or at a split receptor
 * continues itself and also calls LaunchSecondLaser. Power receptors reached get this beam's
 * LaserID and a power value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LaserBeamScript : MonoBehaviour
{
    /// <summary>
    /// Fixed rotations for the four straight directions; diagonal rotations are built inline in
    /// LaunchLaser and LaunchSecondLaser.
    /// </summary>
    private readonly Quaternion DownRotation = new Quaternion(0,0,90,-90);
    private readonly Quaternion UpRotation = new Quaternion(0, 0, 90, 90);
    private readonly Quaternion LeftRotation = new Quaternion(0, 0, 180, 0);
    private readonly Quaternion RightRotation = Quaternion.identity;

    /// <summary>
    /// Compared by exact equality with the dir argument; DiagonalArribaIzquierda has no rotation
    /// branch, so a segment sent that way would keep its previous rotation.
    /// </summary>
    private readonly Vector2 DiagonalIzquierda = new Vector2(-1,-1);
    private readonly Vector2 DiagonalDerecha = new Vector2(1, -1);
    private readonly Vector2 DiagonalArribaIzquierda = new Vector2(-1, 1);
    private readonly Vector2 DiagonalArribaDerecha = new Vector2(1, 1);

    public int Rotation;
    /// <summary>
    /// Power goes to a reflecting receptor whose power is zero, is halved for a split receptor, and
    /// is used directly at a power receptor when no receptor came before it. LaserID picks which of
    /// the three PowerReceptor slots this beam feeds.
    /// </summary>
    public int Power;
    public int LaserID;
    /// <summary>
    /// size indexes both the current segment in LaserArray and its start point in Positions; size2
    /// does the same for the second branch after a split.
    /// </summary>
    private int size;
    private int size2;

    private readonly WaitForFixedUpdate waitFrame = new WaitForFixedUpdate();
    /// <summary>
    /// Static and shared by every beam: setting it ends every LaserLoop after its current step.
    /// </summary>
    public static bool StopLaser;

    /// <summary>
    /// Overwritten by every raycast, including those made in recursive calls.
    /// </summary>
    private RaycastHit2D ray;
    /// <summary>
    /// Chain of segment start points in ten slots; Positions[size+1] is the end of segment size.
    /// </summary>
    private Vector2[] Positions;
    private Transform[] LaserArray;
    /// <summary>
    /// Last receptor reached in the current trace, cleared at the start of each step; it decides
    /// what power reaches a power receptor.
    /// </summary>
    private ReceptorLaser _Receptor;
    private Coroutine laserRoutine;
    public Transform Lasers;

    /// <summary>
    /// Returns the array itself; after Launch replaces Positions, a reference returned earlier no
    /// longer follows the trace.
    /// </summary>
    public Vector2[] GetPositionsArray()
    {
        return Positions;
    }

    public Transform[] GetLaserArray()
    {
        return LaserArray;
    }

    /// <summary>
    /// Uses Lasers' children as the segment pool, in child order. Lasers must have at most ten
    /// children because both arrays are fixed at ten. Slots past childCount stay null and are
    /// skipped by the hide loops.
    /// </summary>
    void Awake()
    {
        LaserArray = new Transform[10];
        Positions = new Vector2[10];

        for (int i = 0; i < Lasers.childCount; i++)
        {
            LaserArray[i] = Lasers.GetChild(i);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Needs Awake to have run first: it replaces Positions, seeds the start point with this
    /// object's position and starts the tracing coroutine.
    /// </summary>
    public void Launch()
    {
        Positions = new Vector2[10];
        Positions[0] = transform.position;
        laserRoutine = StartCoroutine(LaserLoop());
    }

    /// <summary>
    /// Stops tracing, clears every point and hides every segment, leaving only the start point
    /// ready for the next trace.
    /// </summary>
    public void Restart()
    {
        if (laserRoutine != null)
        {
            StopCoroutine(laserRoutine);
            laserRoutine = null;
        }

        for (int i = 0; i < Positions.Length; i++)
        {
            Positions[i] = Vector2.zero;
        }

        for (int i = 0; i < LaserArray.Length; i++)
        {
            if (LaserArray[i])
            {
                LaserArray[i].gameObject.SetActive(false);
            }
        }

        Positions[0] = transform.position;
    }

    /// <summary>
    /// Hiding everything first means only segments that this trace places again stay visible.
    /// Resetting size and _Receptor makes each trace start at segment 0 with no receptor from the
    /// previous step.
    /// </summary>
    IEnumerator LaserLoop()
    {
        while (!StopLaser)
        {
            for (int i = 0; i < LaserArray.Length; i++)
            {
                if (LaserArray[i])
                {
                    LaserArray[i].gameObject.SetActive(false); 
                }
            }

            size = 0;
            _Receptor = null;
            // Every trace leaves Positions[0] heading right.
            LaunchLaser(Vector2.right);
            yield return waitFrame;
        }
    }

    /// <summary>
    /// One call can lay several segments, because reflections and splits call back into this method
    /// with the next slot.
    /// </summary>
    void LaunchLaser(Vector2 dir)
    {
        // Keeps the write to Positions[size+1] inside the ten slots, so there are at most nine
        // segments per trace; calls are ignored once size reaches 9.
        if (size + 1 >= Positions.Length) return;

        // dir only ever comes from the fixed straight and diagonal vectors, so exact equality
        // picks the branch.
        if (dir == Vector2.up)
        {
            LaserArray[size].GetComponent<RectTransform>().rotation = UpRotation;
        }
        else if (dir == -Vector2.up)
        {
            LaserArray[size].GetComponent<RectTransform>().rotation = DownRotation;
        }
        else if (dir == -Vector2.right)
        {
            LaserArray[size].GetComponent<RectTransform>().rotation = LeftRotation;
        }
        else if (dir == Vector2.right)
        {
            LaserArray[size].GetComponent<RectTransform>().rotation = RightRotation;
        }
        else if (dir == DiagonalDerecha)
        {
            LaserArray[size].GetComponent<RectTransform>().rotation = new Quaternion(0, 0, -90, 180);
        }
        else if (dir == DiagonalIzquierda)
        {
            LaserArray[size].GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 90, -37f);
        }
        else if (dir == DiagonalArribaDerecha)
        {
            LaserArray[size].GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 90, 180);
        }
        LaserArray[size].transform.position = Positions[size];
        LaserArray[size].gameObject.SetActive(true);

        
        // Editor-only debug line for the down-left diagonal, visible in the Scene view.
        if (dir == DiagonalIzquierda)
        {
            Debug.DrawLine(Positions[size] + dir / 2, Positions[size] + dir * 20);
        }

        // Starting half a direction step ahead keeps the ray off the collider at Positions[size],
        // which is the receptor just reached. No distance is given, so the cast is unbounded.
        ray = Physics2D.Raycast(Positions[size] + dir / 2, dir);
        if (ray.collider)
        {
            if (ray.collider.tag == "Receptor")
            {
                // The segment width is the gap in hundredths of a unit plus a tenth more, with
                // height 100. For example, a 3-unit gap gives 300 + 30 = 330. Horizontal moves use
                // the x gap; all others use the y gap.
                Positions[size + 1] = ray.collider.transform.position;
                if (dir == Vector2.right || dir == -Vector2.right)
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2((Mathf.Abs((Positions[size].x - Positions[size + 1].x)) * 100) + ((Mathf.Abs((Positions[size].x - Positions[size + 1].x)) * 100) / 10), 100);
                }
                else
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) + (Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) / 10), 100);
                }

                size++;

                // The hit point now starts the next segment.
                _Receptor = ray.collider.GetComponent<ReceptorLaser>();

                // A receptor keeps the power of the first beam that reached it while its power was
                // zero. Nothing here resets it, so later beams read that first value.
                if (_Receptor.GetPower() == 0)
                {
                    _Receptor.SetPower(Power);    
                }

                // Only non-prism receptors reflect. Vertical and Look choose the turn: Look 0 or 2
                // uses the normal map and 1 or 3 the inverted one. A diagonal dir matches no
                // reflection branch, so the trace ends here.
                if (_Receptor.prisma == false)
                {
                    if (_Receptor)
                    {
                        if (_Receptor.Vertical)
                        {
                            switch (_Receptor.Look)
                            {
                                case 0:
                                case 2:
                                    SetReflectionVerticalNormal(dir);
                                break;

                                case 1:
                                case 3:
                                    SetReflectionVerticalInvert(dir);
                                  break;
                            }
                        }
                        else
                        {
                            switch (_Receptor.Look)
                            {
                                case 0:
                                case 2:
                                    SetReflectionHorizontalNormal(dir);
                                    break;

                                case 1:
                                case 3:
                                    SetReflectionHorizontalInvert(dir);
                                    break;
                            }
                        }
                    }
                }


            }
            else if (ray.collider.tag == "ReceptorTriangulo")
            {
                // Split receptors are hit on a child collider, so the point is the parent's
                // position. This segment is the gap in hundredths plus 30 and keeps its current
                // height.
                Positions[size + 1] = ray.collider.transform.parent.position;
                if (dir == Vector2.right || dir == -Vector2.right)
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Abs((Positions[size].x - Positions[size + 1].x) * 100) + 30, LaserArray[size].GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) + 30, LaserArray[size].GetComponent<RectTransform>().sizeDelta.y);
                }

                size++;

                _Receptor = ray.collider.GetComponentInParent<ReceptorLaser>();
                // Stores half this beam's power using integer division: Power 75 stores 37.
                _Receptor.SetPower(Power / 2);

                if (dir == Vector2.right || dir == -Vector2.right)
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2((Mathf.Abs((Positions[size].x - Positions[size + 1].x)) * 100) + ((Mathf.Abs((Positions[size].x - Positions[size + 1].x)) * 100) / 10), 100);
                }
                else
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) + (Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) / 10), 100);
                }

                // Only downward and rightward arrivals split. The main branch goes on from slot
                // size, and size2 = size + 4 reserves slots four ahead for the second branch. For
                // example, a split at the first hop gives size 1 and size2 5. Any other arrival
                // direction ends the trace at the split receptor.
                if (dir == -Vector2.up)
                {
                    size2 = size + 4;
                    LaunchLaser(DiagonalIzquierda);
                    LaunchSecondLaser(DiagonalDerecha);
                }
                else if (dir == Vector2.right)
                {
                    size2 = size + 4;
                    LaunchLaser(DiagonalDerecha);
                    LaunchSecondLaser(DiagonalArribaDerecha);
                }
            }
            else if (ray.collider.tag == "ReceptorPower")
            {
                // Length depends on the arrival direction. Downward uses the y gap plus a
                // fifteenth, so 3 units gives 300 + 20 = 320. Down-left also adds half the x gap
                // in hundredths. Other directions keep the previous width.
                Positions[size + 1] = ray.collider.transform.position;

                if (dir == -Vector2.up)
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) + (Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) / 15), LaserArray[size].GetComponent<RectTransform>().sizeDelta.y);
                }
                else if (dir == DiagonalIzquierda)
                {
                    LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) + (Mathf.Abs((Positions[size].y - Positions[size + 1].y) * 100) / 15) + (Mathf.Abs((Positions[size].x - Positions[size + 1].x) * 100)/2), LaserArray[size].GetComponent<RectTransform>().sizeDelta.y);
                }

                size++;
                //Sin espejo ni prisma delante llega la potencia del propio laser
                int power = _Receptor ? _Receptor.GetPower() : Power;

                // The collider must carry a PowerReceptor; an ID outside 1 to 3 delivers nothing.
                switch (LaserID)
                {
                    case 1:
                        ray.collider.GetComponent<PowerReceptor>().SetPowerReceptor(1, power);
                        break;

                    case 2:
                        ray.collider.GetComponent<PowerReceptor>().SetPowerReceptor(2, power);
                        break;

                    case 3:
                        ray.collider.GetComponent<PowerReceptor>().SetPowerReceptor(3, power);
                        break;
                }
            }
            else
            {
                // Some other collider was hit: a fixed 1500 by 100 segment runs on in dir and the
                // trace ends.
                LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(1500, 100);
            }
        }
        else
        {
            LaserArray[size].GetComponent<RectTransform>().sizeDelta = new Vector2(1500, 100);
        }
    }

    /// <summary>
    /// Second branch of a split, limited to one segment. It starts from Positions[size2 - 4], which
    /// is the split point captured before the main branch ran. Only a power receptor counts as a
    /// hit.
    /// </summary>
    void LaunchSecondLaser(Vector2 dir)
    {
        // Same ten-slot bound as LaunchLaser, applied to size2.
        if (size2 + 1 >= Positions.Length) return;

        if (dir == Vector2.up)
        {
            LaserArray[size2].GetComponent<RectTransform>().rotation = UpRotation;
        }
        else if (dir == -Vector2.up)
        {
            LaserArray[size2].GetComponent<RectTransform>().rotation = DownRotation;
        }
        else if (dir == -Vector2.right)
        {
            LaserArray[size2].GetComponent<RectTransform>().rotation = LeftRotation;
        }
        else if (dir == Vector2.right)
        {
            LaserArray[size2].GetComponent<RectTransform>().rotation = RightRotation;
        }
        else if (dir == DiagonalDerecha)
        {
            LaserArray[size2].GetComponent<RectTransform>().rotation = new Quaternion(0, 0, -90, 180);
        }
        else if (dir == DiagonalIzquierda)
        {
            LaserArray[size2].GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 90, -37f);
        }
        else if (dir == DiagonalArribaDerecha)
        {
            LaserArray[size2].GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 90, 180);
        }
        Positions[size2] = Positions[size2 - 4];
        LaserArray[size2].transform.position = Positions[size2 - 4];
        LaserArray[size2].gameObject.SetActive(true);

        ray = Physics2D.Raycast(Positions[size2] + dir / 2, dir);
        if (ray.collider)
        {
            if (ray.collider.tag == "ReceptorPower")
            {
                Positions[size2 + 1] = ray.collider.transform.position;

                // Width is the y gap in hundredths plus 30, and the height is kept.
                LaserArray[size2].GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Abs((Positions[size2].y - Positions[size2 + 1].y) * 100) + 30, LaserArray[size2].GetComponent<RectTransform>().sizeDelta.y);
 
                size2++;

                // Power comes from _Receptor, which after a split is the split receptor unless the
                // main branch reached another receptor first.
                switch (LaserID)
                {
                    case 1:
                        ray.collider.GetComponent<PowerReceptor>().SetPowerReceptor(1, _Receptor.GetPower());
                        break;

                    case 2:
                        ray.collider.GetComponent<PowerReceptor>().SetPowerReceptor(2, _Receptor.GetPower());
                        break;

                    case 3:
                        ray.collider.GetComponent<PowerReceptor>().SetPowerReceptor(3, _Receptor.GetPower());
                        break;
                }
            }
            else
            {
                // Miss or other collider: a segment 1000 wide runs off in dir, keeping its height.
                LaserArray[size2].GetComponent<RectTransform>().sizeDelta = new Vector2(1000, LaserArray[size2].GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        else
        {
            LaserArray[size2].GetComponent<RectTransform>().sizeDelta = new Vector2(1000, LaserArray[size2].GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// Vertical receptor with Look 0 or 2: up turns right, down turns left, left turns down and
    /// right turns up. Other directions do nothing. This is the same map as
    /// SetReflectionHorizontalInvert.
    /// </summary>
    void SetReflectionVerticalNormal(Vector2 dir)
    {
        if (dir == Vector2.up)
        {
            LaunchLaser(Vector2.right);
        }
        else if(dir == -Vector2.up)
        {
            LaunchLaser(-Vector2.right);
        }
        else if(dir == -Vector2.right)
        {
            LaunchLaser(-Vector2.up);
        }
        else if(dir == Vector2.right)
        {
            LaunchLaser(Vector2.up);
        }
    }
    
    /// <summary>
    /// Vertical receptor with Look 1 or 3 takes the opposite turns: up to left, down to right, left
    /// to up and right to down. This is the same map as SetReflectionHorizontalNormal.
    /// </summary>
    void SetReflectionVerticalInvert(Vector2 dir)
    {
        if (dir == Vector2.up)
        {
            LaunchLaser(-Vector2.right);
        }
        else if(dir == -Vector2.up)
        {
            LaunchLaser(Vector2.right);
        }
        else if(dir == -Vector2.right)
        {
            LaunchLaser(Vector2.up);
        }
        else if(dir == Vector2.right)
        {
            LaunchLaser(-Vector2.up);
        }
    }

    /// <summary>
    /// Horizontal receptor with Look 0 or 2; each turn continues the trace in the next segment
    /// slot.
    /// </summary>
    void SetReflectionHorizontalNormal(Vector2 dir)
    {
        if (dir == Vector2.up)
        {
            LaunchLaser(-Vector2.right);
        }
        else if(dir == -Vector2.up)
        {
            LaunchLaser(Vector2.right);
        }
        else if(dir == -Vector2.right)
        {
            LaunchLaser(Vector2.up);
        }
        else if(dir == Vector2.right)
        {
            LaunchLaser(-Vector2.up);
        }
    }
    
    /// <summary>
    /// Horizontal receptor with Look 1 or 3.
    /// </summary>
    void SetReflectionHorizontalInvert(Vector2 dir)
    {
        if (dir == Vector2.up)
        {
            LaunchLaser(Vector2.right);
        }
        else if(dir == -Vector2.up)
        {
            LaunchLaser(-Vector2.right);
        }
        else if(dir == -Vector2.right)
        {
            LaunchLaser(-Vector2.up);
        }
        else if(dir == Vector2.right)
        {
            LaunchLaser(Vector2.up);
        }
    }
}
