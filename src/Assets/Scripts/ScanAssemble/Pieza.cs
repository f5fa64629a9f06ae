/*
 * Holds the id that Assemble compares with its slot's ReceptorID.
 */
using UnityEngine;


public class Pieza : MonoBehaviour
{
	public int id;
}
