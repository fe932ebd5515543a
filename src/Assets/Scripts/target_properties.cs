/*
 * Flags a scene point; a pillar returns one of its side positions, chosen at random.
 */
using UnityEngine;

public class target_properties : MonoBehaviour
{
	public bool is_blocker;

	public bool is_pillar;

	public Transform[] pillar_positions;

	public Transform get_pillar_new_destination()
	{
		return pillar_positions[Random.Range(0, pillar_positions.Length)];
	}
}
