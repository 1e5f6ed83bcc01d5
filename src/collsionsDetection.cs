/*
 * Reacts to trigger contacts by object name or tag. Generator triggers ask the game manager to
 * move a track segment ahead, and checkpoints award coins. A checkpoint's box collider is switched
 * off on contact, so lingering in it awards coins only once.
 */
using System.Collections;
using UnityEngine;

public class collsionsDetection : MonoBehaviour
{
	public gameManager manager_script;

	public uiManager ui_script;

	public GameObject bg_sound;

	private string Generator1 = "Generator1";

	private string Generator2 = "Generator2";

	private string checkpoint = "checkpoint";

	private void OnTriggerEnter(Collider incoming)
	{
		if (incoming.gameObject.name == this.Generator1)
		{
			this.manager_script.Track1Generator();
		}
		if (incoming.gameObject.name == this.Generator2)
		{
			this.manager_script.Track2Generator();
		}
		if (incoming.gameObject.CompareTag(this.checkpoint))
		{
			incoming.gameObject.GetComponent<BoxCollider>().enabled = false;
			base.StartCoroutine(this.EnableCheckpointAfterDelay(incoming.gameObject));
			this.manager_script.CoinsCheckPoints();
		}
	}

	public void GameFailed()
	{
	}

	/// <summary>
	/// Re-enables the checkpoint's collider after two seconds so it can award coins again on a
	/// later pass.
	/// </summary>
	private IEnumerator EnableCheckpointAfterDelay(GameObject checkpointObject)
	{
		yield return new WaitForSeconds(2f);
		checkpointObject.GetComponent<BoxCollider>().enabled = true;
		yield break;
	}
}
