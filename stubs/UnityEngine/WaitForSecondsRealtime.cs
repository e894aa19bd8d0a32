// Engine stand-in (not the engine): a coroutine wait of real time; time is never scaled here, so it
// is game time.
namespace UnityEngine;

public class WaitForSecondsRealtime : WaitForSeconds {
	public WaitForSecondsRealtime(float seconds) : base(seconds) {
	}
}
