// Stand-in for the tween library (not the library): what a tween moves, with which ease, after which
// delay, and what it calls when it ends.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig {
	/// <summary>
	/// Each property moved: its name, the part of a Vector3 moved (-1 all of it, 0 x, 1 y; a float
	/// property ignores it), the end value (a single number in x) and whether it adds to the start.
	/// </summary>
	internal List<(string Name, int Axis, Vector3 End, bool Relative)> _properties = new List<(string, int, Vector3, bool)>();
	internal GoEaseType _easeType = GoEaseType.Linear;
	internal float _delay;
	internal Action<GoTween> _onComplete;

	public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false) {
		_properties.Add((propertyName, -1, endValue, isRelative));
		return this;
	}

	public GoTweenConfig vector3XProp(string propertyName, float endValue, bool isRelative = false) {
		_properties.Add((propertyName, 0, new Vector3(endValue, 0f), isRelative));
		return this;
	}

	public GoTweenConfig vector3YProp(string propertyName, float endValue, bool isRelative = false) {
		_properties.Add((propertyName, 1, new Vector3(endValue, 0f), isRelative));
		return this;
	}

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false) {
		_properties.Add((propertyName, -1, new Vector3(endValue, 0f), isRelative));
		return this;
	}

	/// <summary>
	/// Tweens a transform's Euler angles.
	/// </summary>
	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false) {
		return vector3Prop("eulerAngles", endValue, isRelative);
	}

	public GoTweenConfig setEaseType(GoEaseType easeType) {
		_easeType = easeType;
		return this;
	}

	public GoTweenConfig setDelay(float seconds) {
		_delay = seconds;
		return this;
	}

	public GoTweenConfig onComplete(Action<GoTween> onComplete) {
		_onComplete = onComplete;
		return this;
	}
}
