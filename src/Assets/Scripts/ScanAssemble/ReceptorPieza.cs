/*
 * Holds the id a slot expects its child Pieza to carry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceptorPieza : MonoBehaviour
{
	public int ReceptorID;
}
