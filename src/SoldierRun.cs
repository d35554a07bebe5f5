/*
 * After a target is set, faces it each frame and moves toward it by at most speed times deltaTime.
 */
using UnityEngine;

public class SoldierRun : MonoBehaviour
{
	public float speed;
	GameObject target;

	public void onstartsoldier(GameObject car)
	{
		target = car;
	}
	void Update()
	{
		if (target == null)
			return;
		transform.LookAt(target.transform);
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
	}
}
