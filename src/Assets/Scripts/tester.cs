/*
 * Feeds a health bar test values after delays, sending them through SendMessage to change_health:
 * 70 at 2 s, 35 at 5 s and 0 at 10 s.
 */
using UnityEngine;

public class tester : MonoBehaviour
{
	private int health;

	public GameObject health_bar_obj;

	private void Start ()
	{
		StartCoroutine("first_time");
	}

	private System.Collections.IEnumerator first_time()
	{
		yield return new WaitForSeconds(2f);
		health = 70;
		health_bar_obj.SendMessage("change_health", health);
		yield return new WaitForSeconds(3f);
		health = 35;
		health_bar_obj.SendMessage("change_health", health);
		yield return new WaitForSeconds(5f);
		health = 0;
		health_bar_obj.SendMessage("change_health", health);
	}
}
