/*
 * Checks the in-level HUD: timer, throttle, handbrake, horn, pause menu, camera presets and sound
 * toggles. Open loads a level through Game.Level and returns its HudCamera. The tests press named
 * buttons, run simulated seconds, and then read Text components, PlayerPrefs such as speed and
 * Time, audio state and Time.timeScale. The speed pref is shared state that both the throttle and
 * the handbrake move.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests {
	static HudCamera Open(int level)
	{
		Game.Level(level);
		return Scenes.Find<HudCamera>();
	}

	static string Text(string name)
	{
		return Game.Object(name).GetComponent<Text>().text;
	}

	[Fact]
	public void TheTimerCountsDownItsLevelsSecondsThenTheTimeIsUp()
	{
		// Level 8 starts at 700 seconds. Level 1 starts at 500, since it shows 490 after 10 s.
		Open(8);
		Assert.Equal("700 sec", Text("Time"));
		Open(1);
		Engine.Run(10);
		Assert.Equal("490 sec", Text("Time"));
		// The Time pref sits one below the displayed seconds: 489 beside "490 sec".
		Assert.Equal(489, PlayerPrefs.GetInt("Time"));
		// After 499 s in total the level is still running; the next second reaches 500 and ends it
		// as TimeUp.
		Engine.Run(489);
		Assert.Equal("Level1", Application.loadedLevelName);
		Engine.Run(1);
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);

		// Loading Level1 directly after a reset, not through Game.Level, also lands on Game Over
		// with TimeUp on its first frame.
		Game.Reset();
		Game.Load("Level1");
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void TheThrottleStepsTheSpeedAndEnginePitchTowardTheSlider()
	{
		HudCamera hud = Open(2);
		hud.throttle.value = 1.5f;
		Game.Press("OnThrottleUp");
		// Together with the frame Press ran, this makes one second. In that second the speed has
		// climbed only to 0.3 toward the slider's 1.5, and the engine pitch is 1.015.
		Engine.Run(1 - 1 / 30f);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("speed"), 3);
		Assert.Equal(1.015f, Game.Object("Truck").GetComponent<AudioSource>().pitch, 4);
		Engine.Run(5);
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("speed"), 1);
		// A speed of 1.5 shows as "1 mph", so the display drops the fraction.
		Assert.Equal("1 mph", Text("Speed"));
		hud.throttle.value = 0;
		Engine.Run(1);
		// With the slider back at 0, the speed falls by 0.3 in one second, from 1.5 to 1.2.
		Assert.Equal(1.2f, PlayerPrefs.GetFloat("speed"), 1);
	}

	[Fact]
	public void TheHandbrakeBringsTheSpeedDownThenLetsGo()
	{
		HudCamera hud = Open(2);
		hud.throttle.value = 3;
		PlayerPrefs.SetFloat("speed", 0.1f);
		// The handbrake zeroes the slider, swaps in the pressed sprite and cuts the speed from 0.1
		// to 0.07 in its frame; within 0.1 s it has pushed the speed below zero.
		Game.Press("HandBreak");
		Assert.Equal(0, hud.throttle.value);
		Assert.Same(hud.pressedBrake, hud.brake.image.overrideSprite);
		Assert.Equal(0.07f, PlayerPrefs.GetFloat("speed"), 4);
		Engine.Run(0.1f);
		Assert.True(PlayerPrefs.GetFloat("speed") < 0);
		Assert.NotNull(hud.brake.image.overrideSprite);
		// The pressed sprite lasts past 0.1 s and is cleared on the following frame.
		Engine.Frame();
		Assert.Null(hud.brake.image.overrideSprite);
	}

	[Fact]
	public void TheHornSoundsAgainOnlyAfterEightSeconds()
	{
		Open(2);
		AudioSource horn = Game.Object("Horn").GetComponent<AudioSource>();
		Game.Press("Horn");
		Game.Press("Horn");
		// A second press straight after the first plays nothing; only after 8 s does the horn play
		// again.
		Assert.Equal("horn", Assert.Single(horn.played).name);
		Engine.Run(8);
		Game.Press("Horn");
		Assert.Equal(2, horn.played.Count);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndRestartReloadsTheLevel()
	{
		Open(2);
		Game.Press("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.Object("Pause Menu").activeInHierarchy);
		Assert.True(Game.Object("Transparent Screen").activeInHierarchy);
		// By the time the pause menu is up, two interstitial loads have been logged.
		Assert.Equal(2, Engine.Lines.FindAll(l => l == "interstitial loaded").Count);
		string paused = Text("Time");
		// With timeScale at 0, three seconds of frames leave the timer text unchanged.
		Engine.Run(3);
		Assert.Equal(paused, Text("Time"));

		Game.Press("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.Object("Pause Menu").activeInHierarchy);
		Assert.False(Game.Object("Transparent Screen").activeInHierarchy);
		Engine.Run(2);
		Assert.NotEqual(paused, Text("Time"));

		Game.Press("Pause");
		Game.Press("Restart");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Game.Object("Loading").activeInHierarchy);
		// Restart restores timeScale, and holds the interstitial and the reload back until the
		// two-second mark.
		Engine.Run(1.9f);
		Assert.DoesNotContain("interstitial shown", Engine.Lines);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "interstitial shown", "ad requested", "load scene Level2" }, Engine.Lines.GetRange(Engine.Lines.IndexOf("interstitial shown"), 3));
	}

	[Fact]
	public void HomeGoesBackToTheMenuAtFullSpeed()
	{
		Open(2);
		Game.Press("Pause");
		Game.Press("Home");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheCameraButtonCyclesThroughFivePresets()
	{
		HudCamera hud = Open(2);
		// Each row holds target yaw, distance and height; the sixth press wraps back to the first
		// preset.
		float[,] presets = { { 0, 20, 5 }, { 20, 15, 1 }, { 330, 20, 2 }, { 30, 6, 0.5f }, { 0, 1, 0 }, { 0, 20, 5 } };
		for (int i = 0; i < 6; i++)
		{
			Game.Press("camera");
			Assert.Equal(presets[i, 0], hud.target.transform.localRotation.eulerAngles.y, 2);
			Assert.Equal(presets[i, 1], hud.cameraScript.distance);
			Assert.Equal(presets[i, 2], hud.cameraScript.height);
		}
	}

	[Fact]
	public void TheSoundButtonsMuteAndUnmuteAndTheIconsFollowTheVolume()
	{
		Game.Reset();
		// The icons follow AudioListener.volume. With volume set to 0 before loading, Volume Off
		// shows. SoundOff then sets the volume to 1, and SoundOn sets it back to 0.
		AudioListener.volume = 0;
		PlayerPrefs.SetInt("Level", 2);
		Game.Load("Level2");
		Assert.False(Game.Object("Volume On").activeInHierarchy);
		Assert.True(Game.Object("Volume Off").activeInHierarchy);
		Game.Press("SoundOff");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Game.Object("Volume On").activeInHierarchy);
		Assert.False(Game.Object("Volume Off").activeInHierarchy);
		Game.Press("SoundOn");
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Game.Object("Volume On").activeInHierarchy);
		Assert.True(Game.Object("Volume Off").activeInHierarchy);
	}
}
