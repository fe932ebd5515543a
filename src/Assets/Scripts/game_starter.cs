/*
 * Builds the level at scene load and holds it paused until the player starts it. Awake clamps
 * GameManager.level_no, instantiates that level's environment, spawns its enemies at the
 * environment's spawn points and creates the player. OnEnable freezes time, and Start prepares the
 * panels, sounds and ads object. start_the_game restores time, enables the start objects and the
 * firing sound, then disables this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ArabicSupport;

public class game_starter : MonoBehaviour
{
	
	public GameObject Native_Banner;

	
	public GameObject banner;

	
	public GameObject ingame_panel;

	
	public GameObject[] players;

	private bool is_game_started;

	private int level_no;

	private InGameGUI gui_script;

	private bool once_called;

	
	public bool play_it_is;

	
	public GUISkin skin;

	
	public GameObject[] prefabs_enemy_objs;

	
	public GameObject[] env_array;

	
	public Transform[] env_array_pos;

	
	public Text level_show_text;

	
	public GameObject adv_panel;

	
	public GameObject start_panel;

	
	public GameObject mission_objective_panel;

	
	public GameObject tutorial_panel;

	
	public GameObject tips_panel;

	
	public GameObject[] start_objs;

	
	public GameObject player;

	private GameObject ads_obj;

	private array_start_pos env_script;

	private float native_width = 1280f;

	private float native_height = 800f;

	private GameObject random_firing_sound_go;

	private void Awake()
	{
		PlayerPrefs.SetInt("run", 0);
		// With play_it_is set, the level build is skipped and no player is created.
		if (play_it_is)
		{
			GameManager component = Camera.main.GetComponent<GameManager>();
			return;
		}
		level_no = GameManager.level_no;
		// Level 0 and any level without an environment entry both fall back to level 1, so index 0
		// of the level arrays is never built.
		if (level_no == 0)
		{
			level_no = 1;
			GameManager.level_no = level_no;
		}
		if (level_no >= env_array.Length)
		{
			Debug.Log("level number is greater than what we have made");
			level_no = 1;
			GameManager.level_no = level_no;
		}
		GameManager.level_no = level_no;
		if (env_array[level_no] != null)
		{
			GameObject env = Object.Instantiate(env_array[level_no], env_array_pos[level_no].position, env_array_pos[level_no].rotation);
			env_script = env.GetComponent<array_start_pos>();
			// Agent and blast levels show the mission objective panel instead of the start panel.
			if (env_script.is_agent_level || env_script.is_blast_level)
			{
				start_panel.SetActive(false);
				mission_objective_panel.SetActive(true);
			}
			else
			{
				start_panel.SetActive(true);
				mission_objective_panel.SetActive(false);
			}
			int spawn_id = 0;
			// Each level_elements entry is a prefab index, and invalid entries are logged and
			// skipped without using a spawn point. Spawn points are reused in a cycle, e.g. five
			// enemies over three points land on 0, 1, 2, 0, 1, and each enemy is told its point
			// through my_spawn_id.
			foreach (int prefab_no in env_script.level_elements)
			{
				if (prefab_no >= 0 && prefab_no < prefabs_enemy_objs.Length)
				{
					GameObject enemy = Object.Instantiate(prefabs_enemy_objs[prefab_no], env_script.array_enemy_pos[spawn_id].position, Quaternion.identity);
					enemy.SendMessage("my_spawn_id", spawn_id);
					spawn_id++;
					if (spawn_id >= env_script.array_enemy_pos.Length)
					{
						spawn_id = 0;
					}
				}
				else
				{
					Debug.Log("see your input regarding generation of the enemies");
				}
			}
		}
		Object.Instantiate(players[1]);
	}

	
	private void OnEnable()
	{
		// OnEnable runs before Start, which relies on the gui_script set here. timeScale 0 pauses
		// the game until start_the_game sets it back to 1.
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		gui_script.Mode = -1;
		if (!is_game_started)
		{
			is_game_started = true;
			Time.timeScale = 0f;
		}
	}

	
	private void Start()
	{
		Native_Banner.SetActive(false);
		if (GameObject.FindGameObjectWithTag("ads_obj") != null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		gui_script.Mode = -1;
		GameManager.soldier_killed = 0;
		level_show_text.text = level_no.ToString();
		if (PlayerPrefs.GetInt("levels_unlocked") < 3)
		{
			banner.SetActive(false);
		}
		if (GameObject.Find("firing_sound_random_gameobject") != null)
		{
			random_firing_sound_go = GameObject.Find("firing_sound_random_gameobject");
		}
		if (random_firing_sound_go != null)
		{
			random_firing_sound_go.SetActive(false);
		}
		// The starter ad message is sent only when read_date_starter.dev_release is set,
		// Playing_first_time is 0 and an ads object was found.
		if (!once_called && read_date_starter.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0 && ads_obj != null)
		{
			ads_obj.SendMessage("show_CB_ins_starter");
		}
	}

	
	private void Update()
	{
	}

	
	public void start_the_game()
	{
		// The banner swap runs on every call, while once_called guards only the start itself.
		Hide_Banner();
		Native_Banner.SetActive(true);
		if (once_called)
		{
			return;
		}
		once_called = true;
		adv_panel.SetActive(false);
		Time.timeScale = 1f;
		gui_script.Mode = 0;
		if (GameObject.FindGameObjectWithTag("tut_manager"))
		{
			GameObject.FindGameObjectWithTag("tut_manager").SendMessage("custom_start");
		}
		StartCoroutine(gui_script.permit_to_fire());
		// Range(0, 2) returns 0 or 1, so the line plays half the time on most levels and always on
		// level 1.
		if (GameObject.FindGameObjectWithTag("interactive_sound") != null && (Random.Range(0, 2) == 0 || level_no == 1))
		{
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_kill_them_all");
		}
		foreach (GameObject start_obj in start_objs)
		{
			if (start_obj != null)
			{
				start_obj.SetActive(true);
			}
		}
		start_panel.SetActive(false);
		mission_objective_panel.SetActive(false);
		if (random_firing_sound_go != null)
		{
			random_firing_sound_go.SetActive(true);
		}
		base.enabled = false;
	}

	
	public void show_ads()
	{
		if (ads_obj != null)
		{
			ads_obj.SendMessage("start_ad_dev");
		}
	}

	
	private void Show_Banner()
	{
		if (ads_obj != null && read_date.dev_release)
		{
			ads_obj.SendMessage("show_fb_custom_banner");
		}
	}

	
	private void Hide_Banner()
	{
		if (ads_obj != null)
		{
			ads_obj.SendMessage("dispose_custom_banner");
		}
	}
}
