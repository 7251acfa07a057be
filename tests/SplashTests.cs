/*
 * Checks that the splash screen logs its view, turns a sleep timeout of 0 into -1, and loads the
 * main menu at three seconds but not at 2.9.
 */
using UnityEngine;
using Xunit;

public class SplashTests {
	[Fact]
	public void SplashKeepsTheScreenOnAndHandsOverToTheMainMenuAfterThreeSeconds()
	{
		Screen.sleepTimeout = 0;
		Game.Open("Splash");
		Assert.Contains("screen Splash", Engine.Lines);
		Assert.Equal(-1, Screen.sleepTimeout);
		Engine.Run(2.9f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}
}
