/*
 * Shows the torch battery gauge by choosing one of six textures from the static batteryLife, which
 * TorchControl writes every frame. The static guiEnabled starts false and is set true by
 * PlayerCollision's timeline, so the gauge stays hidden at first.
 */
using System;
using UnityEngine;

[Serializable]
public class Gui : MonoBehaviour
{
	[NonSerialized]
	public static float batteryLife = 100f;

	public virtual void OnGUI()
	{
		if (!Gui.guiEnabled)
		{
			this.renderer.enabled = false;
		}
		else
		{
			this.renderer.enabled = true;
		}
		// The bands are 20 wide with strict lower bounds: 55 picks t3, exactly 80 picks t4, and 0
		// or a value driven below 0 by the drain picks t0.
		if (Gui.batteryLife > 80)
		{
			this.renderer.material.mainTexture = this.t5;
		}
		else if (Gui.batteryLife > 60)
		{
			this.renderer.material.mainTexture = this.t4;
		}
		else if (Gui.batteryLife > 40)
		{
			this.renderer.material.mainTexture = this.t3;
		}
		else if (Gui.batteryLife > 20)
		{
			this.renderer.material.mainTexture = this.t2;
		}
		else if (Gui.batteryLife > 0)
		{
			this.renderer.material.mainTexture = this.t1;
		}
		else if (Gui.batteryLife <= 0)
		{
			this.renderer.material.mainTexture = this.t0;
		}
	}

	public Texture2D t0;

	public Texture2D t1;

	public Texture2D t2;

	public Texture2D t3;

	public Texture2D t4;

	public Texture2D t5;

	[NonSerialized]
	public static bool guiEnabled;
}
