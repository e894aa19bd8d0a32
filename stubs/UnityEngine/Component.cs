// Engine stand-in (not the engine): the base of everything that sits on a GameObject.
namespace UnityEngine;

public class Component : Object {
	public GameObject gameObject;

	public Transform transform {
		get {
			return gameObject.transform;
		}
	}

	public string tag {
		get {
			return gameObject.tag;
		}
		set {
			gameObject.tag = value;
		}
	}

	public T GetComponent<T>() {
		return gameObject.GetComponent<T>();
	}

	public T[] GetComponentsInChildren<T>() {
		return gameObject.GetComponentsInChildren<T>();
	}
}
