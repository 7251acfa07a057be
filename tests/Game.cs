using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the host's scenes as the player would, from a clean engine.
static class Game {
	public static void Reset()
	{
		Engine.Reset();
		Scenes.Register();
	}

	public static void Open(string scene)
	{
		Reset();
		Load(scene);
	}

	public static void Level(int level)
	{
		Reset();
		PlayerPrefs.SetInt("Level", level);
		Load("Level" + level);
	}

	// Loads the scene and runs its first frame.
	public static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	public static void Press(string button, string argument = null)
	{
		Scenes.Press(button, argument);
		Engine.Frame();
	}

	public static void Tap(float x, float y)
	{
		Engine.Tap(x, y);
		Engine.Frame();
	}

	public static GameObject Object(string name)
	{
		return Engine.Objects.Find(o => o.name == name);
	}
}
