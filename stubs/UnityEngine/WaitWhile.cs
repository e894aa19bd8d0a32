// Engine stand-in (not the engine): a coroutine wait while a condition holds.
using System;

namespace UnityEngine;

public class WaitWhile : CustomYieldInstruction {
	private Func<bool> _predicate;

	public WaitWhile(Func<bool> predicate) {
		_predicate = predicate;
	}

	public override bool keepWaiting {
		get {
			return _predicate();
		}
	}
}
