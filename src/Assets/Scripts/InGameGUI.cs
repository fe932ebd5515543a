/*
 * Gates firing and shows the outcome: a coroutine allows firing after half a second; ending the
 * game forbids it and shows the win or fail panel.
 */
using System.Collections;
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
	public int Mode;

	public bool can_fire;

	public GameObject level_complete_panel;

	public GameObject level_fail_panel;

	public IEnumerator permit_to_fire()
	{
		yield return new WaitForSeconds(0.5f);
		can_fire = true;
	}

	public void game_is_ended(bool is_won)
	{
		can_fire = false;
		if (is_won)
		{
			level_complete_panel.SetActive(true);
		}
		else
		{
			level_fail_panel.SetActive(true);
		}
	}
}
