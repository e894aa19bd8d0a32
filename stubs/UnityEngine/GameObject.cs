// Engine stand-in (not the engine): an object in the scene with its components.
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;

	internal List<Component> _components = new List<Component>();
	internal bool _live = true;
	internal bool _dontDestroyOnLoad;
	private bool _active = true;

	public GameObject(string name = "New Game Object") {
		this.name = name;
		transform = new Transform();
		transform.gameObject = this;
		_components.Add(transform);
		EngineHost.Add(this);
	}

	public bool activeSelf {
		get {
			return _active;
		}
	}

	public bool activeInHierarchy {
		get {
			return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		}
	}

	/// <summary>
	/// Activating an object awakes the components that waited for it.
	/// </summary>
	public void SetActive(bool value) {
		_active = value;
		foreach(Component component in GetComponentsInChildren<Component>()) {
			EngineHost.Awake(component);
		}
	}

	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		_components.Add(component);
		EngineHost.Awake(component);
		return component;
	}

	public T GetComponent<T>() {
		foreach(Component component in _components) {
			if(component is T t) {
				return t;
			}
		}
		return default(T);
	}

	public T GetComponentInParent<T>() {
		for(Transform t = transform; t != null; t = t.parent) {
			T component = t.gameObject.GetComponent<T>();
			if(component != null) {
				return component;
			}
		}
		return default(T);
	}

	public T[] GetComponentsInChildren<T>() {
		List<T> found = new List<T>();
		foreach(Component component in _components) {
			if(component is T t) {
				found.Add(t);
			}
		}
		foreach(Transform child in transform._children) {
			found.AddRange(child.gameObject.GetComponentsInChildren<T>());
		}
		return found.ToArray();
	}

	public static GameObject Find(string name) {
		return EngineHost._objects.Find(o => o.name == name && o.activeInHierarchy);
	}

	public static GameObject FindGameObjectWithTag(string tag) {
		return EngineHost._objects.Find(o => o.tag == tag && o.activeInHierarchy);
	}
}
