/*
 * Checks the end-of-run screen, which reads the outcome, level, unlocked level and elapsed time
 * from PlayerPrefs. Open writes those prefs on a reset engine, with Time fixed at 123, then loads
 * Game Over and returns its GameOver component. The tests compare the panels shown, the texts, the
 * single clip played and the prefs the screen rewrites. Engine.Lines keeps screen views, ad calls
 * and scene loads in order, so each sequence is checked by slicing it from the first "interstitial
 * shown".
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests {
	/// <summary>
	/// The prefs are written before Game.Load because the screen reads them when the scene loads
	/// and runs its first frame.
	/// </summary>
	static GameOver Open(string result, int level, int unlocked)
	{
		Game.Reset();
		PlayerPrefs.SetString("GameOver", result);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		PlayerPrefs.SetInt("Time", 123);
		Game.Load("Game Over");
		return Scenes.Find<GameOver>();
	}

	static bool Shown(string name)
	{
		return Game.Object(name).activeInHierarchy;
	}

	static AudioClip Played()
	{
		// Assert.Single fails unless exactly one clip was played, and returns that clip.
		return Assert.Single(Game.Object("Game Over").GetComponent<AudioSource>().played);
	}

	[Fact]
	public void TimeUpAndCrashShowTheirPanelWithNoEarnings()
	{
		foreach (string result in new[] { "TimeUp", "Crash" })
		{
			GameOver screen = Open(result, 3, 3);
			Assert.Contains("screen " + result + "3", Engine.Lines);
			Assert.Same(screen.gameoverclip, Played());
			// Time Up and Crash show zero earnings and "0sec", although the stored Time is 123.
			Assert.Equal("0", screen.earningTxt.text);
			Assert.Equal("0sec", screen.timeTxt.text);
			Assert.Equal(result == "TimeUp", Shown("Time Up"));
			Assert.Equal(result == "Crash", Shown("Crash"));
			Assert.False(Shown("Level Complete"));
			Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
		}
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevelOnlyFromTheHighestAndHasNoNextAfterTen()
	{
		GameOver screen = Open("LevelComplete", 3, 3);
		Assert.Contains("screen LevelComplete3", Engine.Lines);
		Assert.Same(screen.levelCompleteClip, Played());
		Assert.True(Shown("Level Complete"));
		Assert.True(Shown("Next"));
		// When the level equals UnlockedLevel (3 and 3), the screen shows "123sec" and earnings of
		// 100, and raises UnlockedLevel to 4.
		Assert.Equal("123sec", screen.timeTxt.text);
		Assert.Equal("100", screen.earningTxt.text);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));

		// Replaying an older level (3 with 6 unlocked) leaves UnlockedLevel at 6 and leaves the
		// time text empty.
		screen = Open("LevelComplete", 3, 6);
		Assert.True(Shown("Next"));
		Assert.Equal("", screen.timeTxt.text);
		Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));

		// At level 10 the complete panel still shows, but the Next button does not.
		Open("LevelComplete", 10, 10);
		Assert.True(Shown("Level Complete"));
		Assert.False(Shown("Next"));
	}

	[Fact]
	public void MenuNextAndRestartShowLoadingAndLoadTheirScene()
	{
		Open("Crash", 3, 3);
		Game.Press("Menu");
		Assert.Equal("Main Menu", Application.loadedLevelName);

		Open("LevelComplete", 3, 3);
		Game.Press("Next");
		Assert.True(Shown("Loading"));
		// Loading appears at once, but the level advances only at the two-second mark: it is still
		// 3 at 1.9 s and becomes 4 by 2.0 s.
		Engine.Run(1.9f);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Engine.Run(0.1f);
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		// The shown ad, the request for the next ad and the scene load come in this order.
		Assert.Equal(new[] { "interstitial shown", "ad requested", "load scene Level4" }, Engine.Lines.GetRange(Engine.Lines.IndexOf("interstitial shown"), 3));

		Open("Crash", 3, 3);
		Game.Press("Restart");
		Assert.True(Shown("Loading"));
		Engine.Run(2);
		Assert.Equal(new[] { "interstitial shown", "ad requested", "load scene Level3" }, Engine.Lines.GetRange(Engine.Lines.IndexOf("interstitial shown"), 3));
	}

	[Fact]
	public void RateUsShowsOnLevelCompleteUntilYesIsPressed()
	{
		Open("LevelComplete", 3, 3);
		Assert.True(Shown("Rate Us"));
		// No only hides the dialog and leaves RateUs at 0, so the dialog returns on the next load;
		// Yes stores 1, which keeps it hidden from then on.
		Game.Press("rateUsRateUsDialogueueNoBtn");
		Assert.False(Shown("Rate Us"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));

		Game.Load("Game Over");
		Assert.True(Shown("Rate Us"));
		Game.Press("rateUsRateUsDialogueueYesBtn");
		Assert.False(Shown("Rate Us"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));

		Game.Load("Game Over");
		Assert.False(Shown("Rate Us"));
	}

	[Fact]
	public void UtilsScaleTheLayoutToTheScreenAndSeeTheBackKeyOnItsFrame()
	{
		Game.Reset();
		// At the default resolution getX and getY return their input. At 1280x720 they scale 400
		// to 640 and 240 to 360, which makes the reference layout 800 by 480.
		Assert.Equal(400, Utils.getX(400));
		Assert.Equal(240, Utils.getY(240));
		Screen.SetResolution(1280, 720, true);
		Assert.Equal(640, Utils.getX(400), 3);
		Assert.Equal(360, Utils.getY(240), 3);

		// The back key reads as pressed only during the frame it went down, and reads false once
		// Engine.Frame has advanced.
		Engine.Press(KeyCode.Escape);
		Assert.True(new Utils().isBackKeyPressed());
		Engine.Frame();
		Assert.False(new Utils().isBackKeyPressed());
	}
}
