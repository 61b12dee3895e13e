/*
 * Logs the dragged object whenever something is dropped onto this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropHandler : MonoBehaviour, IDropHandler {

	// Use this for initialization
	void Start () {
	
	}
	
	public void OnDrop (PointerEventData data) {
        Debug.Log("Drop " + data.pointerDrag);
	}
}
