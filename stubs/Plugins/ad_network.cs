// Stand-in for the ad network's plug-in object (tag ads_obj): it shows no ad and takes no money; it logs
// each request that the game sends it and keeps the last one.
using UnityEngine;

public class ad_network : MonoBehaviour
{
	public string last_request;

	private void request(string name)
	{
		last_request = name;
		Debug.Log("ads: " + name);
	}

	private void show_CB_ins_starter()
	{
		request("show_CB_ins_starter");
	}

	private void start_ad_dev()
	{
		request("start_ad_dev");
	}

	private void show_fb_custom_banner()
	{
		request("show_fb_custom_banner");
	}

	private void dispose_custom_banner()
	{
		request("dispose_custom_banner");
	}
}
