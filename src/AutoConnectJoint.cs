/*
 * Connects this object's character joint to its parent's rigidbody on wake.
 */
using UnityEngine;

public class AutoConnectJoint : MonoBehaviour
{
	private void Awake()
	{
		base.GetComponent<CharacterJoint>().connectedBody = base.transform.parent.GetComponent<Rigidbody>();
	}
}
