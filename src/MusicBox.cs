/*
 * Plays a music box in two stages. When the object first becomes active, it plays the winding clip
 * and tells the player's PlayerCollision that the box is active. Once PlayerCollision sets
 * musicBoxPlaying, Update keeps asking for the playing clip and keeps setting the animator's
 * Playing flag.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicBox : MonoBehaviour
{
	public virtual void Start()
	{
		this.playerCollision = (PlayerCollision)this.player.GetComponent(typeof(PlayerCollision));
		this.musicBoxActive = true;
		this.playerCollision.musicBoxActive = true;
		this.audio.clip = this.musicWinding;
		this.AudioPlay();
	}

	public virtual void Update()
	{
		if (this.musicBoxActive && this.musicBoxPlaying)
		{
			Debug.Log("Active");
			this.audio.clip = this.musicPlaying;
			this.AudioPlay();
			this.animator.SetBool("Playing", true);
		}
	}

	/// <summary>
	/// Starts playback only when the source is idle, so calling it every frame does not restart the
	/// clip.
	/// </summary>
	public virtual void AudioPlay()
	{
		if (!this.audio.isPlaying)
		{
			this.audio.Play();
		}
	}

	public bool musicBoxActive;

	public bool musicBoxPlaying;

	public PlayerCollision playerCollision;

	public GameObject player;

	public AudioClip musicPlaying;

	public AudioClip musicWinding;

	public Animator animator;
}
