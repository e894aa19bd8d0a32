using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A UI button: down while pressed, clicked when the press is released.
/// </summary>
public class MenuButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public event Action<MenuButton> Click;

	public bool IsButtonDown { get; private set; }

	public void OnPointerDown(PointerEventData eventData) {
		IsButtonDown = true;
	}

	public void OnPointerUp(PointerEventData eventData) {
		IsButtonDown = false;
		if(Click != null) {
			Click(this);
		}
	}
}
