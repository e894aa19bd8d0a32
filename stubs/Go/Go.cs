// Stand-in for the tween library (not the library): starts and stops tweens, and advances them each
// frame from an object kept across scene loads.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour {
	private static Go _instance;
	private static List<GoTween> _tweens = new List<GoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config) {
		if(_instance == null) {
			_instance = new GameObject("Go").AddComponent<Go>();
			DontDestroyOnLoad(_instance.gameObject);
		}
		GoTween tween = new GoTween(target, duration, config);
		_tweens.Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target) {
		foreach(GoTween tween in _tweens) {
			if(tween._target == target) {
				tween.destroy();
			}
		}
	}

	private void Update() {
		foreach(GoTween tween in _tweens.ToArray()) {
			if(tween.Update(Time.deltaTime)) {
				_tweens.Remove(tween);
			}
		}
	}
}
