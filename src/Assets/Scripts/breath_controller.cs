/*
 * this_is_level_com hides the scope camera; fail_game_switch also shows the third-person camera.
 */
using UnityEngine;

public class breath_controller : MonoBehaviour
{
	public GameObject scope_camera;

	public GameObject third_person_camera;

	public void this_is_level_com()
	{
		scope_camera.SetActive(false);
	}

	public void switch_to_3rd_person()
	{
		third_person_camera.SetActive(true);
	}

	public void fail_game_switch()
	{
		this_is_level_com();
		switch_to_3rd_person();
	}
}
