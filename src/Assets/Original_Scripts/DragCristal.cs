/*
 * Lets the player drag a crystal onto a free Base, moving the ocupado flag from the old base to
 * the new one; other drops send it back. The static win flag locks dragging and rotating.
 */
using UnityEngine;

public class DragCristal : MonoBehaviour
{
    public static GameObject itemBeingDragged;
    public static bool win;

    private Vector3 startPosition;
    private Transform startParent;

    public void OnBeginDrag()
    {
        if (!win)
        {
            itemBeingDragged = gameObject;
            startPosition = transform.position;
            startParent = transform.parent;
            // Off while dragging so the drop raycast finds what lies under the cursor, not this
            // crystal; it is re-enabled right after that raycast.
            GetComponent<Collider2D>().enabled = false;
        }
    }

    public void OnDrag()
    {
        if (!win)
        {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    public void OnEndDrag()
    {
        if (win)
        {
            return;
        }
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        GetComponent<Collider2D>().enabled = true;
        Base target = hit.collider ? hit.collider.GetComponent<Base>() : null;
        // Dropping a crystal on its own base fails here, as that base is still ocupado, so the
        // crystal returns to its start.
        if (target && !target.ocupado)
        {
            Base old = startParent.GetComponent<Base>();
            if (old)
            {
                old.ocupado = false;
            }
            target.ocupado = true;
            transform.SetParent(target.transform);
            transform.localPosition = Vector3.zero;
        }
        else
        {
            transform.SetParent(startParent);
            transform.position = startPosition;
        }
    }

    public void ChangeRotation()
    {
        if (!win)
        {
            GetComponent<ReceptorLaser>().ChangeRotation();
        }
    }
}
