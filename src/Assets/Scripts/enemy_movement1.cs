/*
 * Drives one enemy soldier's NavMesh movement and animator flags in two phases. While wandering,
 * it asks position_distributor for spots, and at each spot it plays one of two alternating look
 * animations before asking again. start_firing switches it to firing mode: dest_positions assigns
 * cover points through set_next_firing_pos_for_firing, and at each point the soldier crouches
 * behind a blocker or runs on from a pillar, fires, then requests the next point while releasing
 * the old one. Animator state tags are polled to tell when an animation has begun or ended, and
 * the enemy_damage death flag stops everything.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_movement1 : MonoBehaviour
{
	
	public Animator anim;

	/// <summary>
	/// These are the indices of the positions currently held from each distributor, -1 while none
	/// is held, and they are passed back so the distributor can release them.
	/// </summary>
	private int recieve_pos_wand = -1;

	private int recieve_pos_firing = -1;

	private bool is_firing_mode_already_on = true;

	private Transform player_look_pos;

	private position_distributor pos_dest;

	private dest_positions dest_positions_script;

	private enemy_damage en_dam;

	private Vector3 target_point_wand;

	private Vector3 target_point_firing;

	private NavMeshAgent navmesh;

	private bool stop_next_pos;

	private bool firsttime_look_towards_player_bool = true;

	private int counter;

	private int counter_firing_mode;

	private int counter_pillar;

	private bool seeing_around;

	private bool is_soldier_dead;

	private bool crouching;

	private int fifteen_times;

	private bool firing_mode_activated;

	private int altering_look_here_there;

	private Transform target_transform;

	private Transform target_transform_for_firing;

	private bool pillar_bool;

	private target_properties target_pro_script;

	private int fifteen_times_pillar;

	private bool one_time;

	private bool pillar_check;

	private Transform rec_pos_pillar;

	
	private void Start ()
	{
		anim = GetComponentInChildren<Animator>();
		navmesh = GetComponent<NavMeshAgent>();
		en_dam = gameObject.GetComponent<enemy_damage>();
		pos_dest = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
		player_look_pos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		get_destination_position_script();
		pos_dest.get_random_position(this, recieve_pos_wand);
	}
	

	
	private void Update ()
	{
		// Death is handled once, and after it the whole update is skipped.
		if (en_dam.is_dead && !is_soldier_dead)
		{
			is_soldier_dead = true;
			stop_nav_mesh();
		}
		if (is_soldier_dead)
		{
			return;
		}
		counter++;
		if (counter >= 5)
		{
			counter = 0;
			float distance_wand = Vector3.Distance(transform.position, target_point_wand);
			// Within 1 m of the wander point, the agent stops and one of two idle animations
			// starts. seeing_around is set only once the animator has entered the tagged state, so
			// the exit check below cannot fire before the animation begins.
			if (distance_wand <= 1f && !seeing_around && !firing_mode_activated)
			{
				navmesh.ResetPath();
				navmesh.Stop();
				if (altering_look_here_there == 0)
				{
					anim.SetBool("look_here_there", true);
				}
				else if (altering_look_here_there == 1)
				{
					anim.SetBool("idle_look", true);
				}
				if (altering_look_here_there == 0)
				{
					if (anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag"))
					{
						seeing_around = true;
					}
				}
				else if (altering_look_here_there == 1 && anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag"))
				{
					seeing_around = true;
				}
			}
		}
		// When the animator leaves the look state, altering_look_here_there flips between 0 and 1
		// so that the next stop plays the other animation, and a new wander point is requested.
		if (altering_look_here_there == 0)
		{
			if (seeing_around && !anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag"))
			{
				seeing_around = false;
				anim.SetBool("look_here_there", false);
				altering_look_here_there++;
				pos_dest.get_random_position(this, recieve_pos_wand);
			}
		}
		else if (altering_look_here_there == 1 && seeing_around && !anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag"))
		{
			seeing_around = false;
			anim.SetBool("idle_look", false);
			altering_look_here_there = 0;
			pos_dest.get_random_position(this, recieve_pos_wand);
		}
		counter_firing_mode++;
		if (counter_firing_mode >= 5)
		{
			counter_firing_mode = 0;
			float distance_firing = Vector3.Distance(transform.position, target_point_firing);
			if (distance_firing <= 1f && !crouching)
			{
				navmesh.ResetPath();
				navmesh.Stop();
				anim.SetBool("after_fire_simple_run", false);
				anim.SetBool("scared_run", false);
				// The cover's target_properties picks the stance: a blocker gives a crouch, and a
				// pillar gives an idle that later leads to a run to the pillar's own destination.
				if (target_transform_for_firing.gameObject.GetComponent<target_properties>().is_blocker)
				{
					anim.SetBool("crouch", true);
					anim.SetBool("one_frame", true);
					anim.SetBool("after_fire_simple_run", false);
				}
				if (target_transform_for_firing.gameObject.GetComponent<target_properties>().is_pillar)
				{
					target_pro_script = target_transform_for_firing.gameObject.GetComponent<target_properties>();
					anim.SetBool("crouch", false);
					anim.SetBool("idle_pillar", true);
					navmesh.ResetPath();
					navmesh.Stop();
					if (anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_for_pillar"))
					{
						pillar_bool = true;
					}
				}
				if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
				{
					crouching = true;
				}
			}
		}
		// Guarded by one_time, this runs once per soldier and sends the agent to the point from
		// get_pillar_new_destination.
		if (pillar_bool && !one_time)
		{
			rec_pos_pillar = target_pro_script.get_pillar_new_destination();
			navmesh.ResetPath();
			navmesh.SetDestination(rec_pos_pillar.position);
			navmesh.Resume();
			anim.SetBool("idle_pillar", false);
			anim.SetBool("after_pillar_run", true);
			one_time = true;
		}
		counter_pillar++;
		if (counter_pillar >= 5 && pillar_bool)
		{
			counter_pillar = 0;
			float distance_pillar = Vector3.Distance(transform.position, rec_pos_pillar.position);
			// Within 2 m of the pillar destination, the soldier turns to the player and starts the
			// pillar firing animation.
			if (distance_pillar < 2f && pillar_bool)
			{
				gameObject.transform.LookAt(player_look_pos);
				navmesh.ResetPath();
				navmesh.Stop();
				anim.SetBool("after_pillar_run", false);
				anim.SetBool("start_fire_for_pillar", true);
				anim.SetBool("one_frame", true);
			}
			if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
			{
				pillar_check = true;
			}
		}
		// fifteen_times_pillar rises on every frame after the firing stand ends, so about 15
		// frames later the soldier runs at speed 4 to a new firing position.
		if (pillar_bool && pillar_check && !anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
		{
			if (firsttime_look_towards_player_bool)
			{
				gameObject.transform.LookAt(player_look_pos);
				firsttime_look_towards_player_bool = false;
			}
			fifteen_times_pillar++;
			anim.SetBool("crouch", false);
		}
		if (fifteen_times_pillar == 15)
		{
			anim.SetBool("one_frame", false);
			fifteen_times_pillar = 0;
			anim.SetBool("start_fire_for_pillar", false);
			anim.SetBool("after_fire_simple_run", true);
			navmesh.speed = 4f;
			pillar_bool = false;
			dest_positions_script.get_random_position_for_firing(this, recieve_pos_firing);
		}
		// crouching is cleared in the same step, so fifteen_times rises once per firing round. The
		// 5-frame check above sets crouching again on the next round, and after 15 rounds at one
		// spot the soldier moves on.
		if (crouching && !anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
		{
			if (firsttime_look_towards_player_bool)
			{
				gameObject.transform.LookAt(player_look_pos);
				firsttime_look_towards_player_bool = false;
			}
			fifteen_times++;
			crouching = false;
			anim.SetBool("crouch", false);
		}
		if (fifteen_times == 15)
		{
			anim.SetBool("one_frame", false);
			fifteen_times = 0;
			anim.SetBool("start_fire_for_pillar", false);
			anim.SetBool("after_fire_simple_run", true);
			navmesh.speed = 4f;
			crouching = false;
			anim.SetBool("after_fire_simple_run", true);
			dest_positions_script.get_random_position_for_firing(this, recieve_pos_firing);
		}
	}

	
	private void move_next_target()
	{
		// Once firing mode sets stop_next_pos, wander targets no longer move the agent.
		if (!stop_next_pos)
		{
			navmesh.SetDestination(target_transform.position);
			navmesh.Resume();
			target_point_wand = target_transform.position;
		}
	}

	
	private void move_firing_positions()
	{
		if (firing_mode_activated)
		{
			anim.SetBool("scared_run", true);
		}
		anim.SetBool("crouch", false);
		navmesh.SetDestination(target_transform_for_firing.position);
		crouching = false;
		navmesh.Resume();
		target_point_firing = target_transform_for_firing.position;
	}

	
	public void stop_nav_mesh()
	{
		// The agent is destroyed and this component disabled only when the agent still has a path
		// at the moment of death.
		if (navmesh != null && navmesh.hasPath)
		{
			navmesh.Stop();
			navmesh.ResetPath();
			if (en_dam.is_dead)
			{
				navmesh.enabled = false;
				Destroy(navmesh);
				base.enabled = false;
			}
		}
	}

	
	public void start_firing()
	{
		anim.SetBool("after_fire_simple_run", false);
		anim.SetBool("look_here_there", false);
		anim.SetBool("idle_look", false);
		anim.SetBool("scared_run", true);
		firsttime_look_towards_player_bool = true;
		firing_mode_activated = true;
		stop_next_pos = true;
		if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("hit_tag"))
		{
			anim.SetBool("scared_run", true);
		}
		// The dest_positions lookup and the first firing request happen only on the first call,
		// and later calls only replay the run animation flags.
		if (is_firing_mode_already_on)
		{
			get_destination_position_script();
			is_firing_mode_already_on = false;
			firsttime_look_towards_player_bool = true;
			dest_positions_script.get_random_position_for_firing(this, recieve_pos_firing);
		}
	}

	
	public void set_next_firing_pos(Transform next_position, int next_point_index)
	{
		// This is ignored in firing mode, so a late wander target cannot pull the soldier off its
		// cover.
		if (!firing_mode_activated)
		{
			target_transform = next_position;
			recieve_pos_wand = next_point_index;
			move_next_target();
		}
	}

	
	public void set_next_firing_pos_for_firing(Transform next_position, int next_point_index)
	{
		target_transform_for_firing = next_position;
		recieve_pos_firing = next_point_index;
		Invoke("move_firing_positions", 0.1f);
	}

	
	public void get_destination_position_script()
	{
		if (dest_positions_script == null)
		{
			dest_positions_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();
		}
	}

	
	public void golden_shot_stop_navmesh_agent()
	{
		navmesh.ResetPath();
		navmesh.Stop();
	}
}
