using UnityEngine;

public class rotate : MonoBehaviour {
	public float speed;
	Transform trs;
	// Use this for initialization
	void Start () {
		trs = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Spins around the world Y axis at speed degrees per second, independent of frame rate.
		trs.eulerAngles += new Vector3 (0, speed * Time.deltaTime, 0);
	}
}
