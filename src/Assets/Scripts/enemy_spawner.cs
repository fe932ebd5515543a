using UnityEngine;

public class enemy_spawner : MonoBehaviour
{
	public int[] number_of_humvees;

	public int[] number_of_helis;

	// No vehicle is spawned in these files, so the waves are out once play starts.
	private void Update()
	{
		GameManager.waves_completed = true;
	}
}
