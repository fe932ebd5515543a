using UnityEngine;

/// <summary>
/// Static, so a value set before a scene load still holds after it.
/// </summary>
public class read_date_starter : MonoBehaviour
{
	// Set only in a release build: the starter interstitial is shown then.
	public static bool dev_release;
}
