/*
 * Tracks whether a pointer is held down on this UI object: pressed is set on pointer down and
 * cleared on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public bool updateEveryFrame;
	private bool pressed;


	public void OnPointerDown(PointerEventData eventData)
	{
		pressed = true;
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		pressed = false;
	}

	void Update()
	{
	}
}
