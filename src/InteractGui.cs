/*
 * Shows the contextual prompt texture in the menu scene and fades it through LeanTween on the
 * GameObject named "InteractGui". PlayerMenuControl sets the public flags. actionSprite,
 * comingSoon and guiOff are one-shot requests, and OnGUI clears each one after starting its tween.
 * intro works as a level: while it is false, a fade-out is started on every OnGUI call.
 */
using System;
using UnityEngine;

[Serializable]
public class InteractGui : MonoBehaviour
{
	public InteractGui()
	{
		this.guiEnabled = true;
	}

	public virtual void Start()
	{
		this.guiObject = GameObject.Find("InteractGui");
		// The intro texture is shown until a contextual request swaps it out.
		this.renderer.material.mainTexture = this.introGui;
	}

	public virtual void OnGUI()
	{
		if (!this.intro)
		{
			LeanTween.alpha(this.guiObject, 0f, 0.2f);
		}
		if (this.actionSprite)
		{
			// The flag is cleared right away, so the fade-in is started once for each request.
			this.renderer.material.mainTexture = this.contextualGui;
			LeanTween.alpha(this.guiObject, 1f, 0.3f);
			this.actionSprite = false;
		}
		if (this.comingSoon)
		{
			this.renderer.material.mainTexture = this.comingSoonGui;
			LeanTween.alpha(this.guiObject, 1f, 0.3f);
			this.comingSoon = false;
		}
		// guiOff is handled after the show requests, so if both arrive together, the fade-out
		// tween is started last.
		if (this.guiOff)
		{
			LeanTween.alpha(this.guiObject, 0f, 0.2f);
			this.guiOff = false;
		}
		if (!this.guiEnabled)
		{
			this.renderer.enabled = false;
		}
		else
		{
			this.renderer.enabled = true;
		}
	}

	public Texture2D contextualGui;

	public Texture2D comingSoonGui;

	public Texture2D introGui;

	private GameObject guiObject;

	private bool fade01;

	public bool actionSprite;

	public bool comingSoon;

	public bool intro;

	public bool guiEnabled;

	public bool guiOff;
}
