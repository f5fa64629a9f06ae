/*
 * Drags a piece with the mouse and drops it into an empty ReceptorPieza slot, centred on it; any
 * other drop puts it back under its old parent at its old world position.
 */
using UnityEngine;

public class DragMe : MonoBehaviour
{
	public static GameObject itemBeingDragged;

	Vector3 startPosition;
	Transform startParent;

	public void OnBeginDrag()
	{
		itemBeingDragged = gameObject;
		startPosition = transform.position;
		startParent = transform.parent;
	}

	public void OnDrag()
	{
		transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	public void OnEndDrag()
	{
		itemBeingDragged = null;
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		// A slot counts as empty only while it has no child transforms.
		if (hit.collider && hit.collider.GetComponent<ReceptorPieza>() && hit.collider.transform.childCount == 0)
		{
			transform.SetParent(hit.collider.transform);
			transform.localPosition = Vector3.zero;
		}
		else
		{
			transform.SetParent(startParent);
			transform.position = startPosition;
		}
	}
}
