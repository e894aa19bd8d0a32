// Engine stand-in (not the engine): a rotation kept as Euler angles, which is all the scripts use.
namespace UnityEngine;

public struct Quaternion {
	public Vector3 eulerAngles;

	public static Quaternion identity = new Quaternion();

	public static Quaternion Euler(Vector3 euler) {
		return new Quaternion { eulerAngles = euler };
	}
}
