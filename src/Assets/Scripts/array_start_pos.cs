/*
 * Holds per-environment level data that other components read, such as enemy spawn points, prefab
 * indices, fog and level flags. On Start it moves the object tagged Player to player_start_pos,
 * copying its position and rotation.
 */
using UnityEngine;

public class array_start_pos : MonoBehaviour
{
	
	public GameObject airstrike_chunk;

	public bool is_agent_level;

	public bool is_blast_level;

	
	public Transform[] array_enemy_pos;

	
	public int[] level_elements;

	
	public Transform player_start_pos;

	
	public bool should_not_fog;

	
	public float total_time;

	
	public bool is_static;

	
	public string mission_text = "Type Your Text here";

	
	public Vector3 rot_x_limits = new Vector3(-360f, 360f, 0f);

	
	public Vector3 rot_y_limits = new Vector3(-360f, 360f, 0f);

	
	public Vector2 speed_of_bird = new Vector2(3.5f, 5f);

	
	public float speed_of_chasing = 4f;

	private void Awake()
	{
	}

	private void Start()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		gameObject.transform.position = player_start_pos.position;
		gameObject.transform.rotation = player_start_pos.rotation;
	}
}
