/*
 * Plays the program the way a typed session would, through Program.Command, then checks the
 * scene's objects and the printed lines. The constructor sends console output to a fresh
 * StringWriter, resets Gui's statics and calls Program.Start, whose Load clears the shared scene,
 * so each test begins at the menu on frame 0. Game() reaches the game scene, and the helpers find
 * objects by name, hidden ones included. Engine's state is static and shared, so these tests
 * depend on xUnit running one class's tests one after another.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the program at the menu, as `dotnet run` does, and plays it with the typed
/// commands; what it reads is the scene's state and the printed lines.
/// </summary>
public class GameTests
{
	// Up to the girl's vanishing, the torch then dead (the game scene's seconds count from Game()).
	static readonly string[] Chair = { "wait 140", "look chair", "trigger", "wait 1", "look girlChair", "wait 1.5" };

	// From the chair to the music box winding, the torch then dead.
	static readonly string[] Dolls = { "trigger", "look door", "wait 0.5", "look doll1", "wait 0.5", "look doll2", "wait 1" };

	// From the music box to the woman's appearing, the torch then off.
	static readonly string[] MusicBox = { "look musicBox", "trigger", "wait 1", "trigger", "wait 10" };

	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		// Console.SetOut is process-wide, so Count sees everything printed since this test's
		// constructor.
		Console.SetOut(this.log);
		// Statics start as in a fresh process.
		Gui.guiEnabled = false;
		Gui.batteryLife = 100f;
		Program.Start();
	}

	/// <summary>
	/// Commands run in order, each finishing its frames before the next begins.
	/// </summary>
	static void Play(params string[] commands) => Array.ForEach(commands, Program.Command);

	/// <summary>
	/// The door is gazed at only after 7 s, because the door hint appears only from second seven.
	/// The trigger's LoadLevel builds the game scene at the end of that frame, so the game's own
	/// timeline starts with the next wait.
	/// </summary>
	static void Game() => Play("wait 7", "look door", "trigger");

	/// <summary>
	/// Unlike GameObject.Find, this also returns hidden objects. It returns null for a name that is
	/// not in the scene.
	/// </summary>
	static GameObject Get(string name) => Engine.scene.Find(o => o.name == name);

	static T Script<T>(string name) where T : Component => (T)Get(name).GetComponent(typeof(T));

	static string Texture(string name) => Get(name).renderer.material.mainTexture.name;

	static float Alpha(string name) => Get(name).renderer.material.color.a;

	/// <summary>
	/// Regex.Escape makes the text match literally.
	/// </summary>
	int Count(string text) => Regex.Matches(this.log.ToString(), Regex.Escape(text)).Count;

	[Fact]
	public void IntroHintShowsThenFadesOutAtSecondFive()
	{
		// 4.9 s is 294 frames, just before the fade that begins at second five.
		Play("wait 4.9");
		Assert.Equal(("introGui", 1f), (Texture("InteractGui"), Alpha("InteractGui")));
		Play("wait 0.5");
		Assert.InRange(Alpha("InteractGui"), 0f, 0.1f);
	}

	[Fact]
	public void GazeShowsTheDoorAndComingSoonHintsFromSecondSeven()
	{
		Play("wait 6.5", "look door", "wait 0.4");
		Assert.Equal("introGui", Texture("InteractGui"));
		Play("wait 0.5");
		Assert.Equal(("contextualGui", 1f), (Texture("InteractGui"), Alpha("InteractGui")));
		Play("look InteractGui", "wait 0.5");
		Assert.Equal(0f, Alpha("InteractGui"));
		Play("look comingSoon", "wait 0.5");
		Assert.Equal(("comingSoonGui", 1f), (Texture("InteractGui"), Alpha("InteractGui")));
	}

	[Fact]
	public void TriggerLoadsTheGameOnlyOnTheDoor()
	{
		Play("wait 7", "look comingSoon", "trigger", "wait 0.1");
		// GameObject.Find skips hidden objects, and GameGui exists only in the game scene, so a
		// non-null result means the game has loaded.
		Assert.Null(GameObject.Find("GameGui"));
		Play("look door", "trigger", "wait 0.1");
		Assert.NotNull(GameObject.Find("GameGui"));
	}

	[Fact]
	public void EscapeInTheMenuQuits()
	{
		Play("esc");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TitleCardsFadeInAndOutOnTheirSchedule()
	{
		Game();
		Play("wait 5");
		Assert.Equal(("intro01", 1f), (Texture("GameGui"), Alpha("GameGui")));
		Play("wait 9");
		Assert.Equal(0f, Alpha("GameGui"));
		Play("wait 3");
		Assert.Equal("intro02", Texture("GameGui"));
		Play("wait 15");
		Assert.Equal("intro03", Texture("GameGui"));
		Play("wait 15");
		Assert.Equal("intro04", Texture("GameGui"));
		Play("wait 5");
		Assert.False(Get("GameGui").renderer.enabled);
	}

	[Fact]
	public void RoomLightComesOnAt11AndBatteryMeterShowsAt31()
	{
		Game();
		Play("wait 10.5");
		Assert.False(Get("roomLight").activeSelf);
		Play("wait 1");
		Assert.True(Get("roomLight").activeSelf);
		Play("wait 19");
		Assert.False(Get("torchGui").renderer.enabled);
		Play("wait 1");
		Assert.Equal((true, "t5"), (Get("torchGui").renderer.enabled, Texture("torchGui")));
	}

	[Fact]
	public void TriggerTogglesTheTorchWhichDrainsWhileOnAndRechargesWhileOff()
	{
		Game();
		Play("trigger", "wait 2");
		var drained = Gui.batteryLife;
		Assert.True(Get("torch").light.enabled);
		// 0.025 a second while on, 0.15 while off: one coroutine each, however long the torch stays.
		Assert.InRange(drained, 99.9f, 99.99f);
		Play("trigger", "wait 0.2");
		Assert.False(Get("torch").light.enabled);
		Assert.InRange(Gui.batteryLife - drained, 0.02f, 0.04f);
	}

	[Fact]
	public void LookTurnsTheViewThroughMouseLook()
	{
		Play("look comingSoon");
		var facing = Get("player").transform.TransformDirection(Vector3.forward);
		// comingSoon lies at 45 degrees of yaw from the player, since d = (3, -0.2, 3).
		Assert.Equal(45f, Script<MouseLook>("player").rotationX, 3);
		// At a yaw of 45 degrees, the x and z parts of the facing are equal.
		Assert.Equal(facing.x, facing.z, 3);
	}

	[Fact]
	public void DoorSlamsOnceWhenLookedAtFrom50SecondsAndTheCreakFollows()
	{
		Game();
		Play("wait 48", "look door", "wait 1");
		// Exact equality holds because a finished move tween applies t = 1, which gives 0 · from +
		// 1 · to, the target itself.
		Assert.Equal(new Vector3(3.4f, 0, 3.3f), Get("door").transform.position);
		Play("wait 2.5");
		Assert.Equal(new Vector3(2.9f, 0, 3.8f), Get("door").transform.position);
		Assert.Equal(new Vector3(2.9f, 1.35f, 4.2f), Get("outsideLight").transform.position);
		Assert.True(Get("musicPlayer").audio.isPlaying);
		Assert.True(Get("footSteps").activeSelf);
		Play("look door", "wait 2");
		Assert.Equal(1, Count("doorSlamSfx"));
		Play("wait 30");
		Assert.True(Get("creak").audio.isPlaying);
	}

	[Fact]
	public void AshtrayTipsWithTheTorchOnAndTheEyeRollsOnceFrom130()
	{
		Game();
		Play("wait 50", "look door", "wait 2", "look ashtray", "trigger", "wait 2", "trigger");
		Assert.False(Get("smoke").particleSystem.enableEmission);
		Assert.False(Get("cigLight").activeSelf);
		Assert.Equal(1, Count("cigSfx"));
		Play("wait 76");
		Assert.True(Get("eye").audio.isPlaying);
		Play("wait 8");
		// The eye's end position is compared exactly for the same reason as the door: the final
		// tween step lands on its target.
		Assert.Equal(new Vector3(2f, 0.0386f, 0.45f), Get("eye").transform.position);
		Assert.Equal(1, Count("eye plays"));
	}

	[Fact]
	public void ChairShowsTheGirlWhoKillsTheTorchThenTheTippedChairAndTheLiar()
	{
		Game();
		Play("wait 140", "look chair", "trigger", "wait 0.1");
		Assert.True(Get("girlChair").activeSelf && Get("liar").activeSelf);
		Play("look girlChair", "wait 1");
		Assert.Equal(1, Count("chairMove"));
		Assert.False(Get("torch").light.enabled);
		Assert.False(Get("girlChair").activeSelf || Get("chair").activeSelf);
		Assert.True(Get("chairTip").activeSelf && Get("liar").audio.isPlaying);
		Play("wait 0.5", "look chairTip", "trigger", "wait 0.5");
		Assert.Equal(1, Count("chairFound"));
		Play("look liar", "wait 0.5");
		Assert.False(Get("liar").audio.isPlaying);
	}

	[Fact]
	public void DollsBringTheMusicBoxWhichBringsTheWoman()
	{
		Game();
		Play(Chair);
		Play("trigger", "look door", "wait 0.5");
		Assert.True(Get("hands").activeSelf && Get("doll1").activeSelf);
		Play("look doll1", "wait 0.5");
		Assert.True(Get("doll1").audio.isPlaying && Get("musicPlayer").audio.isPlaying && Get("doll2").activeSelf);
		Play("look doll2", "wait 1");
		Assert.False(Get("doll2").activeSelf || Get("torch").light.enabled);
		Assert.Equal(1, Count("dadaNormalSfx"));
		Assert.Equal(("musicWinding", true), (Get("musicBox").audio.clip.name, Get("musicBox").audio.isPlaying));
		Play("look musicBox", "trigger", "wait 1", "trigger", "wait 8");
		Assert.True(Script<Animator>("musicBox").GetBool("Playing"));
		Assert.False(Get("woman").activeSelf);
		Play("wait 2");
		Assert.True(Get("woman").activeSelf);
	}

	[Fact]
	public void WomanCamEndsTheGameAndOnlyThenDoesTheTriggerReturnToTheMenu()
	{
		Game();
		Play(Chair);
		Play(Dolls);
		Play(MusicBox);
		Play("look woman", "trigger", "wait 1");
		Assert.True(Get("womanCam").activeSelf && Get("woman").transform.position.y > 1);
		Play("look womanCam", "wait 0.5");
		Assert.True(Script<FlickeringLight>("torch").enabled && Script<Animator>("woman").GetBool("Attack"));
		Assert.Equal(1, Count("badSound"));
		Play("wait 1");
		Assert.False(Get("room").activeSelf);
		Assert.Equal((true, "theEnd"), (Get("snow").activeSelf, Texture("GameGui")));
		Play("trigger", "wait 0.1");
		Assert.NotNull(GameObject.Find("GameGui"));
		Play("wait 12");
		Assert.Equal("credits", Texture("GameGui"));
		Play("trigger", "wait 0.1");
		// InteractGui exists only in the menu scene, so finding it proves the trigger went back to
		// the menu.
		Assert.NotNull(GameObject.Find("InteractGui"));
	}

	[Fact]
	public void EscapeInTheGameReturnsToTheMenu()
	{
		Game();
		Play("wait 1", "esc", "wait 0.1");
		Assert.NotNull(GameObject.Find("InteractGui"));
		// Escape in the game returns to the menu, whereas in the menu it sets quit.
		Assert.False(Engine.quit);
	}

	[Theory]
	[InlineData(80f, "t4")]
	[InlineData(80.01f, "t5")]
	[InlineData(0f, "t0")]
	public void BatteryMeterBandsAreExclusiveFromTheTop(float batteryLife, string texture)
	{
		Game();
		// The wait lets the game scene's scripts wake and start before the meter is read.
		Play("wait 0.1");
		Gui.batteryLife = batteryLife;
		// Calling OnGUI directly sets the meter's texture at once, without waiting for a frame.
		// The pairs 80 → t4 and 80.01 → t5 show that each band excludes its top value.
		Script<Gui>("torchGui").OnGUI();
		Assert.Equal(texture, Texture("torchGui"));
	}

	[Fact]
	public void LookingUpStopsAt60Degrees()
	{
		Game();
		Play("look snow");
		// snow sits straight above the player, d = (0, 1.8, 0), so the asked pitch is 90 degrees
		// and the check is that it clamps to 60.
		Assert.Equal(60f, Script<MouseLook>("player").rotationY);
	}

	[Fact]
	public void HintRequestsAreServedOnceAndCleared()
	{
		var gui = Script<InteractGui>("InteractGui");
		Play("wait 1");
		gui.comingSoon = gui.guiOff = true;
		Play("wait 0.1");
		Assert.False(gui.comingSoon || gui.guiOff);
		Assert.Equal("comingSoonGui", Texture("InteractGui"));
	}

	[Fact]
	public void TorchFlickersBelow20AndGoesOffWhenTheBatteryRunsOut()
	{
		Game();
		// The torch stays on through 3250 s of draining before the battery is checked below 20.
		Play("trigger", "wait 3250");
		Assert.True(Gui.batteryLife < 20);
		Assert.InRange(Get("torch").light.intensity, 0.25f, 0.5f);
		Play("wait 800");
		Assert.False(Get("torch").light.enabled);
	}
}
