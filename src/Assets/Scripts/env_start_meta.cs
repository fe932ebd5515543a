/*
 * Picks a skybox index at scene start and applies the matching skybox, ambient colour and, when
 * enabled, fog colour and density. skyboxes and ambient_color are read with the same index, so
 * they must be the same length. The mode decides whether the index stays random or comes from
 * public_seq_array for the current GameManager.level_no.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class env_start_meta : MonoBehaviour
{
	
	public enum start_effects
	{
		
		random,
		
		random_after,
		
		public_seq,
		
		seq
	}

	
	public enum fog_checker
	{
		
		use_fog,
		
		no_fog
	}

	
	public Material[] skyboxes;

	
	public Color[] ambient_color;

	
	public int[] public_seq_array;

	private int[] seq_array;

	/// <summary>
	/// Fog density is drawn between these two bounds, and the lower one is used alone when the
	/// environment asks for no fog.
	/// </summary>
	private float fog_intial_value = 0.002f;

	private float fog_final_value = 0.003f;

	
	public int random_after_no;

	
	public start_effects start_effects_type;

	
	public fog_checker fog_value;

	
	public Light dir_light;

	
	private void Start ()
	{
		int skybox_no = Random.Range(0, skyboxes.Length);
		if (start_effects_type == start_effects.random)
		{
			if (skyboxes[skybox_no] != null)
			{
				RenderSettings.skybox = skyboxes[skybox_no];
			}
			// A null skybox entry keeps the current skybox, but the ambient colour is still
			// applied.
			RenderSettings.ambientLight = ambient_color[skybox_no];
			if (fog_value == fog_checker.use_fog)
			{
				RenderSettings.fogColor = ambient_color[skybox_no];
				RenderSettings.fogDensity = Random.Range(fog_intial_value, fog_final_value);
				if (GameObject.FindGameObjectWithTag("env") != null)
				{
					bool should_not_fog = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().should_not_fog;
					if (should_not_fog)
					{
						RenderSettings.fogDensity = fog_intial_value;
					}
				}
			}
		}
		else if (start_effects_type == start_effects.random_after)
		{
			// Levels up to random_after_no take their skybox from public_seq_array. For example,
			// with random_after_no 5, level 3 uses entry 3 and level 6 keeps the random pick.
			if (GameManager.level_no <= random_after_no && GameManager.level_no < public_seq_array.Length)
			{
				skybox_no = public_seq_array[GameManager.level_no];
			}
			if (skyboxes[skybox_no] != null)
			{
				RenderSettings.skybox = skyboxes[skybox_no];
			}
			RenderSettings.ambientLight = ambient_color[skybox_no];
			if (dir_light != null)
			{
				dir_light.color = ambient_color[skybox_no];
			}
			if (fog_value == fog_checker.use_fog)
			{
				RenderSettings.fogColor = ambient_color[skybox_no];
				RenderSettings.fogDensity = Random.Range(fog_intial_value, fog_final_value);
				if (GameObject.FindGameObjectWithTag("env") != null)
				{
					bool should_not_fog = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().should_not_fog;
					if (should_not_fog)
					{
						RenderSettings.fogDensity = fog_intial_value;
					}
				}
			}
		}
		else if (start_effects_type == start_effects.public_seq)
		{
			// An entry of -1 keeps the random pick for that level.
			if (GameManager.level_no < public_seq_array.Length && public_seq_array[GameManager.level_no] != -1)
			{
				skybox_no = public_seq_array[GameManager.level_no];
			}
			if (skyboxes[skybox_no] != null)
			{
				RenderSettings.skybox = skyboxes[skybox_no];
			}
			RenderSettings.ambientLight = ambient_color[skybox_no];
			if (fog_value == fog_checker.use_fog)
			{
				RenderSettings.fogColor = ambient_color[skybox_no];
				RenderSettings.fogDensity = Random.Range(fog_intial_value, fog_final_value);
			}
		}
	}

	
	/// <summary>
	/// This rerolls only the density and leaves the fog colour as Start set it.
	/// </summary>
	public void fog_settings()
	{
		if (fog_value == fog_checker.use_fog)
		{
			RenderSettings.fogDensity = Random.Range(fog_intial_value, fog_final_value);
		}
	}
}
