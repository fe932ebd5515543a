using UnityEngine;
using UnityEngine.UI;

public class health_bar_controller : MonoBehaviour
{
	public GameObject fg_object;

	private Image fg_image_bar;

	private void Awake()
	{
		fg_image_bar = base.gameObject.GetComponent<Image>();
	}

	
	public void change_health(int health_value)
	{
		float num = (float)health_value / 100f;
		num = Mathf.Clamp01(num);
		float num2 = 1f - num;
		num2 += num2 * 0.5f;
		num2 *= -1f;
		fg_object.transform.localScale = new Vector3(num, 1f, 1f);
		fg_object.transform.localPosition = new Vector3(num2, 0f, 0f);
	}
}
