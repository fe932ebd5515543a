using UnityEngine;

public class Gun : MonoBehaviour
{
	public static bool flag_alarmed;

	public int damage = 100;

	private InGameGUI gui_script;

	private void Start()
	{
		flag_alarmed = false;
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
	}

	public void fire(GameObject target)
	{
		if (!gui_script.can_fire)
		{
			return;
		}
		flag_alarmed = true;
		if (target != null)
		{
			target.SendMessage("apply_damage", damage);
		}
		// The shot is heard by the soldiers left standing: a dead one is untagged.
		foreach (GameObject soldier in GameObject.FindGameObjectsWithTag("enemy_soldier"))
		{
			soldier.SendMessage("start_firing", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
