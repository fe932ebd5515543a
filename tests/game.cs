using System;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Level 1 as the example lays it out, loaded and run as the host would.
static class game
{
	// before runs between the level's layout and its loading.
	public static void load(Action before = null)
	{
		// The engine is static, so without a reset the previous test's objects would remain.
		Engine.Reset();
		level_scene.build();
		before?.Invoke();
		Engine.Load();
		// One frame runs so the level is past its first frame before a test looks at it.
		Engine.Tick(0.02f);
	}

	public static void start()
	{
		load();
		find<game_starter>("game_starter").start_the_game();
	}

	public static T find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static bool shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static GameObject[] enemies => GameObject.FindGameObjectsWithTag("enemy_soldier");

	public static Gun gun => GameObject.FindGameObjectWithTag("Player").GetComponent<Gun>();

	// Runs frames until the condition holds or the seconds are out; says whether it held.
	public static bool run_until(Func<bool> condition, float seconds)
	{
		// 10 seconds gives 500 frames of 0.02; a part frame is dropped, and the condition is
		// checked once more at the end.
		for (int frame = (int)(seconds / 0.02f); frame > 0 && !condition(); frame--)
		{
			Engine.Tick(0.02f);
		}
		return condition();
	}
}
