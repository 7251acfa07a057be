using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a test from a clean engine with the host's scenes, as the player would find the game.
static class Game {
	public static void Open(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load(scene);
		Engine.Frame();
	}

	public static GameObject Object(string name)
	{
		return Engine.Objects.Find(o => o.name == name);
	}
}
