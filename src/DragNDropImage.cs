/*
 * Lets a UI image be dragged: pointer down raises onDragStart, each drag moves the image by the
 * pointer's movement, and pointer up raises onDrop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


[RequireComponent(typeof(Image))]
public class DragNDropImage : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	Image target;
	Vector2 pointerStartPos;
	Vector2 targetStartPos;
	RectTransform canvasRT;
	float canvasWidth;
	float canvasHeight;
	float screenWidth;
	float screenHeight;

	public UnityEvent onDragStart;
	public UnityEvent onDrop;


	bool inited;
	PointerEventData pointer;

	void Init()
	{
		target = GetComponent<Image>();
		canvasRT = target.canvas.GetComponent<RectTransform>();
		canvasWidth = canvasRT.sizeDelta.x;
		canvasHeight = canvasRT.sizeDelta.y;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		inited = true;
	}

	public void OnPointerDown(PointerEventData data)
	{
		// Sizes are read on the first press, because OnDrag needs them.
		if (!inited)
			Init();

		if (onDragStart != null)
			onDragStart.Invoke();
	}

	public void OnPointerUp(PointerEventData data)
	{
		if (onDrop != null)
			onDrop.Invoke();
	}

	public void OnDrag(PointerEventData data)
	{
		var delta = data.delta;
		// Converts screen pixels to canvas units; a 1080-wide screen over a 540-wide canvas turns
		// a 10-pixel move into 5.
		delta.x *= canvasWidth / screenWidth;
		delta.y *= canvasHeight / screenHeight;
		target.rectTransform.anchoredPosition += delta;
	}
}
