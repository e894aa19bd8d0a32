using System;
using UnityEngine;

/// <summary>
/// Sits on the menu's root: fades its canvas groups and, while not locked, reports a press that is on
/// none of its buttons.
/// </summary>
public class MenuHandler : MonoBehaviour {
	public bool Locked;

	public event Action ClickedWithNoButtonsDown;

	/// <summary>
	/// Zero seconds sets the alpha at once.
	/// </summary>
	public void FadeCanvasGroup(CanvasGroup group, float alpha, float seconds) {
		Go.killAllTweensWithTarget(group);
		if(seconds <= 0f) {
			group.alpha = alpha;
			return;
		}
		Go.to(group, seconds, new GoTweenConfig().floatProp("alpha", alpha));
	}

	private void Update() {
		if(Locked || !Input.GetMouseButtonDown(0)) {
			return;
		}
		foreach(MenuButton button in GetComponentsInChildren<MenuButton>()) {
			if(button.IsButtonDown) {
				return;
			}
		}
		if(ClickedWithNoButtonsDown != null) {
			ClickedWithNoButtonsDown();
		}
	}
}
