/*
 * Turns this object's local rotation from mouse motion. Each frame, mouse deltas times sensitivity
 * are added to stored yaw and pitch angles. The angles are wrapped and clamped, and then a
 * yaw-then-pitch rotation is rebuilt from them. Rotation is rebuilt from the stored angles, not
 * added to the current transform, so the angle limits always hold.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseLook : MonoBehaviour
{
	public MouseLook()
	{
		this.Axis = Axes.MouseXandY;
		this.sensitivityX = 15f;
		this.sensitivityY = 15f;
		this.minimumX = -360f;
		this.maximumX = 360f;
		this.minimumY = -60f;
		this.maximumY = 60f;
		this.lookSpeed = 2f;
	}

	public virtual void Update()
	{
		if (this.Axis == Axes.MouseXandY)
		{
			// GetAxis returns a per-frame delta, so a delta of 0.2 at sensitivity 15 adds 3
			// degrees.
			this.rotationX = this.rotationX + Input.GetAxis("Mouse X") * this.sensitivityX;
			this.rotationY = this.rotationY + Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.Adjust360andClamp();
			this.transform.localRotation = Quaternion.AngleAxis(this.rotationX, Vector3.up);
			// Pitch is applied after yaw about the local left axis, so the view tilts without
			// rolling the yaw.
			this.transform.localRotation = this.transform.localRotation * Quaternion.AngleAxis(this.rotationY, Vector3.left);
		}
	}

	/// <summary>
	/// Wraps each angle by at most one turn per call, then clamps it. For example, rotationX 370
	/// becomes 10, and rotationY 70 is clamped to 60 with the defaults.
	/// </summary>
	public virtual void Adjust360andClamp()
	{
		if (this.rotationX < -360)
		{
			this.rotationX = this.rotationX + 360;
		}
		else if (this.rotationX > 360)
		{
			this.rotationX = this.rotationX - 360;
		}
		if (this.rotationY < -360)
		{
			this.rotationY = this.rotationY + 360;
		}
		else if (this.rotationY > 360)
		{
			this.rotationY = this.rotationY - 360;
		}
		this.rotationX = Mathf.Clamp(this.rotationX, this.minimumX, this.maximumX);
		this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
	}

	public virtual void Start()
	{
		// Freezing physics rotation keeps collisions from spinning the body against the
		// mouse-driven rotation.
		if (this.rigidbody)
		{
			this.rigidbody.freezeRotation = true;
		}
	}

	public Axes Axis;

	public float sensitivityX;

	public float sensitivityY;

	public float minimumX;

	public float maximumX;

	public float minimumY;

	public float maximumY;

	public float rotationX;

	public float rotationY;

	public float lookSpeed;
}
