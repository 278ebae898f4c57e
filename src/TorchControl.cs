/*
 * Controls the player's torch light. The Cardboard trigger toggles it, a battery drains while it
 * is lit and recharges while it is off, and torchDead and torchStrobe requests from
 * PlayerCollision force a flicker-out or a strobe. Drain, recharge and malfunction each run as a
 * coroutine guarded by its own bool, so only one of each runs at a time. Each frame, Update
 * publishes the lit state to PlayerCollision and the battery level to Gui's static gauge value.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TorchControl : MonoBehaviour
{
	public TorchControl()
	{
		this.batteryLife = 100f;
		this.batteryDrain = 0.025f;
		this.batteryCharge = 0.15f;
	}

	public virtual void Start()
	{
		this.gui = (Gui)this.guiObject.GetComponent(typeof(Gui));
		this.playerCollision = (PlayerCollision)this.player.GetComponent(typeof(PlayerCollision));
		this.torch = (Light)this.GetComponent(typeof(Light));
		this.flicker = (Flicker)this.gameObject.GetComponent(typeof(Flicker));
		this.cardboard = (Cardboard)this.gameObject.GetComponent(typeof(Cardboard));
		this.flickeringLight = (FlickeringLight)this.gameObject.GetComponent(typeof(FlickeringLight));
		this.flickeringLight.enabled = false;
		this.flicker.enabled = false;
		// Starts with the torch and both flicker effects off; Update turns them on as conditions
		// arise.
		this.torch.enabled = false;
	}

	public virtual void Update()
	{
		if (Cardboard.SDK.CardboardTriggered)
		{
			if (!this.gameOver)
			{
				this.torch.enabled = !this.torch.enabled;
			}
			// Once the end sequence sets gameOver, the trigger reloads the first scene instead of
			// toggling the light.
			if (this.gameOver)
			{
				Application.LoadLevel(0);
				UnityEngine.Object.Destroy(this);
				this.gameOver = false;
			}
		}
		if (this.torch.enabled && this.batteryLife > 0)
		{
			// One drain coroutine at a time; it keeps running while the torch stays lit.
			if (!this.draining)
			{
				this.StartCoroutine_Auto(this.DrainBattery());
			}
			// Below 20 battery, Flicker takes over intensity. At 0.025 per second, a full battery
			// reaches 20 after 3200 s of use.
			if (this.batteryLife < 20)
			{
				this.flicker.enabled = true;
			}
			else
			{
				this.torch.color = new Color(1f, 0.91f, 1f, 1f);
				this.flicker.enabled = false;
			}
		}
		if (!this.torch.enabled)
		{
			// Likewise one recharge coroutine, which stops as soon as the torch turns on.
			if (!this.recharging)
			{
				this.StartCoroutine_Auto(this.Recharge());
			}
		}
		if (this.torchDead)
		{
			if (!this.malfunctioning)
			{
				this.StartCoroutine_Auto(this.Malfunction());
			}
		}
		else
		{
			// Holds the normal intensity except while Malfunction controls it.
			this.torch.intensity = 0.9f;
		}
		if (this.torchStrobe)
		{
			this.flickeringLight.enabled = true;
			this.flicker.enabled = false;
		}
		this.playerCollision.torchEnabled = this.torch.enabled;
		// Copied every frame, so the gauge trails the battery by at most one frame.
		Gui.batteryLife = this.batteryLife;
	}

	/// <summary>
	/// Drains at batteryDrain per second. The loop also ends when the torch is switched off. When
	/// the battery empties, the torch is forced off; the last step can leave the value slightly
	/// below 0.
	/// </summary>
	public virtual IEnumerator DrainBattery()
	{
		this.draining = true;
		while (this.torch.enabled && this.batteryLife > 0)
		{
			this.batteryLife -= this.batteryDrain * Time.deltaTime;
			yield return null;
		}
		this.torch.enabled = false;
		this.draining = false;
	}

	/// <summary>
	/// Recharges at 0.15 per second, so about 667 s from empty to full. The loop checks before
	/// adding, so it can end just above 100.
	/// </summary>
	public virtual IEnumerator Recharge()
	{
		this.recharging = true;
		while (!this.torch.enabled && this.batteryLife < 100)
		{
			this.batteryLife += this.batteryCharge * Time.deltaTime;
			yield return null;
		}
		this.recharging = false;
	}

	/// <summary>
	/// Sets intensity once from a cosine with a 0.25 s period of Time.time: at 1.0 s it gives 1,
	/// and at 0.125 s it gives 0. It then turns the torch off after 0.5 s.
	/// </summary>
	public virtual IEnumerator Malfunction()
	{
		this.malfunctioning = true;
		float phi = Time.time / 0.25f * 2 * Mathf.PI;
		float amplitude = Mathf.Cos(phi) * 0.5f + 0.5f;
		this.torch.intensity = amplitude;
		yield return new WaitForSeconds(0.5f);
		this.torch.enabled = false;
		this.torchDead = false;
		this.malfunctioning = false;
	}

	public GameObject guiObject;

	public GameObject player;

	public Gui gui;

	public PlayerCollision playerCollision;

	private Cardboard cardboard;

	public Flicker flicker;

	public FlickeringLight flickeringLight;

	private Light torch;

	private float batteryLife;

	private float batteryDrain;

	private float batteryCharge;

	private bool draining;

	private bool recharging;

	private bool malfunctioning;

	public bool torchDead;

	public bool torchEnabled;

	public bool torchStrobe;

	public bool gameOver;
}
