/*
 * Each frame, after updates, eases this object toward a point behind and above the last target set
 * by either setter, then turns it to face that target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 3.0f;
	Transform target;

	public void setvehicle(GameObject vehicle)
	{
		target = vehicle.transform;
	}
	public void setvehicle2(GameObject soldier)
	{
		target = soldier.transform;
	}
	void LateUpdate()
	{
		if (target == null)
			return;
		// Eases toward a point behind and above the target, then faces it.
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		// Lerp clamps the fraction at 1, so damping 3 at deltaTime 0.02 closes 6% of the gap per
		// frame.
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
