/*
 * Holds an inspector-set array of transforms that serves as a list of points.
 */
using UnityEngine;

public class class_of_trans : MonoBehaviour
{
	public Transform[] trasn;
}
