// Engine stand-in (not the engine): a coroutine wait of game time.
namespace UnityEngine;

public class WaitForSeconds : CustomYieldInstruction {
	private float _end;

	public WaitForSeconds(float seconds) {
		_end = Time.time + seconds;
	}

	public override bool keepWaiting {
		get {
			return Time.time < _end;
		}
	}
}
