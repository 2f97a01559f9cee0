// The engine's part: builds, in code, the scenes the game loads by name (Unity scenes are not part of the project).
using UnityEngine;

public static class Scenes
{
	public const string First = "Start";

	public static void Register()
	{
		EngineLoop.RegisterScene(First, BuildFirst);
	}

	/// <summary>Build index 0: the camera with the AudioListener.</summary>
	private static void BuildFirst()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
	}
}
