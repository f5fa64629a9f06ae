/*
 * Holds a single integer direction value on a scene object; no behaviour.
 */
using UnityEngine;

public class Beam : MonoBehaviour
{
    public int direction;
}
