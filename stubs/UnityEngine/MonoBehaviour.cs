// Engine stand-in (not the engine): a script. The host calls its Awake, Start, Update, LateUpdate,
// OnDestroy and trigger methods by name, as the engine does, and runs its coroutines each frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class MonoBehaviour : Behaviour {
	internal bool _awoken;
	internal bool _started;

	private List<IEnumerator> _coroutines = new List<IEnumerator>();

	/// <summary>
	/// Runs the routine at once up to its first yield.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) {
		if(routine.MoveNext()) {
			_coroutines.Add(routine);
		}
	}

	internal void StepCoroutines() {
		foreach(IEnumerator routine in _coroutines.ToArray()) {
			if(routine.Current is CustomYieldInstruction wait && wait.keepWaiting) {
				continue;
			}
			if(!routine.MoveNext()) {
				_coroutines.Remove(routine);
			}
		}
	}
}
