/*
 * Checks the main menu through the ordered Engine.Lines log, which records scene loads, ad calls,
 * screen views, URL opens, Java calls and quitting. Each test opens the menu on a reset engine,
 * then presses named buttons or keys and compares the log or scene state.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void OpeningTheMenuLoadsAnInterstitialLogsTheScreenAndSetsThePrefs()
	{
		Game.Reset();
		PlayerPrefs.SetInt("check", 4);
		Game.Load("Main Menu");
		// Loading the menu logs exactly three lines, in this order: the scene load, the
		// interstitial load, then the screen view.
		Assert.Equal(new[] { "load scene Main Menu", "interstitial loaded", "screen Main Menu" }, Engine.Lines);
		// Opening the menu resets check from 4 to 0 and sets Vehicle and start to 1.
		Assert.Equal(0, PlayerPrefs.GetInt("check"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
		Assert.Equal(1, PlayerPrefs.GetInt("start"));
	}

	[Fact]
	public void PlayShowsLoadingThenTheInterstitialAndTheLevelSelectionTwoSecondsLater()
	{
		Game.Open("Main Menu");
		Game.Press("Play");
		Assert.True(Game.Object("Loading").activeInHierarchy);
		// Loading shows at once, but the move to Level Selection waits until 2 s; only then is the
		// interstitial shown and a new one requested.
		Engine.Run(1.9f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.DoesNotContain("interstitial shown", Engine.Lines);
		Engine.Run(0.1f);
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Assert.Equal("ad requested", Engine.Lines[Engine.Lines.IndexOf("interstitial shown") + 1]);
	}

	[Fact]
	public void EscapeShowsTheExitDialogueWhoseButtonsHideItOrQuit()
	{
		Game.Open("Main Menu");
		// A key press is seen only by the frame that follows, so an explicit frame is run before
		// checking the dialog.
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Game.Object("Exit Dialog").activeInHierarchy);
		Game.Press("exitNoButton");
		Assert.False(Game.Object("Exit Dialog").activeInHierarchy);
		Assert.DoesNotContain("quit", Engine.Lines);
		Game.Press("exitYesButton");
		Assert.Contains("quit", Engine.Lines);
	}

	[Fact]
	public void MoreAppsFaceBookAndFeedbackReachOutsideTheGame()
	{
		Game.Open("Main Menu");
		Game.Press("MoreApps");
		Game.Press("FaceBook");
		Game.Press("SendFeedbackMail");
		// The first three log entries come from loading the menu, so the button output starts at
		// entry 3. Feedback produces two Java lines: an instance lookup, then the send call with
		// the game's details.
		Assert.Equal(new[] {
			"open URL https://play.google.com/store/apps/developer?id=Sample+Studio",
			"open URL https://www.facebook.com/samplestudio",
			"java com.oas.emailcompose.EmailActivity.instance()",
			"java com.oas.emailcompose.EmailActivity.sendEmail(Garbage Truck Simulator, com.samplestudio.garbagetrucksimulator,  1, 1.0 , admin@studio.example)" },
			Engine.Lines.GetRange(3, 4));
	}
}
