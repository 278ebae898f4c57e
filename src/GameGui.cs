/*
 * Shows a sequence of full-screen title textures on this object's renderer and fades them with
 * LeanTween alpha tweens on the GameObject named "GameGui". PlayerCollision raises the titleNN
 * flags on a timeline. Each titleNN has a matching fadeNN latch, so a title's texture swap and
 * tween pair are started once even though OnGUI runs several times per frame. The final title also
 * starts a coroutine that later swaps in the credits texture.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameGui : MonoBehaviour
{
	public GameGui()
	{
		this.guiEnabled = true;
	}

	public virtual void Start()
	{
		this.guiObject = GameObject.Find("GameGui");
		// Hides the GUI almost at once, so nothing shows before the first title fades in.
		LeanTween.alpha(this.guiObject, 0f, 0.01f);
	}

	public virtual void OnGUI()
	{
		// For title01: alpha goes 0 to 1 over 0–3 s, and the delayed tween takes it back to 0 over
		// 9–12 s.
		if (this.title01 && !this.fade01)
		{
			this.renderer.material.mainTexture = this.intro01;
			LeanTween.alpha(this.guiObject, 1f, 3f);
			LeanTween.alpha(this.guiObject, 0f, 3f).setDelay(9);
			this.fade01 = true;
		}
		if (this.title02 && !this.fade02)
		{
			this.renderer.material.mainTexture = this.intro02;
			LeanTween.alpha(this.guiObject, 1f, 3f);
			LeanTween.alpha(this.guiObject, 0f, 3f).setDelay(9);
			this.fade02 = true;
		}
		if (this.title03 && !this.fade03)
		{
			this.renderer.material.mainTexture = this.intro03;
			LeanTween.alpha(this.guiObject, 1f, 3f);
			LeanTween.alpha(this.guiObject, 0f, 3f).setDelay(9);
			this.fade03 = true;
		}
		if (this.title04 && !this.fade04)
		{
			this.renderer.material.mainTexture = this.intro04;
			LeanTween.alpha(this.guiObject, 1f, 1f);
			// title04 is shorter: it fades in over 1 s and fades out over 3.5–4 s.
			LeanTween.alpha(this.guiObject, 0f, 0.5f).setDelay(3.5f);
			this.fade04 = true;
		}
		if (this.title05 && !this.fade05)
		{
			this.renderer.material.mainTexture = this.theEnd;
			LeanTween.alpha(this.guiObject, 1f, 3f);
			LeanTween.alpha(this.guiObject, 0f, 3f).setDelay(6);
			// EndTitles waits 12 s, and by then this title's fade-out, which runs from 6 to 9 s,
			// is over.
			this.StartCoroutine_Auto(this.EndTitles());
			this.fade05 = true;
		}
		// guiEnabled is checked on every OnGUI call, so PlayerCollision can hide or show the
		// renderer at any time without touching the tweens.
		if (!this.guiEnabled)
		{
			this.renderer.enabled = false;
		}
		else
		{
			this.renderer.enabled = true;
		}
	}

	public virtual IEnumerator EndTitles()
	{
		// Starts the credits 12 s after title05 began, once the end title has faded out.
		yield return new WaitForSeconds(12);
		this.renderer.material.mainTexture = this.credits;
		LeanTween.alpha(this.guiObject, 1f, 3f);
		LeanTween.alpha(this.guiObject, 0f, 3f).setDelay(6);
	}

	public Texture2D intro01;

	public Texture2D intro02;

	public Texture2D intro03;

	public Texture2D intro04;

	public Texture2D theEnd;

	public Texture2D credits;

	private GameObject guiObject;

	private bool fade01;

	private bool fade02;

	private bool fade03;

	private bool fade04;

	private bool fade05;

	private bool fade06;

	public bool title01;

	public bool title02;

	public bool title03;

	public bool title04;

	public bool title05;

	public bool title06;

	public bool guiEnabled;
}
