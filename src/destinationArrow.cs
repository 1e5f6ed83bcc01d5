/*
 * Turns the arrow toward target each frame by at most speed radians per second, so it swings
 * smoothly instead of snapping.
 */
using UnityEngine;

public class destinationArrow : MonoBehaviour
{
	public float speed;

	public Transform target;

	private Transform trs;

	private void Start()
	{
		this.trs = base.GetComponent<Transform>();
	}

	private void Update()
	{
		Vector3 direction = this.target.position - base.transform.position;
		float maxRadiansDelta = this.speed * Time.deltaTime;
		// A magnitude delta of 0 keeps the length of forward, which is a unit vector.
		Vector3 to = Vector3.RotateTowards(base.transform.forward, direction, maxRadiansDelta, 0f);
		base.transform.rotation = Quaternion.LookRotation(to);
	}
}
