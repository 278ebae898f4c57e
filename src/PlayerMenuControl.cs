/*
 * Runs the menu scene. It counts whole seconds since Start, drives InteractGui's intro flag, and
 * casts a forward ray from this object to find tagged targets. When the gaze first lands on a
 * target, it sends a one-shot prompt request to InteractGui. When the gaze leaves, it sends one
 * guiOff request. The seen flags keep these requests from repeating every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerMenuControl : MonoBehaviour
{
	public PlayerMenuControl()
	{
		this.rayDistance = 30f;
	}

	public virtual void Start()
	{
		this.interactGui = (InteractGui)this.interactGuiObject.GetComponent(typeof(InteractGui));
		this.startTime = (int)Time.time;
		this.interactGui.intro = true;
	}

	public virtual void Update()
	{
		this.timeCount = (int)Time.time - this.startTime;
		this.pos = this.transform.position;
		Vector3 direction = this.transform.TransformDirection(Vector3.forward);
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		// timeCount is an int, so this holds for about a second of frames. intro is false during
		// second 5 and stays false through second 6, because neither branch runs then; after that
		// it is set true again.
		if (this.timeCount == 5)
		{
			this.interactGui.intro = false;
		}
		if (this.timeCount > 6)
		{
			this.interactGui.intro = true;
			// The door prompt is requested only on the first frame of looking. Pressing the
			// Cardboard trigger while looking loads level 1.
			if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "door01")
			{
				if (!this.doorSeen)
				{
					this.interactGui.actionSprite = true;
					this.doorSeen = true;
				}
				if (Cardboard.SDK.CardboardTriggered)
				{
					Application.LoadLevel(1);
				}
			}
			else if (this.doorSeen)
			{
				this.interactGui.guiOff = true;
				this.doorSeen = false;
			}
			// A separate cast for the second target, with the same show-once and hide-once
			// pattern.
			if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "comingSoon")
			{
				if (!this.comingSoonSeen)
				{
					this.interactGui.comingSoon = true;
					this.comingSoonSeen = true;
				}
			}
			else if (this.comingSoonSeen)
			{
				this.interactGui.guiOff = true;
				this.comingSoonSeen = false;
			}
		}
	}

	public InteractGui interactGui;

	public GameObject interactGuiObject;

	private Vector3 pos;

	private RaycastHit hit;

	private float rayDistance;

	private int timeCount;

	private int startTime;

	public bool doorSeen;

	public bool comingSoonSeen;
}
