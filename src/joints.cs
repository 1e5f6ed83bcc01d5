/*
 * Forwards a physics joint breaking to the game manager's ChainBroken handler.
 */
using UnityEngine;

public class joints : MonoBehaviour
{
	public gameManager manager_script;

	void OnJointBreak(float breakForce)
	{
		manager_script.ChainBroken ();
	}
}
