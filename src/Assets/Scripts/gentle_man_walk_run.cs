/*
 * Moves a walker along a chain of destination points and fails the mission when it reaches the
 * last one. FixedUpdate steps it toward dest_pos and checks for arrival every fifth step. Between
 * points it pauses for the talk animation until last_talk is 90% played. When Gun.flag_alarmed is
 * seen, start_action sends it straight to the final point, and arriving there calls player_dead on
 * the object tagged ingamegui unless the game has already ended.
 */
using UnityEngine;

public class gentle_man_walk_run : MonoBehaviour
{
	
	public int points_to_go = 2;

	
	public float speed = 2f;

	
	public bool is_escape_mission;

	private int counter;

	private Transform dest_pos;

	private bool walk_or_run;

	private GameManager game_manager_script;

	private bool local_flag_for_alarm;

	private enemy_damage enemy_damage_script;

	private Animator anim_controller;

	private int point_no;

	private bool once;

	public int my_spawn_id_is;
	
	private void Start()
	{
		local_flag_for_alarm = false;
		game_manager_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<GameManager>();
		enemy_damage_script = base.gameObject.GetComponentInParent<enemy_damage>();
		walk_or_run = true;
		if (is_escape_mission)
		{
			GetComponent<Animator>().SetBool("attack_start", true);
			speed = Random.Range(1f, 2f);
		}
		anim_controller = base.gameObject.GetComponent<Animator>();
		if (!is_escape_mission)
		{
			// my_spawn_id_is is read only here, so it must be set through my_spawn_is_gentleman_is
			// before Start.
			dest_pos = GameObject.FindGameObjectWithTag("gentle_man_dest_pos").GetComponent<class_of_trans>().trasn[my_spawn_id_is];
		}
		else
		{
			dest_pos = GameObject.FindGameObjectWithTag("gentle_man_pos").GetComponent<class_of_trans>().trasn[point_no];
		}
	}
	
	private void FixedUpdate()
	{
		if (golden_effect_controller.is_golden_bullet || enemy_damage_script.is_dead)
		{
			return;
		}
		// once lets the end of a talk resume walking a single time only.
		if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName("last_talk") && anim_controller.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9 && !once)
		{
			walk_or_run = true;
			once = true;
			anim_controller.SetBool("talk", false);
		}
		if (walk_or_run)
		{
			// Time.deltaTime inside FixedUpdate gives the fixed step, so speed is in units per
			// second.
			float step = speed * Time.deltaTime;
			base.transform.position = Vector3.MoveTowards(base.transform.position, dest_pos.position, step);
			base.transform.LookAt(dest_pos);
			counter++;
			if (counter >= 5)
			{
				counter = 0;
				float distance = Vector3.Distance(base.transform.position, dest_pos.position);
				if (distance <= 0.2f)
				{
					walk_or_run = false;
					point_no++;
					// With points_to_go 2, the first arrival makes point_no 1 and moves on to
					// gentle_man_pos point 1, and the second arrival makes it 2 and ends the game
					// as lost.
					if (point_no >= points_to_go)
					{
						if (game_manager_script.is_game_ended())
						{
						}
						else
						{
							if (GameObject.FindGameObjectWithTag("ingamegui") != null)
							{
								GameObject gameObject = GameObject.FindGameObjectWithTag("ingamegui");
								gameObject.SendMessage("player_dead");
							}
							GameObject.FindGameObjectWithTag("breath").SendMessage("fail_game_switch");
						}
					}
					else
					{
						anim_controller.SetBool("talk", true);
						goto_next_pos();
					}
				}
			}
		}
		if (Gun.flag_alarmed && !local_flag_for_alarm)
		{
			start_action();
			local_flag_for_alarm = true;
		}
	}

	
	public void start_action()
	{
		anim_controller.SetBool("attack_start", true);
		speed = 2f;
		// Setting point_no to points_to_go makes the next arrival count as the last one.
		dest_pos = GameObject.FindGameObjectWithTag("gentle_man_pos").GetComponent<class_of_trans>().trasn[points_to_go - 1];
		point_no = points_to_go;
		walk_or_run = true;
	}

	
	public void goto_next_pos()
	{
		dest_pos = GameObject.FindGameObjectWithTag("gentle_man_pos").GetComponent<class_of_trans>().trasn[point_no];
	}

	public void my_spawn_is_gentleman_is(int temp)
	{
		my_spawn_id_is = temp;
	}
}
