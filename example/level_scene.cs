// Level 1 as its scene and prefabs would lay it out in Unity (no scene or prefab files here): the scene's objects,
// game_starter's first so that it picks the level before the others wake, then the prefabs that it spawns.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// build belongs between Engine.Reset and Engine.Load: every object made here joins the scene at
/// once, but none is awakened until Load, and they wake in the order they were made.
/// </summary>
public static class level_scene
{
	public static void build()
	{
		// A static field, so without this a value from an earlier build in the same process would
		// carry over.
		GameManager.level_no = 0;
		// Its fields are only filled at the end, after the prefabs exist; that is harmless because
		// nothing wakes before Load.
		game_starter starter = new GameObject("game_starter").AddComponent<game_starter>();

		// Gun.Start finds this object by the "ingamegui" tag to reach InGameGUI.
		GameObject gui = place("ingamegui", "ingamegui", null, 0f, 0f);
		gui.AddComponent<GameManager>();
		InGameGUI gui_script = gui.AddComponent<InGameGUI>();
		// Both end panels start hidden under the GUI object; game_is_ended activates one of them.
		gui_script.level_complete_panel = panel("level_complete_panel", gui, false);
		gui_script.level_fail_panel = panel("level_fail_panel", gui, false);

		enemy_spawner spawner = place("enemy_spawner", "enemy_spawner", null, 0f, 0f).AddComponent<enemy_spawner>();
		spawner.number_of_humvees = new int[2];
		spawner.number_of_helis = new int[2];

		GameObject wand = place("dest_wand", "dest_wand", null, 0f, 0f);
		// Four children of the wand, e.g. "dest_wand_0" at (-10, 0, 26).
		wand.AddComponent<position_distributor>().dest_pos = points(wand, -10f, 26f, 10f, 26f, -4f, 30f, 4f, 30f);

		GameObject cover = place("dest_pos", "dest_pos", null, 0f, 0f);
		dest_positions firing = cover.AddComponent<dest_positions>();
		firing.dest_pos = points(cover, -6f, 12f, 6f, 12f, 0f, 8f, 0f, 16f);
		// Every firing point starts as a blocker; the fourth, at (0, 0, 16), is then turned into a
		// pillar.
		foreach (Transform point in firing.dest_pos)
		{
			point.gameObject.AddComponent<target_properties>().is_blocker = true;
		}
		target_properties pillar = firing.dest_pos[3].GetComponent<target_properties>();
		pillar.is_blocker = false;
		pillar.is_pillar = true;
		// Side positions relative to the pillar, so their world positions are (-3, 0, 16) and (3,
		// 0, 16).
		pillar.pillar_positions = points(pillar.gameObject, -3f, 0f, 3f, 0f);

		GameObject gentle_man_dest = place("gentle_man_dest_pos", "gentle_man_dest_pos", null, 0f, 0f);
		gentle_man_dest.AddComponent<class_of_trans>().trasn = points(gentle_man_dest, -20f, 30f, -20f, 36f, 20f, 36f);
		GameObject gentle_man_route = place("gentle_man_pos", "gentle_man_pos", null, 0f, 0f);
		gentle_man_route.AddComponent<class_of_trans>().trasn = points(gentle_man_route, 20f, 30f, 40f, 40f);

		env_start_meta sky = place("env_start_meta", "Untagged", null, 0f, 0f).AddComponent<env_start_meta>();
		sky.skyboxes = new Material[] { new Material { name = "sky_day" }, new Material { name = "sky_dusk" } };
		sky.ambient_color = new Color[] { new Color(0.8f, 0.8f, 0.7f), new Color(0.7f, 0.4f, 0.3f) };
		sky.public_seq_array = new int[] { 0, 1 };
		sky.random_after_no = 1;
		sky.dir_light = place("directional_light", "Untagged", null, 0f, 0f).AddComponent<Light>();

		place("ads", "ads_obj", null, 0f, 0f).AddComponent<ad_network>();

		GameObject bar = place("health_bar", "Untagged", null, 0f, 0f);
		bar.AddComponent<Image>();
		// Program reads the local x scale of this "fg" child as the health bar's fill.
		bar.AddComponent<health_bar_controller>().fg_object = place("fg", "Untagged", bar, 0f, 0f);
		place("tester", "Untagged", null, 0f, 0f).AddComponent<tester>().health_bar_obj = bar;

		GameObject env = place("env_level_1", "env", null, 0f, 0f);
		array_start_pos layout = env.AddComponent<array_start_pos>();
		layout.array_enemy_pos = points(env, -10f, 15f, 10f, 15f, 20f, 25f);
		layout.level_elements = new int[] { 0, 0, 1 };
		// Three units behind the environment's origin on z.
		layout.player_start_pos = place("player_start_pos", "Untagged", env, 0f, -3f).transform;
		// Removed from the scene with its children, so Find and tag searches see only the copies
		// made by Instantiate; the starter's references below point at this template.
		Engine.MakePrefab(env);

		GameObject soldier = place("soldier", "enemy_soldier", null, 0f, 0f);
		soldier.AddComponent<NavMeshAgent>();
		soldier.AddComponent<enemy_damage>();
		soldier.AddComponent<enemy_movement1>();
		Animator soldier_animator = soldier.AddComponent<Animator>();
		soldier_animator.AddState("look_here_there", "look_here_there_tag", "look_here_there", 2f);
		soldier_animator.AddState("idle_look", "idle_look_tag", "idle_look", 2f);
		soldier_animator.AddState("crouch_fire", "firing_stand_tag", "crouch", 1f);
		soldier_animator.AddState("pillar_idle", "idle_for_pillar", "idle_pillar", 1f);
		soldier_animator.AddState("pillar_fire", "firing_stand_tag", "start_fire_for_pillar", 1f);
		Engine.MakePrefab(soldier);

		// Tagged enemy_soldier, so it counts among the enemies and hears Gun's alarm; enemy_damage
		// sits on the root, while the walk script sits on the gentle_man child that Program
		// reaches with GetComponentInChildren.
		GameObject target = place("target", "enemy_soldier", null, 0f, 0f);
		target.AddComponent<enemy_damage>();
		GameObject gentle_man = place("gentle_man", "Untagged", target, 0f, 0f);
		gentle_man.AddComponent<Animator>().AddState("last_talk", "last_talk", "talk", 2f);
		gentle_man.AddComponent<gentle_man_walk_run>();
		Engine.MakePrefab(target);

		// Gun finds nothing else by the "Player" tag; Program uses that tag to reach the Gun.
		GameObject player = place("player", "Player", null, 0f, 0f);
		player.AddComponent<Gun>();
		breath_controller breath = place("breath", "breath", player, 0f, 0f).AddComponent<breath_controller>();
		// The scope camera starts shown and the third-person camera hidden; breath_controller's
		// methods change them.
		breath.scope_camera = panel("scope_camera", breath.gameObject, true);
		breath.third_person_camera = panel("third_person_camera", breath.gameObject, false);
		Engine.MakePrefab(player);

		// Native_Banner, start_panel and mission_objective_panel start hidden; banner and
		// adv_panel start shown.
		starter.Native_Banner = panel("Native_Banner", null, false);
		starter.banner = panel("banner", null, true);
		starter.adv_panel = panel("adv_panel", null, true);
		starter.start_panel = panel("start_panel", null, false);
		starter.mission_objective_panel = panel("mission_objective_panel", null, false);
		starter.level_show_text = place("level_text", "Untagged", null, 0f, 0f).AddComponent<Text>();
		starter.start_objs = new GameObject[] { panel("crosshair", null, false) };
		// Index 0 of env_array, env_array_pos and players is left null; only index 1 holds level
		// 1's objects.
		starter.env_array = new GameObject[] { null, env };
		// Five units ahead on z.
		starter.env_array_pos = new Transform[] { null, place("env_pos", "Untagged", null, 0f, 5f).transform };
		starter.prefabs_enemy_objs = new GameObject[] { soldier, target };
		starter.players = new GameObject[] { null, player };
	}

	/// <summary>
	/// The parent is set before localPosition, so x and z are offsets from the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	private static GameObject place(string name, string tag, GameObject parent, float x, float z)
	{
		GameObject placed = new GameObject(name);
		placed.tag = tag;
		placed.transform.SetParent(parent == null ? null : parent.transform);
		placed.transform.localPosition = new Vector3(x, 0f, z);
		return placed;
	}

	private static GameObject panel(string name, GameObject parent, bool shown)
	{
		GameObject made = place(name, "Untagged", parent, 0f, 0f);
		// While Engine.loading is set, this only records the flag; awakening waits for Load either
		// way.
		made.SetActive(shown);
		return made;
	}

	// Children of the parent at these x, z pairs.
	private static Transform[] points(GameObject parent, params float[] x_z)
	{
		// Integer division, so an odd last value is ignored; children are named after the parent
		// plus their index, e.g. "dest_pos_3".
		Transform[] made = new Transform[x_z.Length / 2];
		for (int i = 0; i < made.Length; i++)
		{
			made[i] = place(parent.name + "_" + i, "Untagged", parent, x_z[2 * i], x_z[2 * i + 1]).transform;
		}
		return made;
	}
}
