/*
 * Makes this Image catch pointer events only while DragMe.itemBeingDragged is set. It scales the
 * dragged item to 1.5 on pointer enter and back to 1 on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeFiguraScript : MonoBehaviour
{
	Image MyImage;

	void Awake()
	{
		MyImage = GetComponent<Image>();
	}

	void Update()
	{
		if(DragMe.itemBeingDragged)
		{
			MyImage.raycastTarget = true;
		}
		else
		{
			MyImage.raycastTarget = false;
		}
	}

	public void OnPointerEnter()
	{
		if(DragMe.itemBeingDragged)
		{
			DragMe.itemBeingDragged.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
		}
	}

	public void OnPointerExit()
	{
		if (DragMe.itemBeingDragged)
		{
			DragMe.itemBeingDragged.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		}
	}
}
