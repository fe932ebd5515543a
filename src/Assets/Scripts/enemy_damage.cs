/*
 * Health starts at 100, Gun's damage is 100, so one hit kills: the enemy is marked dead, counted
 * and untagged, and later hits do nothing.
 */
using UnityEngine;

public class enemy_damage : MonoBehaviour
{
	public int health = 100;

	public bool is_dead;

	public void apply_damage(int damage)
	{
		if (is_dead)
		{
			return;
		}
		health -= damage;
		if (health <= 0)
		{
			is_dead = true;
			GameManager.soldier_killed++;
			tag = "Untagged";
		}
	}

	public void my_spawn_id(int id)
	{
		gameObject.BroadcastMessage("my_spawn_is_gentleman_is", id, SendMessageOptions.DontRequireReceiver);
	}
}
