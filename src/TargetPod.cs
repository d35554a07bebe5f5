/*
 * Turns this object to face its set target each frame, once one is given.
 */
using UnityEngine;

public class TargetPod : MonoBehaviour
{
	GameObject arowtarget;

	public void setarowtarget(GameObject target)
	{
		arowtarget = target;
	}
	void Update()
	{
		if (arowtarget != null)
			transform.LookAt(arowtarget.transform);
	}
}
