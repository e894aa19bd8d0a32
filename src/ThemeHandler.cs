using System;
using UnityEngine;

/// <summary>
/// The scene's themes. Setting ThemeIndex applies that theme, wrapping past the last, to the game's
/// background and floor, and tells the object colourers.
/// </summary>
public class ThemeHandler : MonoBehaviour {
	[Serializable]
	public class Theme {
		public Color BackgroundColor;
		public Color FloorColor;
		public Color ObjectColor;
	}

	public GameHandler GameHandler;
	public Theme[] Themes;

	private Theme _theme;

	public event Action ThemeChanged;

	public int ThemeIndex {
		set {
			_theme = Themes[value % Themes.Length];
			GameHandler.BackgroundColor = _theme.BackgroundColor;
			GameHandler.FloorColor = _theme.FloorColor;
			if(ThemeChanged != null) {
				ThemeChanged();
			}
		}
	}

	public Color ObjectColor {
		get {
			return (_theme ?? Themes[0]).ObjectColor;
		}
	}
}
