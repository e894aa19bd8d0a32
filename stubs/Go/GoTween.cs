// Stand-in for the tween library (not the library): moves its target's properties from their values
// at the start to the end values, then calls onComplete. It ends early when destroyed or when its
// target is.
using System;
using System.Reflection;
using UnityEngine;

public class GoTween {
	internal object _target;
	internal bool _destroyed;

	private float _duration;
	private GoTweenConfig _config;
	private float _elapsed;
	private Vector3[] _start;

	internal GoTween(object target, float duration, GoTweenConfig config) {
		_target = target;
		_duration = duration;
		_config = config;
	}

	public void destroy() {
		_destroyed = true;
	}

	/// <summary>
	/// Advances the tween by one frame; returns whether it has ended.
	/// </summary>
	internal bool Update(float deltaTime) {
		if(_destroyed || (_target is UnityEngine.Object obj && obj == null)) {
			return true;
		}
		_elapsed += deltaTime;
		if(_elapsed < _config._delay) {
			return false;
		}
		if(_start == null) {
			_start = _config._properties.ConvertAll(p => Read(p.Name, p.Axis)).ToArray();
		}
		float t = _duration > 0f ? Mathf.Clamp01((_elapsed - _config._delay) / _duration) : 1f;
		float eased = Ease(t);
		for(int i = 0; i < _start.Length; i++) {
			(string name, int axis, Vector3 end, bool relative) = _config._properties[i];
			Write(name, axis, _start[i] + ((relative ? _start[i] + end : end) - _start[i]) * eased);
		}
		if(t < 1f) {
			return false;
		}
		_destroyed = true;
		if(_config._onComplete != null) {
			_config._onComplete(this);
		}
		return true;
	}

	private float Ease(float t) {
		switch(_config._easeType) {
			case GoEaseType.SineIn:
				return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case GoEaseType.SineOut:
				return Mathf.Sin(t * Mathf.PI / 2f);
			case GoEaseType.SineInOut:
				return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case GoEaseType.ElasticOut:
				return t >= 1f ? 1f : 1f + (float)Math.Pow(2, -10 * t) * Mathf.Sin((t * 10f - 0.75f) * Mathf.PI * 2f / 3f);
			default:
				return t;
		}
	}

	/// <summary>
	/// A float, or the part of a Vector3 that is moved, comes back in x.
	/// </summary>
	private Vector3 Read(string name, int axis) {
		object value = Access(name, null);
		if(value is float f) {
			return new Vector3(f, 0f);
		}
		Vector3 vector = (Vector3)value;
		return axis == 0 ? new Vector3(vector.x, 0f) : axis == 1 ? new Vector3(vector.y, 0f) : vector;
	}

	private void Write(string name, int axis, Vector3 value) {
		object current = Access(name, null);
		if(current is float) {
			Access(name, value.x);
		} else if(axis < 0) {
			Access(name, value);
		} else {
			Vector3 vector = (Vector3)current;
			if(axis == 0) {
				vector.x = value.x;
			} else {
				vector.y = value.x;
			}
			Access(name, vector);
		}
	}

	/// <summary>
	/// Gets the target's property or field of that name, or sets it when a value is given.
	/// </summary>
	private object Access(string name, object value) {
		PropertyInfo property = _target.GetType().GetProperty(name);
		FieldInfo field = _target.GetType().GetField(name);
		if(value == null) {
			return property != null ? property.GetValue(_target) : field.GetValue(_target);
		}
		if(property != null) {
			property.SetValue(_target, value);
		} else {
			field.SetValue(_target, value);
		}
		return value;
	}
}
