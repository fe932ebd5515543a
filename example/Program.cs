// Does Unity's part for level 1: loads the scene, runs frames, presses Start, fires at each enemy in turn
// and prints what happens. `-- idle` plays without firing, so the target escapes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Drives level 1 without a Unity host. It builds and loads the scene, runs a second of frames,
// prints what was placed, presses Start and plays on; unless idle, it shoots every enemy from last
// to first. Then it waits for a panel to appear and prints where the target ended. The local play
// function advances frames and reports stops through the last and moving collections kept by the
// main code, so both must be filled before play is first called.
bool idle = args.Contains("idle");
Engine.Reset();
level_scene.build();
Engine.Load();
// Engine.Run rounds 1 / 0.02 to 50 frames; behaviours already in the scene run Start in the first
// of them, before the tag searches below.
Engine.Run(1f);
// This order gives the 1-based numbers printed everywhere, and its last entry is the one read as
// the target at the end.
GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
foreach (GameObject enemy in enemies)
{
	Console.WriteLine($"spawned {enemy.name} at {enemy.transform.position}");
}
Console.WriteLine($"player at {GameObject.FindGameObjectWithTag("Player").transform.position}");
Console.WriteLine($"level {GameObject.Find("level_text").GetComponent<UnityEngine.UI.Text>().text}, sky {RenderSettings.skybox.name}, fog {RenderSettings.fogDensity:F4}");
Console.WriteLine($"{panel()} shows, time scale {Time.timeScale}");

GameObject.Find("game_starter").GetComponent<game_starter>().start_the_game();
Console.WriteLine($"Start pressed: time scale {Time.timeScale}, {panel()} shows");
// The position each enemy had on the previous frame; play compares the current frame against it.
Dictionary<GameObject, Vector3> last = enemies.ToDictionary(enemy => enemy, enemy => enemy.transform.position);
// Enemies seen moving and not yet reported as stopped.
HashSet<GameObject> moving = new HashSet<GameObject>();
play(6f);
if (!idle)
{
	Gun gun = GameObject.FindGameObjectWithTag("Player").GetComponent<Gun>();
	// Fires from the last enemy to the first; Array.IndexOf still prints each one's number in the
	// original order.
	foreach (GameObject enemy in enemies.Reverse())
	{
		gun.fire(enemy);
		// Also prints "missed" when fire returned at once because firing is not yet allowed.
		Console.WriteLine($"shot {enemy.name} {Array.IndexOf(enemies, enemy) + 1}: {(enemy.GetComponent<enemy_damage>().is_dead ? "down" : "missed")}");
		play(5f);
	}
}
// Stops as soon as panel() finds any of its four panels active, or after 60 one-second steps.
for (int second = 0; second < 60 && panel() == "no panel"; second++)
{
	play(1f);
}
Vector3 target = enemies.Last().GetComponentInChildren<gentle_man_walk_run>().transform.position;
Console.WriteLine($"the target ends at {target}; {panel()} shows; health bar fill {GameObject.Find("fg").transform.localScale.x}");

// Runs frames and prints where an enemy stops.
void play(float seconds)
{
	// The cast truncates where Engine.Run rounds, so a fraction of a 0.02 s frame is dropped.
	for (int frame = (int)(seconds / 0.02f); frame > 0; frame--)
	{
		Engine.Tick(0.02f);
		foreach (GameObject enemy in enemies)
		{
			Vector3 now = enemy.transform.position;
			bool moved = Vector3.Distance(now, last[enemy]) > 0f;
			// A stop is printed once, on the first still frame after movement; an enemy that never
			// moved is never reported.
			if (!moved && moving.Remove(enemy))
			{
				Console.WriteLine($"{enemy.name} {Array.IndexOf(enemies, enemy) + 1} stops at {now}");
			}
			if (moved)
			{
				moving.Add(enemy);
			}
			last[enemy] = now;
		}
	}
}

string panel()
{
	string[] panels = { "start_panel", "mission_objective_panel", "level_complete_panel", "level_fail_panel" };
	// The first active name in this order wins; Find skips inactive objects, so a hidden panel
	// counts as absent.
	return panels.FirstOrDefault(name => GameObject.Find(name) != null) ?? "no panel";
}
