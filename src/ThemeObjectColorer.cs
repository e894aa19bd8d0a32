using UnityEngine;

/// <summary>
/// Colours its ring with the theme's object colour, now and on every theme change until it is
/// destroyed.
/// </summary>
public class ThemeObjectColorer : MonoBehaviour {
	private ThemeHandler _themeHandler;

	public void SetThemeHandler(ThemeHandler themeHandler) {
		_themeHandler = themeHandler;
		_themeHandler.ThemeChanged += ApplyColor;
		ApplyColor();
	}

	private void ApplyColor() {
		GetComponent<Ring>().Color = _themeHandler.ObjectColor;
	}

	private void OnDestroy() {
		if(_themeHandler != null) {
			_themeHandler.ThemeChanged -= ApplyColor;
		}
	}
}
