/*
 * Hands out random destination points, locking each one it hands out and freeing the caller's
 * previous point, which is passed as -1 when there is none.
 */
using UnityEngine;

public class position_distributor : MonoBehaviour
{
	public Transform[] dest_pos;

	private bool[] pos_free_lock;

	private int counter;

	private void Awake()
	{
		pos_free_lock = new bool[dest_pos.Length];
	}

	public void get_random_position(enemy_movement1 movement_script, int recieve)
	{
		counter = Random.Range(0, dest_pos.Length);
		// Redraws while the drawn point is locked and any point is free; if all are locked, it
		// keeps a locked one, which is then shared.
		while (pos_free_lock[counter] && System.Array.IndexOf(pos_free_lock, false) != -1)
		{
			counter = Random.Range(0, dest_pos.Length);
		}
		if (recieve != -1)
		{
			pos_free_lock[recieve] = false;
		}
		pos_free_lock[counter] = true;
		movement_script.set_next_firing_pos(dest_pos[counter], counter);
	}
}
