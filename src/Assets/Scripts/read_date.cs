using UnityEngine;

/// <summary>
/// Holds a static flag only, so its value outlasts a scene load.
/// </summary>
public class read_date : MonoBehaviour
{
	// Set only in a release build: the custom banner is shown then.
	public static bool dev_release;
}
