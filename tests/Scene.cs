using System;
using UnityEngine;

// The game's singletons are static and shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's part, as the start plays it: one "Main" object with Game for all tests, and frames.
/// </summary>
static class Scene
{
	public static Game Main => Game.Instance ?? new GameObject("Main").AddComponent<Game>();

	public static void Play(float seconds)
	{
		Game main = Main;
		EngineLoop.Play(1.0f / 30, (int)MathF.Round(seconds * 30));
	}
}
