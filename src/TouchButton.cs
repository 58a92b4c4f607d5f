using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Экранная кнопка. IsDownPressed is true while the button is held, and IsPressed is true for one
/// frame after a tap ends.
/// </summary>
public class TouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private bool held;
	private int releasedFrame = -1;

	public void OnPointerDown(PointerEventData eventData){
		held = true;
	}

	public void OnPointerUp(PointerEventData eventData){
		held = false;
		releasedFrame = Time.frameCount;
	}

	void OnDisable(){
		held = false;
	}

	public bool IsDownPressed(){
		return held;
	}

	public bool IsPressed(){
		return releasedFrame == Time.frameCount - 1;
	}

}
