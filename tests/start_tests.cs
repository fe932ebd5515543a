/*
 * Loads level 1, with or without pressing start, and checks the state it starts in. The checks
 * cover the layout of environment, enemies and player, which panel opens, paused and running time,
 * the wait before firing, ad requests, sky and fog, and the health bar. A load hook runs between
 * the layout and Engine.Load, where a test changes the level's settings before the scripts read
 * them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class start_tests
{
	[Fact]
	public void level_start_lays_out_level_1_paused_at_the_start_panel()
	{
		game.load();
		GameObject env = GameObject.FindGameObjectWithTag("env");
		Assert.Equal(game.find<game_starter>("game_starter").env_array_pos[1].position, env.transform.position);
		array_start_pos layout = env.GetComponent<array_start_pos>();
		GameObject[] enemies = game.enemies;
		// Enemies spawn in the layout's order, each on its own array_enemy_pos point, and the
		// target's spawn id, 2, is his index among them.
		Assert.Equal(new[] { "soldier(Clone)", "soldier(Clone)", "target(Clone)" }, enemies.Select(enemy => enemy.name));
		Assert.Equal(layout.array_enemy_pos.Select(point => point.position), enemies.Select(enemy => enemy.transform.position));
		Assert.Equal(2, enemies[2].GetComponentInChildren<gentle_man_walk_run>().my_spawn_id_is);
		Assert.Equal(layout.player_start_pos.position, GameObject.FindGameObjectWithTag("Player").transform.position);
		Assert.True(game.shown("start_panel"));
		Assert.False(game.shown("mission_objective_panel"));
		// Loading leaves time stopped at the start panel; start_the_game sets it to 1, as the
		// third test checks.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("1", game.find<Text>("level_text").text);
		Assert.False(game.shown("banner"));
	}

	[Fact]
	public void level_start_falls_back_to_level_1_skips_unknown_elements_and_briefs_an_agent_level()
	{
		game.load(() =>
		{
			// Set before loading, so the starter reads level 5 and replaces it with 1.
			GameManager.level_no = 5;
			array_start_pos layout = game.find<game_starter>("game_starter").env_array[1].GetComponent<array_start_pos>();
			// 7 spawns nothing while 0 spawns a soldier and 1 the target, whose spawn id is then
			// 1, not his slot 2, as ids count spawned enemies only.
			layout.level_elements = new[] { 0, 7, 1 };
			// An agent level opens with the mission objective panel in place of the start panel.
			layout.is_agent_level = true;
		});
		Assert.Equal(1, GameManager.level_no);
		Assert.Equal(new[] { "soldier(Clone)", "target(Clone)" }, game.enemies.Select(enemy => enemy.name));
		Assert.Equal(1, game.enemies[1].GetComponentInChildren<gentle_man_walk_run>().my_spawn_id_is);
		Assert.True(game.shown("mission_objective_panel"));
		Assert.False(game.shown("start_panel"));
	}

	[Fact]
	public void start_button_runs_time_and_permits_fire_after_the_wait()
	{
		game.start();
		InGameGUI gui = game.find<InGameGUI>("ingamegui");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, gui.Mode);
		Assert.True(game.shown("crosshair"));
		Assert.True(game.shown("Native_Banner"));
		Assert.False(game.shown("start_panel") || game.shown("mission_objective_panel") || game.shown("adv_panel"));
		// Firing is permitted only after a wait that ends between 0.4 and 0.6 s of running time.
		Engine.Run(0.4f);
		Assert.False(gui.can_fire);
		Engine.Run(0.2f);
		Assert.True(gui.can_fire);
		// A second start_the_game leaves a Mode already set to 3 as it is.
		gui.Mode = 3;
		game.find<game_starter>("game_starter").start_the_game();
		Assert.Equal(3, gui.Mode);
	}

	[Fact]
	public void ads_reach_the_ad_object_and_the_starter_interstitial_only_on_a_release_first_play()
	{
		// Outside a release build, loading sends no ad request; show_ads asks for start_ad_dev,
		// and starting the game disposes of the custom banner.
		game.load();
		ad_network ads = game.find<ad_network>("ads");
		Assert.Null(ads.last_request);
		game.find<game_starter>("game_starter").show_ads();
		Assert.Equal("start_ad_dev", ads.last_request);
		game.find<game_starter>("game_starter").start_the_game();
		Assert.Equal("dispose_custom_banner", ads.last_request);
		read_date_starter.dev_release = true;
		// With Playing_first_time at 1 the release load requests nothing; each load rebuilds the
		// scene, so the ad object is found again.
		game.load(() => PlayerPrefs.SetInt("Playing_first_time", 1));
		Assert.Null(game.find<ad_network>("ads").last_request);
		// Engine.Reset empties PlayerPrefs, so this load is a first play and asks for the starter
		// interstitial.
		game.load();
		// dev_release is static and outlives the test, so it is cleared before the assert can
		// fail.
		read_date_starter.dev_release = false;
		Assert.Equal("show_CB_ins_starter", game.find<ad_network>("ads").last_request);
	}

	[Fact]
	public void sky_follows_the_level_sequence_and_the_fog_its_settings()
	{
		// public_seq gives level 1 the dusk sky.
		game.load(() => game.find<env_start_meta>("env_start_meta").start_effects_type = env_start_meta.start_effects.public_seq);
		Assert.Equal("sky_dusk", RenderSettings.skybox.name);
		game.load(() =>
		{
			game.find<env_start_meta>("env_start_meta").start_effects_type = env_start_meta.start_effects.random_after;
			game.find<game_starter>("game_starter").env_array[1].GetComponent<array_start_pos>().should_not_fog = true;
		});
		Color dusk = game.find<env_start_meta>("env_start_meta").ambient_color[1];
		Assert.Equal("sky_dusk", RenderSettings.skybox.name);
		// The light and the fog colour both take ambient_color[1], level 1's entry, and the
		// density is 0.002.
		Assert.Equal(dusk, game.find<Light>("directional_light").color);
		Assert.Equal(dusk, RenderSettings.fogColor);
		Assert.Equal(0.002f, RenderSettings.fogDensity);
		game.load(() =>
		{
			game.find<env_start_meta>("env_start_meta").fog_value = env_start_meta.fog_checker.no_fog;
			// Density is zeroed before loading, so the call below shows that no_fog leaves it at
			// 0.
			RenderSettings.fogDensity = 0f;
		});
		game.find<env_start_meta>("env_start_meta").fog_settings();
		Assert.Equal(0f, RenderSettings.fogDensity);
	}

	[Fact]
	public void health_bar_follows_the_tester_and_clamps()
	{
		game.start();
		Transform fg = GameObject.Find("fg").transform;
		Engine.Run(1.9f);
		// The bar is full until about 2 s of play.
		Assert.Equal(1f, fg.localScale.x);
		Engine.Run(0.2f);
		Assert.Equal(0.7f, fg.localScale.x, 3);
		// Position follows scale as (scale − 1) × 1.5: 0.7 gives −0.45, 0 gives −1.5 and 1 gives
		// 0.
		Assert.Equal(-0.45f, fg.localPosition.x, 3);
		Engine.Run(3f);
		// At 5.1 s the scale is 0.35, half of 0.7; by 10.3 s it has dropped to 0, not below.
		Assert.Equal(0.35f, fg.localScale.x, 3);
		Engine.Run(5.2f);
		Assert.Equal(0f, fg.localScale.x);
		Assert.Equal(-1.5f, fg.localPosition.x);
		// 150 brings the scale back to 1 and no higher.
		game.find<health_bar_controller>("health_bar").change_health(150);
		Assert.Equal(1f, fg.localScale.x);
		Assert.Equal(0f, fg.localPosition.x);
	}
}
