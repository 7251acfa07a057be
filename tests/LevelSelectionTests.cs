/*
 * Checks the level-selection scene, which is opened with a given UnlockedLevel and a stored Level
 * of 7. Each level button's first child is its lock overlay, so Locked reads whether that child is
 * active. Taps reach buttons through screen coordinates, while GetName and Press drive named
 * buttons directly.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests {
	static bool Locked(int level)
	{
		return Game.Object("Level" + level).transform.GetChild(0).gameObject.activeInHierarchy;
	}

	static void Open(int unlocked)
	{
		Game.Reset();
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		PlayerPrefs.SetInt("Level", 7);
		Game.Load("Level Selection");
	}

	[Fact]
	public void OpeningUnlocksTheFirstLevelAndHidesTheLocksOfUnlockedLevelsOnly()
	{
		// An UnlockedLevel of 0 is raised to 1, and the stored Level of 7 is reset to 1 when the
		// scene opens.
		Open(0);
		Assert.Contains("screen Level Selection", Engine.Lines);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.False(Locked(1));
		Assert.True(Locked(2));

		Open(3);
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(Locked(3));
		Assert.True(Locked(4));
		Assert.True(Locked(10));
	}

	[Fact]
	public void TappingAnUnlockedLevelLoadsItALockedOneNothingAndBackTheMenu()
	{
		Open(2);
		// With two levels unlocked, this point falls on a locked level, so nothing loads and
		// Loading stays hidden; (250, 340) falls on Level2 and loads it.
		Game.Tap(700, 340);
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Assert.False(Game.Object("Loading").activeInHierarchy);

		Game.Tap(250, 340);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Level2", Application.loadedLevelName);

		Open(2);
		Game.Tap(50, 40);
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void NamedButtonsSelectTheirLevelByTheNamesLastDigits()
	{
		Open(10);
		// GetName takes the level from the name's trailing digits, so Level10 gives 10, not 0.
		// Loading shows at once, and the scene loads on the next frame.
		Game.Object("Level10").GetComponent<LevelSelectionButton>().GetName();
		Assert.Equal(10, PlayerPrefs.GetInt("Level"));
		Assert.True(Game.Object("Loading").activeInHierarchy);
		Engine.Frame();
		Assert.Equal("Level10", Application.loadedLevelName);

		Open(10);
		Game.Object("Level3").GetComponent<LevelSelectionButton>().GetName();
		Engine.Frame();
		Assert.Equal("Level3", Application.loadedLevelName);

		Open(10);
		Game.Press("BackButton");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}
}
