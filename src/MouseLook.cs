/*
 * Rotates the object from mouse input each frame: yaw and pitch together, yaw only, or pitch only,
 * depending on axes. Pitch is accumulated in rotationY and clamped to the Y limits. Yaw is read
 * back from the transform.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY,
		MouseX,
		MouseY
	}

	public MouseLook.RotationAxes axes;

	/// <summary>
	/// Pitch is kept here rather than read from the transform because localEulerAngles wraps
	/// negative angles into 0 to 360, which would break the clamp.
	/// </summary>
	private float rotationY;

	public float sensitivityX = 15f;

	public float sensitivityY = 15f;

	public float minimumX = -360f;

	public float maximumX = 360f;

	public float minimumY = -60f;

	public float maximumY = 60f;

	private void Update()
	{
		if (this.axes == MouseLook.RotationAxes.MouseXAndY)
		{
			float rotationX = base.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * this.sensitivityX;
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			// Pitch is negated so that moving the mouse up tilts the view up. For example, a
			// rotationY of 10 gives an X angle of -10.
			base.transform.localEulerAngles = new Vector3(-this.rotationY, rotationX, 0f);
		}
		else if (this.axes == MouseLook.RotationAxes.MouseX)
		{
			base.transform.Rotate(0f, Input.GetAxis("Mouse X") * this.sensitivityX, 0f);
		}
		else
		{
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			base.transform.localEulerAngles = new Vector3(-this.rotationY, base.transform.localEulerAngles.y, 0f);
		}
	}

	private void Start()
	{
		if (base.GetComponent<Rigidbody>())
		{
			// Keeps physics torque from fighting the mouse-driven rotation.
			base.GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
}
