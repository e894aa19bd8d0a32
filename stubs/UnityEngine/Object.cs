// Engine stand-in (not the engine): the base of engine objects. A destroyed object compares equal to
// null, and Instantiate copies a whole object tree as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;

	internal bool _destroyed;

	public static bool operator ==(Object a, Object b) {
		bool aIsNull = (object)a == null || a._destroyed;
		bool bIsNull = (object)b == null || b._destroyed;
		if(aIsNull || bIsNull) {
			return aIsNull && bIsNull;
		}
		return ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) {
		return !(a == b);
	}

	/// <summary>
	/// Takes effect at the end of the frame, as in the engine.
	/// </summary>
	public static void Destroy(Object obj) {
		EngineHost.Destroy(obj);
	}

	public static void DontDestroyOnLoad(Object target) {
		EngineHost.GameObjectOf(target)._dontDestroyOnLoad = true;
	}

	/// <summary>
	/// Copies the object's whole tree: every component is made anew and given the original's public
	/// fields, with references inside the tree pointed at the copies; then the copy is awoken.
	/// </summary>
	public static T Instantiate<T>(T original) where T : Object {
		Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
		EngineHost.Build(() => {
			CopyTree(EngineHost.GameObjectOf(original), copies);
			foreach(KeyValuePair<Object, Object> pair in copies) {
				if(pair.Key is Component) {
					foreach(FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
						field.SetValue(pair.Value, CopyReference(field.GetValue(pair.Key), copies));
					}
				}
			}
		}, false);
		return (T)copies[original];
	}

	public static T[] FindObjectsOfType<T>() where T : Object {
		List<T> found = new List<T>();
		foreach(GameObject gameObject in EngineHost._objects) {
			if(gameObject.activeInHierarchy) {
				foreach(Component component in gameObject._components) {
					if(component is T t) {
						found.Add(t);
					}
				}
			}
		}
		return found.ToArray();
	}

	private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies) {
		GameObject copy = new GameObject(source.name);
		copy.tag = source.tag;
		copy.SetActive(source.activeSelf);
		copies[source] = copy;
		foreach(Component component in source._components) {
			if(component is Transform) {
				copies[component] = copy.transform;
			} else {
				Component componentCopy = (Component)Activator.CreateInstance(component.GetType());
				componentCopy.gameObject = copy;
				copy._components.Add(componentCopy);
				copies[component] = componentCopy;
			}
		}
		foreach(Transform child in source.transform._children) {
			CopyTree(child.gameObject, copies).transform.SetParent(copy.transform, false);
		}
		return copy;
	}

	private static object CopyReference(object value, Dictionary<Object, Object> copies) {
		if(value is Object[] array) {
			array = (Object[])array.Clone();
			for(int i = 0; i < array.Length; i++) {
				array[i] = (Object)CopyReference(array[i], copies);
			}
			return array;
		}
		if(value is Object original && copies.TryGetValue(original, out Object copy)) {
			return copy;
		}
		return value;
	}
}
