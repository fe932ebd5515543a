/*
 * Hands out firing positions so that soldiers avoid sharing one. pos_free_lock_fired marks the
 * taken indices and is sized in Start.
 */
using UnityEngine;

public class dest_positions : MonoBehaviour
{
	
	public class_of_trans[] array_class_of_trans;

	
	public Transform[] dest_pos;

	private bool[] pos_free_lock_fired;

	private int counter_fired;

	private void Start()
	{
		pos_free_lock_fired = new bool[dest_pos.Length];
	}

	
	private void Update ()
	{
	}

	
	public void get_random_position_for_firing(enemy_movement1 movement_script, int recieve)
	{
		counter_fired = Random.Range(0, dest_pos.Length);
		// It rerolls while the pick is taken and a free slot exists, and when all slots are taken
		// it reuses the last pick. The caller's previous index is freed, and -1 means it held
		// none.
		while (pos_free_lock_fired[counter_fired] && System.Array.IndexOf(pos_free_lock_fired, false) != -1)
		{
			counter_fired = Random.Range(0, dest_pos.Length);
		}
		if (recieve != -1)
		{
			pos_free_lock_fired[recieve] = false;
		}
		pos_free_lock_fired[counter_fired] = true;
		movement_script.set_next_firing_pos_for_firing(dest_pos[counter_fired], counter_fired);
	}
}
