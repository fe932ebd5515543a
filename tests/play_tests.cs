/*
 * Plays level 1 from its start and checks the enemies through their positions, animator states and
 * the panels shown. It covers wandering soldiers, the cover they take after the alarm, points
 * shared when there are too few, the target's walk and escape, and the end of the level on a win
 * or a loss. Most tests first run a second so the start wait is over and the gun may fire. A
 * soldier counts as at a point within 1 unit of it, the target within 0.2.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class play_tests
{
	[Fact]
	public void soldier_walks_to_a_wander_point_looks_around_and_walks_on_to_another()
	{
		game.start();
		GameObject soldier = game.enemies[0];
		Animator animator = soldier.GetComponent<Animator>();
		Transform[] wand = game.find<position_distributor>("dest_wand").dest_pos;
		// Returns null while the soldier is between points.
		Transform at() => wand.FirstOrDefault(point => Vector3.Distance(point.position, soldier.transform.position) <= 1f);
		Assert.True(game.run_until(() => animator.GetCurrentAnimatorStateInfo(0).IsName("look_here_there"), 10f));
		Transform first = at();
		Vector3 standing = soldier.transform.position;
		// While the look animation plays the soldier stays put, so a second later he is on the
		// same spot.
		Engine.Run(1f);
		Assert.Equal(standing, soldier.transform.position);
		Assert.True(game.run_until(() => animator.GetCurrentAnimatorStateInfo(0).IsName("idle_look"), 15f));
		Assert.NotNull(first);
		Assert.NotNull(at());
		Assert.NotEqual(first, at());
	}

	[Fact]
	public void alarmed_soldiers_take_separate_cover_and_move_on_after_fifteen_crouch_fires()
	{
		// A fixed seed makes the random cover choices, and so the whole run, the same each time.
		Random.InitState(1);
		game.start();
		Engine.Run(1f);
		GameObject[] soldiers = game.enemies.Take(2).ToArray();
		Transform[] cover = game.find<dest_positions>("dest_pos").dest_pos;
		Transform at(GameObject soldier) => cover.FirstOrDefault(point => Vector3.Distance(point.position, soldier.transform.position) <= 1f);
		// Shooting the target, enemies[2], alarms both soldiers and untags the target, so
		// game.enemies from here on holds only the soldiers.
		game.gun.fire(game.enemies[2]);
		Transform[] first = new Transform[2];
		// Each soldier's first cover point is latched with ?? as he reaches it, and & rather than
		// && checks both soldiers every frame, so one who arrives early is not missed while the
		// other is still walking.
		Assert.True(game.run_until(() => (first[0] = first[0] ?? at(soldiers[0])) != null & (first[1] = first[1] ?? at(soldiers[1])) != null, 10f));
		Assert.NotEqual(first[0], first[1]);
		Assert.True(first[0].GetComponent<target_properties>().is_blocker);
		Animator animator = soldiers[0].GetComponent<Animator>();
		int fires = 0;
		bool firing = false;
		// Counts each start of crouch_fire, that is, a frame where the state plays after one where
		// it did not, until the animator is told to run on; a state held over five frames counts
		// once.
		Assert.True(game.run_until(() =>
		{
			bool crouch_fire = animator.GetCurrentAnimatorStateInfo(0).IsName("crouch_fire");
			fires += crouch_fire && !firing ? 1 : 0;
			firing = crouch_fire;
			return animator.GetBool("after_fire_simple_run");
		}, 40f));
		Assert.Equal(15, fires);
		Assert.True(game.run_until(() => at(soldiers[0]) != null && at(soldiers[0]) != first[0], 10f));
	}

	[Fact]
	public void soldiers_share_the_points_when_there_are_fewer_points_than_soldiers()
	{
		Transform[] first(Transform[] points) => points.Take(1).ToArray();
		// Runs loading, starting and firing on a worker thread bounded at five seconds: Wait
		// returns false, and the test fails, if they have not finished by then. With one point and
		// two soldiers, the distributor's draw loop has no free point to find.
		Assert.True(Task.Run(() =>
		{
			game.load(() =>
			{
				// Cuts both point lists down to their first point before the level loads, so the
				// two soldiers must share one wander point and one cover point.
				game.find<position_distributor>("dest_wand").dest_pos = first(game.find<position_distributor>("dest_wand").dest_pos);
				game.find<dest_positions>("dest_pos").dest_pos = first(game.find<dest_positions>("dest_pos").dest_pos);
			});
			game.find<game_starter>("game_starter").start_the_game();
			Engine.Run(1f);
			game.gun.fire(game.enemies[2]);
		}).Wait(5000));
		Transform cover = game.find<dest_positions>("dest_pos").dest_pos[0];
		// The shot target is untagged, so game.enemies is the two soldiers, and both end within 1
		// unit of the single cover point.
		Assert.True(game.run_until(() => game.enemies.All(soldier => Vector3.Distance(cover.position, soldier.transform.position) <= 1f), 10f));
	}

	[Fact]
	public void a_soldier_shot_on_his_way_stops_where_he_is()
	{
		game.start();
		Engine.Run(1f);
		GameObject soldier = game.enemies[1];
		game.gun.fire(soldier);
		// One frame lets the hit take effect before the fallen position is read.
		Engine.Tick(0.02f);
		Vector3 fallen = soldier.transform.position;
		Engine.Run(3f);
		Assert.Equal(fallen, soldier.transform.position);
		// With the agent removed, no later frame moves the body.
		Assert.Null(soldier.GetComponent<NavMeshAgent>());
	}

	[Fact]
	public void target_talks_at_his_point_then_escapes_and_the_level_is_lost()
	{
		game.start();
		// The target's walking part is a child of the spawned target, and its animator plays
		// last_talk.
		Transform gentle_man = game.enemies[2].GetComponentInChildren<gentle_man_walk_run>().transform;
		Animator animator = gentle_man.GetComponent<Animator>();
		Assert.True(game.run_until(() => animator.GetCurrentAnimatorStateInfo(0).IsName("last_talk"), 10f));
		// He talks at the third destination point, index 2; once the loss shows he is near
		// gentle_man_pos[1], and the view has switched from the scope to the third-person camera.
		Assert.True(Vector3.Distance(game.find<class_of_trans>("gentle_man_dest_pos").trasn[2].position, gentle_man.position) <= 0.2f);
		Assert.True(game.run_until(() => game.shown("level_fail_panel"), 20f));
		Assert.True(Vector3.Distance(game.find<class_of_trans>("gentle_man_pos").trasn[1].position, gentle_man.position) <= 0.2f);
		Assert.False(game.shown("scope_camera"));
		Assert.True(game.shown("third_person_camera"));
	}

	[Fact]
	public void alarm_sends_the_target_to_the_last_point_before_his_talk()
	{
		game.start();
		Engine.Run(1f);
		Animator animator = game.enemies[2].GetComponentInChildren<Animator>();
		// Shooting a soldier, not the target, raises the alarm.
		game.gun.fire(game.enemies[0]);
		// Stops at whichever comes first, the talk or the fail panel; the next assert requires the
		// panel, so the alarmed target must fail the level by then.
		Assert.True(game.run_until(() => animator.GetCurrentAnimatorStateInfo(0).IsName("last_talk") || game.shown("level_fail_panel"), 20f));
		Assert.True(game.shown("level_fail_panel"));
	}

	[Fact]
	public void gun_fires_only_when_permitted_then_kills_the_target_and_alerts_the_soldiers()
	{
		game.start();
		GameObject[] enemies = game.enemies;
		// Right after start the gun may not fire yet, so this shot changes nothing.
		game.gun.fire(enemies[2]);
		Assert.False(Gun.flag_alarmed);
		Assert.Equal(100, enemies[2].GetComponent<enemy_damage>().health);
		// 0.6 s is past the start wait, which start_tests finds between 0.4 and 0.6 s.
		Engine.Run(0.6f);
		game.gun.fire(enemies[2]);
		Assert.True(Gun.flag_alarmed);
		Assert.True(enemies[2].GetComponent<enemy_damage>().is_dead);
		Assert.Equal("Untagged", enemies[2].tag);
		Assert.Equal(1, GameManager.soldier_killed);
		Assert.All(enemies.Take(2), soldier => Assert.True(soldier.GetComponent<Animator>().GetBool("scared_run")));
		Transform gentle_man = enemies[2].GetComponentInChildren<gentle_man_walk_run>().transform;
		Vector3 fallen = gentle_man.position;
		Engine.Run(2f);
		// The dead target's body stays where it fell.
		Assert.Equal(fallen, gentle_man.position);
	}

	[Fact]
	public void every_enemy_down_wins_the_level_once_the_golden_bullet_is_over()
	{
		game.start();
		Engine.Run(1f);
		// While the golden bullet flag is on the win is held back: six seconds after every enemy
		// is down, the complete panel is still hidden.
		golden_effect_controller.is_golden_bullet = true;
		// game.enemies is read once, before any shot untags an enemy, so every enemy is fired at.
		foreach (GameObject enemy in game.enemies)
		{
			game.gun.fire(enemy);
		}
		Engine.Run(6f);
		golden_effect_controller.is_golden_bullet = false;
		Assert.False(game.shown("level_complete_panel"));
		// Once the flag is cleared the win shows within six seconds, with the scope closed and
		// firing disabled.
		Assert.True(game.run_until(() => game.shown("level_complete_panel"), 6f));
		Assert.False(game.shown("level_fail_panel"));
		Assert.False(game.shown("scope_camera"));
		Assert.True(game.shown("third_person_camera"));
		Assert.False(game.find<InGameGUI>("ingamegui").can_fire);
	}

	[Fact]
	public void game_lost_called_twice_ends_the_game_once_with_the_fail_panel()
	{
		game.start();
		GameManager manager = game.find<GameManager>("ingamegui");
		manager.game_lost_called();
		Engine.Run(0.5f);
		Assert.True(game.shown("level_fail_panel"));
		// Hides the panel by hand, so a second call that showed it again would be seen.
		GameObject.Find("level_fail_panel").SetActive(false);
		manager.game_lost_called();
		Engine.Run(0.5f);
		Assert.False(game.shown("level_fail_panel"));
		Assert.False(game.shown("level_complete_panel"));
	}
}
