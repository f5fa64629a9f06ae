/*
 * Holds a receptor's facing (Look 0 to 3), whether it is a prism or vertical, and the power a beam
 * set on it. Start sets the initial rotation from Look. ChangeRotation steps Look and turns the
 * object a quarter turn clockwise with a matching sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceptorLaser: AnimSoundScript
{
    public static AudioClip[] FiguraRotacion;
    public static AudioClip FiguraMover;
    public int Look;
    public bool prisma;
    public bool Vertical;
    public Sprite Figura,FiguraSeleccionada;
    int Power;

    public void SetPower(int power)
    {
        Power = power;
    }

    public int GetPower()
    {
        return Power;
    }

    void Start()
    {
        // A Look outside 0 to 3 falls back to no rotation.
        switch (Look)
        {
            case 0:
                transform.rotation = Quaternion.identity;
            break;
            case 1:
                transform.rotation = new Quaternion(0,0,-270,270);
            break;
            case 2:
                transform.rotation = new Quaternion(0,0,-180,0);
            break;
            case 3:
                transform.rotation = new Quaternion(0,0,270,270);
            break;        
            default:
                transform.rotation = Quaternion.identity;
            break;
        }
    }

    public void ChangeRotation()
    {
        // Wraps 3 back to 0; FiguraRotacion needs four clips, indexed by the new Look.
        if (Look >= 3)
            Look = 0;
        else
            Look++;

        myAudio.clip = FiguraRotacion[Look];
        myAudio.Play();
        transform.Rotate(new Vector3(0, 0, -90));
    }

    private enum _LookAt
    {
        up, rigth, down, left
    }
}
