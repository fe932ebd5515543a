/*
 * Shrinks fg_object's x scale to the health fraction and shifts it left. For example, 70 gives a
 * scale of 0.7 and an x offset of -(0.3 × 1.5) = -0.45.
 */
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
		float fill = health_value / 100f;
		fill = Mathf.Clamp01(fill);
		float offset = 1f - fill;
		offset += offset * 0.5f;
		offset *= -1f;
		fg_object.transform.localScale = new Vector3(fill, 1f, 1f);
		fg_object.transform.localPosition = new Vector3(offset, 0f, 0f);
	}
}
