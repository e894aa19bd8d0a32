// Engine stand-in (not the engine): position, rotation and scale in a tree. A parent carries its
// children's position only; rotation and scale stay each object's own.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;

	internal List<Transform> _children = new List<Transform>();
	private Transform _parent;

	public Transform parent {
		get {
			return _parent;
		}
	}

	public Vector3 position {
		get {
			return _parent == null ? localPosition : _parent.position + localPosition;
		}
		set {
			localPosition = _parent == null ? value : value - _parent.position;
		}
	}

	public Quaternion rotation {
		get {
			return localRotation;
		}
		set {
			localRotation = value;
		}
	}

	public Vector3 eulerAngles {
		get {
			return localRotation.eulerAngles;
		}
		set {
			localRotation = Quaternion.Euler(value);
		}
	}

	public void SetParent(Transform parent, bool worldPositionStays = true) {
		Vector3 worldPosition = position;
		if(_parent != null) {
			_parent._children.Remove(this);
		}
		_parent = parent;
		if(parent != null) {
			parent._children.Add(this);
		}
		if(worldPositionStays) {
			position = worldPosition;
		}
	}
}
