// The start: does the engine's part. It registers the two scene builders, loads the menu (level 0)
// and plays the commands typed on standard input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		// The quit flag is checked before each read, so once a command quits the game, no further
		// line is read.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start()
	{
		Engine.levels = new Action[] { Menu, Game };
		Engine.frame = 0;
		Engine.quit = false;
		Engine.Load(0);
	}

	public static void Command(string line)
	{
		// Splitting into at most two parts keeps any spaces inside the argument. An empty or blank
		// line gives words[0] == "", which matches no command and prints nothing.
		var words = line.Trim().Split(' ', 2);
		var argument = words.Length > 1 ? words[1].Trim() : "";
		if (words[0] == "wait" && double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
		{
			// Time runs at 60 frames a second, rounded to the nearest frame: "wait 0.5" runs 30
			// frames, "wait 0.01" runs 1, and "wait 0.005" runs 0, because Math.Round takes 0.5 to
			// the even 0. A frame that quits ends the wait early. A non-numeric argument fails
			// TryParse and falls through to the help line.
			for (var frames = Math.Round(seconds * 60); frames > 0 && !Engine.quit; frames--)
			{
				Engine.Frame();
			}
		}
		else if (words[0] == "look")
		{
			Look(argument);
		}
		else if (words[0] == "trigger")
		{
			// The trigger is held for exactly one frame, so a script that polls CardboardTriggered
			// sees one press per command.
			Cardboard.pulled = true;
			Engine.Frame();
			Cardboard.pulled = false;
		}
		else if (words[0] == "esc")
		{
			// As with the trigger, Escape counts as held for this one frame only.
			Input.held = KeyCode.Escape;
			Engine.Frame();
			Input.held = null;
		}
		else if (words[0] == "show")
		{
			Show(argument);
		}
		else if (words[0] != "")
		{
			Console.WriteLine("commands: wait SECONDS, look NAME, trigger, esc, show NAME");
		}
	}

	/// <summary>Turns the player's head to the object through MouseLook, in one frame.</summary>
	static void Look(string name)
	{
		var target = Find(name);
		if (target == null)
		{
			return;
		}
		// First throws if the loaded scene has no MouseLook, so look works only in scenes that add
		// one to the player.
		var look = (MouseLook)Engine.scene.Select(o => o.GetComponent(typeof(MouseLook))).First(c => c != null);
		var d = target.transform.position - look.transform.position;
		// Yaw is measured in degrees from +z toward +x. For comingSoon at (3, 1, 3) seen from (0,
		// 1.2, 0), d = (3, -0.2, 3) and yaw = 45.
		var yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
		// Pitch is positive upward. It comes from the height against the horizontal distance: in
		// the same example, atan2(-0.2, 4.24) is about -2.7 degrees.
		var pitch = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
		// The yaw difference is wrapped into -180..180 so the head turns the short way. For a yaw
		// of 170 and a rotationX of -170, the difference is 340, (340 % 360 + 540) % 360 - 180 =
		// -20. Dividing by the sensitivity makes the whole angle land in this single frame.
		Input.mouseX = (float)(((yaw - look.rotationX) % 360 + 540) % 360 - 180) / look.sensitivityX;
		Input.mouseY = (float)(pitch - look.rotationY) / look.sensitivityY;
		Engine.Frame();
		// The axes are reset so that later frames do not keep turning.
		Input.mouseX = Input.mouseY = 0;
	}

	static void Show(string name)
	{
		var o = Find(name);
		if (o == null)
		{
			return;
		}
		// The facing is the local rotation applied to +z.
		var text = $"{name}: {(o.activeSelf ? "shown" : "hidden")} at {o.transform.position}, facing {o.transform.TransformDirection(Vector3.forward)}";
		// The implicit bool conversion is false for a missing or destroyed component, so only
		// present parts are reported.
		if (o.light)
		{
			text += $", light {(o.light.enabled ? "on" : "off")} at {o.light.intensity:0.00}";
		}
		if (o.renderer)
		{
			// A renderer with no texture prints an empty name here, because of the ?. operator.
			text += $", renderer {(o.renderer.enabled ? "on" : "off")} with {o.renderer.material.mainTexture?.name} at alpha {o.renderer.material.color.a:0.00}";
		}
		if (o.audio)
		{
			text += $", sound {o.audio.clip?.name} {(o.audio.isPlaying ? "playing" : "silent")}";
		}
		Console.WriteLine(text);
	}

	static GameObject Find(string name)
	{
		// Unlike GameObject.Find, this searches hidden objects too, so look and show work on
		// objects that are not yet shown.
		var o = Engine.scene.FirstOrDefault(g => g.name == name);
		if (o == null)
		{
			Console.WriteLine("nothing here is called " + name);
		}
		return o;
	}

	/// <summary>
	/// Menu builds the menu scene. Only the door and comingSoon carry tags, and the gaze raycast
	/// ignores "Untagged" objects, so these two are the only things it can hit here.
	/// </summary>
	static void Menu()
	{
		var player = Thing("player", 0, 1.2f, 0);
		player.AddComponent<MouseLook>();
		var control = player.AddComponent<PlayerMenuControl>();
		player.AddComponent<Cardboard>();
		player.AddComponent<VrOn>();
		// The hint object sits 0.6 m in front of the player at eye height.
		control.interactGuiObject = Thing("InteractGui", 0, 1.2f, 0.6f);
		control.interactGuiObject.AddComponent<Renderer>();
		Add<InteractGui>(control.interactGuiObject);
		Thing("door", -1.5f, 1, 4, "door01");
		Thing("comingSoon", 3, 1, 3, "comingSoon");
	}

	/// <summary>
	/// Game builds the game scene and wires every PlayerCollision field to a named object. Objects
	/// passed shown = false start hidden and are shown later by the game's scripts.
	/// </summary>
	static void Game()
	{
		var player = Thing("player", 0, 1.2f, 0);
		var p = Add<PlayerCollision>(player);
		player.AddComponent<MouseLook>();
		player.AddComponent<VrOn>();
		p.torchObject = Thing("torch", 0.2f, 1.1f, 0.2f);
		p.torchObject.AddComponent<Light>();
		p.torchObject.AddComponent<Cardboard>();
		var torch = p.torchObject.AddComponent<TorchControl>();
		p.torchObject.AddComponent<Flicker>();
		p.torchObject.AddComponent<FlickeringLight>();
		torch.player = player;
		p.guiObject = Thing("GameGui", 0, 1.2f, 0.6f);
		p.guiObject.AddComponent<Renderer>();
		Add<GameGui>(p.guiObject);
		// One object fills both fields, so the player script and the torch script drive the same
		// meter.
		p.torchGuiObject = torch.guiObject = Thing("torchGui", 0.3f, 1f, 0.6f);
		p.torchGuiObject.AddComponent<Renderer>();
		Add<Gui>(p.torchGuiObject);
		p.musicPlayer = Sounding("musicPlayer", -1, 1, -1);
		p.creak = Sounding("creak", 2.9f, 1, 3.8f);
		p.lightOff = Thing("lightOff", 0, 2.5f, 0);
		p.lightOn = Thing("lightOn", 0, 2.5f, 0.1f);
		p.roomLight = Thing("roomLight", 0, 2.6f, 0);
		p.outsideLight = Thing("outsideLight", 4, 1.35f, 5);
		p.outsideLight.AddComponent<Light>();
		p.door = Thing("door", 3.4f, 0, 3.3f, "door");
		p.doorCover = Thing("doorCover", 2.9f, 1, 3.9f);
		// Footsteps stay untagged, so the gaze raycast passes through them.
		p.footSteps = Thing("footSteps", 3.5f, 0, 4.5f, "Untagged", false);
		p.ashtray = Thing("ashtray", -5.1f, 0.8f, 1.5f, "ashtray");
		p.cig = Thing("cig", -5.1f, 0.855f, 1.5f);
		p.smoke = Thing("smoke", -5.1f, 0.95f, 1.5f);
		p.smoke.AddComponent<ParticleSystem>();
		p.cigLight = Thing("cigLight", -5.1f, 0.9f, 1.5f);
		p.eye = Sounding("eye", 1.2f, 0.8f, 1f);
		p.chair = Thing("chair", 0, 0.5f, 1.88f, "chair");
		p.girlChair = Thing("girlChair", 0, 0.65f, 1.5f, "girlChair", false);
		p.chairTip = Thing("chairTip", 0, 0.3f, 1.88f, "chairFound", false);
		p.liar = Sounding("liar", -2, 1.2f, 2.5f, "liar", false);
		p.hands = Thing("hands", 2.7f, 1.2f, 3.7f, "Untagged", false);
		p.doll1 = Sounding("doll1", -1, 1, 3, "doll", false);
		p.doll2 = Thing("doll2", -0.12f, 1.4f, 2.38f, "doll2", false);
		p.musicBoxObject = Sounding("musicBox", -1, 0.9f, 1.8f, "musicBox", false);
		var musicBox = Add<MusicBox>(p.musicBoxObject);
		musicBox.player = player;
		musicBox.animator = p.musicBoxObject.AddComponent<Animator>();
		p.woman = Thing("woman", 1.97f, 1, 0.002f, "woman", false);
		// The chained assignment gives the one Animator to both Woman.animator and
		// p.womanAnimator.
		p.womanAnimator = Add<Woman>(p.woman).animator = p.woman.AddComponent<Animator>();
		p.womanCam = Thing("womanCam", 0.23f, 1.14f, 1.65f, "womanCam", false);
		p.room = Thing("room", 0, 0, 0);
		p.snow = Thing("snow", 0, 3, 0, "Untagged", false);
	}

	/// <summary>
	/// No "shown" or "hidden" line is printed during a build, because Engine.Log is muted while
	/// Load runs the builder.
	/// </summary>
	static GameObject Thing(string name, float x, float y, float z, string tag = "Untagged", bool shown = true)
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		o.SetActive(shown);
		return o;
	}

	static GameObject Sounding(string name, float x, float y, float z, string tag = "Untagged", bool shown = true)
	{
		var o = Thing(name, x, y, z, tag, shown);
		// Each sounding object's clip is named after the object, so its log lines read, for
		// example, "eye plays eye".
		o.AddComponent<AudioSource>().clip = Clip(name);
		return o;
	}

	/// <summary>Adds the script with a placeholder for each texture and clip that its fields hold.</summary>
	static T Add<T>(GameObject o) where T : Component
	{
		var script = o.AddComponent<T>();
		// GetFields lists the public fields. A Texture2D field receives a texture named after the
		// field, which is how names such as "introGui" appear in output and in tests.
		foreach (var field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(Texture2D))
			{
				field.SetValue(script, new Texture2D { name = field.Name });
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(script, Clip(field.Name));
			}
		}
		return script;
	}

	/// <summary>
	/// Every clip lasts 6 s, so isPlaying stays true for 6 s after Play unless Stop is called.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name, length = 6 };
}
