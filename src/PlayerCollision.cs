/*
 * Runs the main scene's scripted scare sequence from the player's view. Update works out the whole
 * seconds since Start and casts forward rays to find tagged objects the player is looking at. Each
 * step fires when its tag, the time, the torch state (written by TorchControl) and earlier
 * done-flags line up. Done-flags are set before a coroutine's first yield, so each step starts
 * once. Those flags are also what enforce the order. The script drives GameGui's title flags,
 * MusicBox's playing flag, and TorchControl's torchDead, torchStrobe and gameOver flags.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class PlayerCollision : MonoBehaviour
{
	public PlayerCollision()
	{
		this.rayDistance = 30f;
		this.doorOpen = true;
	}

	public virtual void Awake()
	{
		// Sets LeanTween's tween capacity before any Start code creates tweens.
		LeanTween.init(800);
	}

	public virtual void Start()
	{
		this.musicBox = (MusicBox)this.musicBoxObject.GetComponent(typeof(MusicBox));
		this.torchControl = (TorchControl)this.torchObject.GetComponent(typeof(TorchControl));
		this.gameGui = (GameGui)this.guiObject.GetComponent(typeof(GameGui));
		this.torchGui = (Gui)this.torchGuiObject.GetComponent(typeof(Gui));
		this.startTime = (int)Time.time;
		// The scene starts dark; the timeline turns the room light on after 10 s.
		this.lightOff.SetActive(true);
		this.roomLight.SetActive(false);
		this.lightOn.SetActive(false);
		// Clears any game-over left in TorchControl, so the trigger toggles the torch again.
		this.torchControl.gameOver = false;
	}

	public virtual void Update()
	{
		// Cast to int, so it counts whole seconds: it is 10 from 10.0 s to just under 11 s.
		this.timeCount = (int)Time.time - this.startTime;
		this.pos = this.transform.position;
		// Raycast takes this only as a direction; reach comes from rayDistance, which is 30.
		Vector3 direction = this.transform.TransformDirection(Vector3.forward) * 10;
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
		// The checks all run in one frame and later ones override earlier ones. At 20 s, title01
		// is set and then cleared by the >15 block, so only title02 stays set.
		if (this.timeCount < 50)
		{
			if (this.timeCount > 0)
			{
				this.gameGui.title01 = true;
			}
			if (this.timeCount > 10)
			{
				this.lightOff.SetActive(false);
				this.roomLight.SetActive(true);
				this.lightOn.SetActive(true);
			}
			if (this.timeCount > 15)
			{
				this.gameGui.title01 = false;
				this.gameGui.title02 = true;
			}
			if (this.timeCount > 30)
			{
				this.gameGui.title02 = false;
				this.gameGui.title03 = true;
				// Turns on the battery gauge, which is hidden until this point.
				Gui.guiEnabled = true;
			}
			if (this.timeCount > 45)
			{
				this.gameGui.title03 = false;
				this.gameGui.title04 = true;
			}
		}
		if (this.timeCount > 50 && !this.theEnd)
		{
			this.gameGui.guiEnabled = false;
		}
		// Each tag check relies on && short-circuiting, so hit is read only after a successful
		// cast. Every cast in this method overwrites the same hit field.
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "door" && this.doorOpen && this.timeCount >= 50)
		{
			// DoorSlam sets doorOpen false before its first yield, so later frames can't start a
			// second copy.
			this.StartCoroutine_Auto(this.DoorSlam());
		}
		// Between 81 and 109 s, the creak is audible only with the door shut and the torch off.
		// Turning the torch on mutes the creak but doesn't stop it.
		if (this.timeCount > 80 && this.timeCount < 110)
		{
			if (!this.doorOpen && !this.torchEnabled)
			{
				if (!this.creak.audio.isPlaying)
				{
					this.creak.audio.Play();
				}
				this.creak.audio.volume = 0.4f;
			}
			else
			{
				this.creak.audio.volume = 0f;
			}
		}
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "ashtray" && !this.doorOpen && !this.ashtrayDone && this.torchEnabled)
		{
			this.StartCoroutine_Auto(this.Ashtray());
		}
		// The eye roll needs the ashtray step to be done and at least 130 s to have passed.
		if (this.ashtrayDone && !this.eyeRollDone && this.timeCount >= 130)
		{
			this.creak.audio.Stop();
			this.StartCoroutine_Auto(this.EyeRoll());
		}
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "chair" && !this.chairDone && this.torchEnabled && this.timeCount >= 140)
		{
			this.musicPlayer.audio.Stop();
			this.girlChair.SetActive(true);
			this.liar.SetActive(true);
			this.chairDone = true;
		}
		// Looking at girlChair sets torchDead again on every frame, so TorchControl keeps cutting
		// the torch while the gaze stays there.
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "girlChair")
		{
			this.torchControl.torchDead = true;
			if (!this.chairFoundAudio)
			{
				AudioSource.PlayClipAtPoint(this.chairMove, new Vector3(0f, 1.25f, 1.88f), 1f);
				this.chairFoundAudio = true;
			}
			// The chair swap happens only after the chair step and while the torch is off. It arms
			// chairNotFound for the next check.
			if (this.chairDone && !this.torchEnabled)
			{
				this.girlChair.SetActive(false);
				this.chair.SetActive(false);
				this.chairTip.SetActive(true);
				this.chairNotFound = true;
				if (!this.liar.audio.isPlaying)
				{
					this.liar.audio.Play();
				}
			}
		}
		// Clearing chairNotFound makes this clip play once per swap.
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "chairFound" && this.torchEnabled && this.chairNotFound)
		{
			AudioSource.PlayClipAtPoint(this.chairFound, new Vector3(0f, 1.25f, 1.88f), 1f);
			this.chairNotFound = false;
		}
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "liar" && this.torchEnabled && !this.liarDone)
		{
			this.liar.audio.Stop();
			this.liarDone = true;
		}
		// Needs the chair step; handsDone limits this reveal to one time.
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "door" && this.chairDone && !this.handsDone)
		{
			this.hands.SetActive(true);
			this.handsDone = true;
			this.doll1.SetActive(true);
		}
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "doll" && this.torchEnabled && !this.doll1Done)
		{
			this.doll1.audio.Play();
			this.musicPlayer.audio.Play();
			this.doll2.SetActive(true);
			this.doll1Done = true;
		}
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "doll2" && this.torchEnabled && !this.doll2Done)
		{
			this.Doll();
		}
		// This runs every frame until the end, so the music box object stays active and its Start
		// runs the first time it appears.
		if (this.doll2Done && !this.theEnd)
		{
			this.musicBoxObject.SetActive(true);
		}
		// musicBoxActive is set by MusicBox.Start. The coroutine is gated by musicBoxDone, which
		// it sets before its first yield.
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "musicBox" && !this.musicBoxDone && this.torchEnabled)
		{
			if (this.musicBoxActive && !this.musicBoxPlaying)
			{
				this.musicBox.musicBoxPlaying = true;
				this.musicBoxPlaying = true;
			}
			this.StartCoroutine_Auto(this.GhostInPlace());
		}
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "woman" && this.torchEnabled && !this.hitWoman)
		{
			this.GhostMad();
			this.hitWoman = true;
		}
		// GhostEnd sets theEnd before it yields, so it starts once. theEnd also stops the >50 s
		// GUI hide, so the end titles can show.
		if (Physics.Raycast(this.transform.position, direction, out this.hit, this.rayDistance) && this.hit.transform.tag == "womanCam" && !this.theEnd && this.torchEnabled)
		{
			this.StartCoroutine_Auto(this.GhostEnd());
		}
	}

	/// <summary>
	/// The outside light moves first, and after 1.25 s the door swings shut with its sound while
	/// the room goes dark.
	/// </summary>
	public virtual IEnumerator DoorSlam()
	{
		this.doorOpen = false;
		LeanTween.move(this.outsideLight, new Vector3(2.9f, 1.35f, 4.2f), 0.75f).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(1.25f);
		this.lightOn.SetActive(false);
		this.lightOff.SetActive(true);
		LeanTween.move(this.door, new Vector3(2.9f, 0f, 3.8f), 0.25f).setEase(LeanTweenType.easeInSine);
		LeanTween.rotate(this.door, new Vector3(0f, 90f, 0f), 0.25f).setEase(LeanTweenType.easeInSine);
		AudioSource.PlayClipAtPoint(this.doorSlamSfx, new Vector3(3.16f, 0.8f, 4f), 0.9f);
		this.musicPlayer.audio.Play();
		this.outsideLight.light.enabled = false;
		this.roomLight.SetActive(false);
		this.footSteps.SetActive(true);
	}

	/// <summary>
	/// Tips the cigarette, then after 1.5 s plays its sound and puts out the smoke and the cig
	/// light.
	/// </summary>
	public virtual IEnumerator Ashtray()
	{
		this.ashtrayDone = true;
		LeanTween.rotate(this.cig, new Vector3(61.6f, 336.5f, 44.8f), 2f);
		yield return new WaitForSeconds(1.5f);
		AudioSource.PlayClipAtPoint(this.cigSfx, new Vector3(-5.1f, 0.855f, 1.5f), 0.7f);
		this.smoke.particleSystem.enableEmission = false;
		this.cigLight.SetActive(false);
	}

	public virtual IEnumerator EyeRoll()
	{
		this.eye.audio.Play();
		LeanTween.move(this.eye, new Vector3(2f, 0.0386f, 0.45f), 8f).setEase(LeanTweenType.easeOutSine);
		LeanTween.rotateAround(this.eye, new Vector3(0f, -0.2f, -1f), 2160f, 8f).setEase(LeanTweenType.easeOutSine);
		this.eyeRollDone = true;
		yield return new WaitForSeconds(5);
		this.eye.audio.Stop();
	}

	/// <summary>
	/// Called directly, not as a coroutine. doll2Done both ends this step and keeps musicBoxObject
	/// switched on in Update.
	/// </summary>
	public virtual void Doll()
	{
		this.doll2Done = true;
		this.doll1.audio.Stop();
		this.musicPlayer.audio.Stop();
		AudioSource.PlayClipAtPoint(this.dadaNormalSfx, new Vector3(-0.12f, 1.4f, 2.38f), 0.8f);
		this.torchControl.torchDead = true;
		this.doll2.SetActive(false);
	}

	/// <summary>
	/// The woman appears 10 s after the music box starts.
	/// </summary>
	public virtual IEnumerator GhostInPlace()
	{
		this.musicBoxDone = true;
		this.musicPlayer.audio.Play();
		yield return new WaitForSeconds(10);
		this.woman.SetActive(true);
	}

	public virtual void GhostMad()
	{
		LeanTween.move(this.woman, new Vector3(1.97f, 3.4f, 0.002f), 3f);
		this.womanCam.SetActive(true);
		this.hitWoman = true;
	}

	/// <summary>
	/// After the strobe and the attack animation, it waits 1 s, then hides the room and props,
	/// shows snow and the end titles. After 5 s more it sets gameOver, so TorchControl's next
	/// trigger reloads level 0.
	/// </summary>
	public virtual IEnumerator GhostEnd()
	{
		this.theEnd = true;
		this.torchControl.torchStrobe = true;
		AudioSource.PlayClipAtPoint(this.badSound, new Vector3(0.23f, 1.14f, 1.65f), 1f);
		this.womanAnimator.SetBool("Attack", true);
		yield return new WaitForSeconds(1f);
		this.womanCam.SetActive(false);
		this.musicPlayer.audio.Stop();
		this.torchControl.torchDead = true;
		this.doll1.SetActive(false);
		this.eye.SetActive(false);
		this.woman.SetActive(false);
		this.lightOff.SetActive(false);
		this.outsideLight.SetActive(false);
		this.footSteps.SetActive(false);
		this.liar.SetActive(false);
		this.hands.SetActive(false);
		this.cig.SetActive(false);
		this.musicBoxObject.SetActive(false);
		this.room.SetActive(false);
		this.doorCover.SetActive(false);
		this.ashtray.SetActive(false);
		this.snow.SetActive(true);
		this.gameGui.guiEnabled = true;
		this.gameGui.title05 = true;
		yield return new WaitForSeconds(5);
		this.torchControl.gameOver = true;
	}

	public MusicBox musicBox;

	public TorchControl torchControl;

	public GameGui gameGui;

	public Gui torchGui;

	private Vector3 pos;

	private RaycastHit hit;

	private float rayDistance;

	private bool doorOpen;

	private bool ashtrayDone;

	private bool eyeRollDone;

	private bool chairDone;

	private bool chairFoundAudio;

	private bool chairNotFound;

	private bool liarDone;

	private bool handsDone;

	private int timeCount;

	private int startTime;

	private bool doll1Done;

	private bool doll2Done;

	private bool musicBoxDone;

	private bool hitWoman;

	private bool theEnd;

	public bool musicBoxActive;

	public bool musicBoxPlaying;

	public bool torchEnabled;

	public AudioClip doorSlamSfx;

	public AudioClip breathSfx;

	public AudioClip cigSfx;

	public AudioClip dadaNormalSfx;

	public AudioClip badSound;

	public AudioClip chairMove;

	public AudioClip chairFound;

	public Animator womanAnimator;

	public GameObject torchObject;

	public GameObject guiObject;

	public GameObject torchGuiObject;

	public GameObject musicPlayer;

	public GameObject lightOff;

	public GameObject lightOn;

	public GameObject door;

	public GameObject doorCover;

	public GameObject roomLight;

	public GameObject outsideLight;

	public GameObject footSteps;

	public GameObject cig;

	public GameObject smoke;

	public GameObject ashtray;

	public GameObject eye;

	public GameObject musicBoxObject;

	public GameObject cigLight;

	public GameObject chair;

	public GameObject chairTip;

	public GameObject girlChair;

	public GameObject liar;

	public GameObject hands;

	public GameObject doll1;

	public GameObject doll2;

	public GameObject woman;

	public GameObject room;

	public GameObject snow;

	public GameObject creak;

	public GameObject womanCam;
}
