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

	private float fog_intial_value = 0.002f;

	private float fog_final_value = 0.003f;

	
	public int random_after_no;

	
	public start_effects start_effects_type;

	
	public fog_checker fog_value;

	
	public Light dir_light;

	
	private void Start ()
	{
		int num = Random.Range(0, skyboxes.Length);
		if (start_effects_type == start_effects.random)
		{
			if (skyboxes[num] != null)
			{
				RenderSettings.skybox = skyboxes[num];
			}
			RenderSettings.ambientLight = ambient_color[num];
			if (fog_value == fog_checker.use_fog)
			{
				RenderSettings.fogColor = ambient_color[num];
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
			if (GameManager.level_no <= random_after_no && GameManager.level_no < public_seq_array.Length)
			{
				num = public_seq_array[GameManager.level_no];
			}
			if (skyboxes[num] != null)
			{
				RenderSettings.skybox = skyboxes[num];
			}
			RenderSettings.ambientLight = ambient_color[num];
			if (dir_light != null)
			{
				dir_light.color = ambient_color[num];
			}
			if (fog_value == fog_checker.use_fog)
			{
				RenderSettings.fogColor = ambient_color[num];
				RenderSettings.fogDensity = Random.Range(fog_intial_value, fog_final_value);
				if (GameObject.FindGameObjectWithTag("env") != null)
				{
					bool should_not_fog2 = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().should_not_fog;
					if (should_not_fog2)
					{
						RenderSettings.fogDensity = fog_intial_value;
					}
				}
			}
		}
		else if (start_effects_type == start_effects.public_seq)
		{
			if (GameManager.level_no < public_seq_array.Length && public_seq_array[GameManager.level_no] != -1)
			{
				num = public_seq_array[GameManager.level_no];
			}
			if (skyboxes[num] != null)
			{
				RenderSettings.skybox = skyboxes[num];
			}
			RenderSettings.ambientLight = ambient_color[num];
			if (fog_value == fog_checker.use_fog)
			{
				RenderSettings.fogColor = ambient_color[num];
				RenderSettings.fogDensity = Random.Range(fog_intial_value, fog_final_value);
			}
		}
	}

	
	public void fog_settings()
	{
		if (fog_value == fog_checker.use_fog)
		{
			RenderSettings.fogDensity = Random.Range(fog_intial_value, fog_final_value);
		}
	}
}
