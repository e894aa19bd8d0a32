// Engine stand-in (not the engine): the persistent folder lies beside the built program.
using System;
using System.IO;

namespace UnityEngine;

public static class Application {
	public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
	public static int targetFrameRate;
}
