// The level list (LevelS.LevelBtnResponse), opened from the store's map tab; map 1 is unlocked to level 14.
using UnityEngine;
using UnityHost;
using Xunit;

public class LevelTests : GameTest
{
	readonly LevelS levels;

	/// <summary>
	/// Progress is set before the store opens, and levels is read only after the tap on Map1 has
	/// opened the list, so each test starts on that list with map index 0 unlocked up to 14.
	/// </summary>
	public LevelTests()
	{
		LoadMenuScene();
		GameR.modeManager.setSniperModeLevel(0, 14);
		Store.storeScript.ShowStore(true, GameState.MAP);
		Tap(Store.storeScript.map, "Map1");
		levels = LevelS.levelScript;
	}

	/// <summary>
	/// Finds slot n of the current page by its name, Level1, Level2 and so on, and returns its
	/// Label text, or the slot's sprite name when sprite is set.
	/// </summary>
	string Shown(int n, bool sprite = false)
	{
		GameObject level = Find(levels.level, "Level" + n);
		return sprite ? level.GetComponent<UISprite>().spriteName : Find(level, "Label").GetComponent<UILabel>().text;
	}

	[Fact]
	public void PlayLoadsTheMapSceneAtTheChosenLevel()
	{
		// Registers an empty builder as map1 at scene index 1, so the load that Play starts can
		// finish and be seen in World.LoadedScene.
		World.RegisterScene(1, "map1", () => { });
		Tap(levels.level, "Level5");
		Assert.Equal("box6", Shown(5, true));

		Tap(levels.levelObj, "Play");

		Assert.Equal(5, GangsterManagerS.curSelectLevel);
		Assert.True(World.RunUntil(() => World.LoadedScene == "map1"));
	}

	[Fact]
	public void PagesShowTheirLevelsAndOnlyUnlockedOnesCanBeChosen()
	{
		// The selection starts at the unlocked level, 14, and Pre goes to the page whose first
		// slot shows 1.
		Assert.Equal(14, LevelS.curSelectLevel);
		Tap(levels.levelObj, "Pre");
		Assert.Equal("1", Shown(1));

		// Next lands on the page that starts at 13, so slot 2 holds the selected level 14 with
		// sprite box6, and slot 3 shows 6 as its sprite name.
		Tap(levels.levelObj, "Next");
		Assert.Equal("13", Shown(1));
		Assert.Equal("box6", Shown(2, true));
		Assert.Equal("6", Shown(3, true));

		// Slot 3 lies past the unlocked range, so tapping it keeps 14. Slot 1 moves the selection
		// to 13, and slot 2's sprite then changes to box5.
		Tap(levels.level, "Level3");
		Assert.Equal(14, LevelS.curSelectLevel);
		Tap(levels.level, "Level1");
		Assert.Equal(13, LevelS.curSelectLevel);
		Assert.Equal("box5", Shown(2, true));
		Tap(levels.level, "Level2");
		Assert.Equal(14, LevelS.curSelectLevel);

		Tap(levels.levelObj, "Pre");
		Assert.Equal("1", Shown(1));
	}

	[Fact]
	public void BackReturnsToTheMapTabAndTheTabsOpenTheirPanel()
	{
		// After Back, Map1 reopens the list so that the Defense tab can be reached from it.
		Tap(levels.levelObj, "Back");
		Assert.False(levels.levelObj.activeSelf);
		Assert.True(Store.storeScript.map.activeSelf);
		Assert.Equal(GameState.MAP, GameR.gameState);

		Tap(Store.storeScript.map, "Map1");
		Tap(levels.levelObj, "Defense");

		Assert.False(levels.levelObj.activeSelf);
		Assert.True(Store.storeScript.defense.activeSelf);
		Assert.Equal(GameState.DEFENSE, GameR.gameState);
	}
}
