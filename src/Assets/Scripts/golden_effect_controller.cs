/*
 * A static flag for whether the golden bullet effect is on.
 */
using UnityEngine;

public class golden_effect_controller : MonoBehaviour
{
	public static bool is_golden_bullet;
}
