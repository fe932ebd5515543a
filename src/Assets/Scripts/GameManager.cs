/*
 * Decides when a level is won or lost and runs the timed end sequence. The static counters are
 * reset in Start and raised elsewhere, and Awake reads the humvee and helicopter targets for
 * level_no from the enemy spawner. After waves_completed is set, Update polls for the win, and
 * both wins and losses then pass through call_game_end.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	
	public static int weapon_upgrade_no = 0;

	
	public static int level_no;

	
	public static int humvee_destroyed;

	
	public static int heli_destroyed;

	
	public static int soldier_killed;

	
	public static bool waves_completed;

	private int counter;

	private bool is_game_end;

	private int max_humvee;

	private int max_heli;

	[HideInInspector]
	public bool is_game_status;
	private InGameGUI gui_script;
	private bool game_end_called;

	private bool env;

	private bool once_win;

	
	public bool enemy_killed;

	private array_start_pos env_script;

	private string tag_target;

	private bool is_call_rec;

	
	private void Awake()
	{
		enemy_spawner spawner = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
		// Awake reads these, so level_no must already hold a valid index into both spawner arrays.
		max_humvee = spawner.number_of_humvees[level_no];
		max_heli = spawner.number_of_helis[level_no];
	}

	
	private void Start()
	{
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		humvee_destroyed = 0;
		heli_destroyed = 0;
		soldier_killed = 0;
		waves_completed = false;
		is_game_end = false;
		env_script = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
		tag_target = "enemy_soldier";
	}

	
	private void Update()
	{
		if (golden_effect_controller.is_golden_bullet)
		{
			return;
		}
		if (is_call_rec)
		{
			return;
		}
		if (is_game_end)
		{
			return;
		}
		if (!GameManager.waves_completed)
		{
			return;
		}
		if (is_game_end)
		{
			return;
		}
		counter++;
		// The tag searches run only every sixth frame. A win needs no objects tagged enemy_soldier
		// or Enemy and both destroy counts at their maximums, e.g. 3 of 3 humvees and 2 of 2
		// helis.
		if (counter >= 6)
		{
			counter = 0;
			GameObject[] targets = GameObject.FindGameObjectsWithTag(tag_target);
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			if (targets.Length <= 0 && !env && GameManager.humvee_destroyed >= max_humvee && GameManager.heli_destroyed >= max_heli && GameManager.waves_completed && enemies.Length <= 0)
			{
				is_game_end = true;
				is_game_status = true;
				enemy_killed = true;
				// once_win stops the invoke from being queued twice. A win then waits 2 s for the
				// win animation, 2 s more for call_game_end and 0.4 s more for game_is_ended.
				if (!once_win)
				{
					Invoke("call_for_win_animation", 2f);
					once_win = true;
				}
			}
			else
			{
				enemy_killed = false;
			}
		}
	}

	
	public void call_for_win_animation()
	{
		GameObject.FindGameObjectWithTag("breath").SendMessage("this_is_level_com");
		GameObject.FindGameObjectWithTag("breath").SendMessage("switch_to_3rd_person");
		Invoke("call_game_end", 2f);
	}

	
	public void call_game_end()
	{
		// The first caller decides the ending, and later calls queue no second message or sound.
		if (!game_end_called)
		{
			game_end_called = true;
			Invoke("send_msg_for_game_end", 0.4f);
			if (is_game_status)
			{
				if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
				{
					GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_mission_accomplished");
				}
			}
			else if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
			{
				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_generic_mission_fail");
			}
		}
	}

	
	public void send_msg_for_game_end()
	{
		// is_game_status is read when this runs, so a change made during the 0.4 s delay is what
		// gets reported.
		gameObject.SendMessage("game_is_ended", is_game_status);
	}

	
	public void player_dead()
	{
		is_game_status = false;
		call_game_end();
	}

	public bool is_game_ended()
	{
		return game_end_called;
	}

	
	public void game_lost_called()
	{
		is_game_status = false;
		call_game_end();
	}
}
