/*
 * Data only: an id and an occupied flag for a slot.
 */
using UnityEngine;


public class Base : MonoBehaviour
{
	public bool ocupado;

	public int id;
}
