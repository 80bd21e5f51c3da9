// The dialogs: ExitFps1 and PlayRateFps1 (the Fps1 scene), Exit (the menu scene "UI2").
using UnityHost;
using Xunit;

/// <summary>
/// Drives the exit and rate dialogs through taps and direct button responses, checking
/// GameR.gameState, the rate call in World.Log and World.QuitRequested. Showing a dialog sets EXIT
/// or RATE, and Close restores the state held before it, so each test sets a distinct earlier state
/// first. Fps1DialogTests starts the managers and loads the Fps1 scene in its constructor;
/// ExitDialogTests loads the menu scene itself.
/// </summary>
public class Fps1DialogTests : GameTest
{
	/// <summary>
	/// ExitDialogTests and Fps1Tests build their expected log entries from these prefixes.
	/// </summary>
	internal const string Android = "Android: com.unity3d.player.UnityPlayer.currentActivity.", Rate = Android + "rate()";

	public Fps1DialogTests()
	{
		StartManagers();
		Fps1Scene.Load();
	}

	[Fact]
	public void ExitFps1RatesClosesBackToItsStateAndQuits()
	{
		ExitFps1 exit = ExitFps1.exitScript;
		GameR.SetGameState(GameState.STORE2);
		exit.ShowExit();
		Assert.Equal(GameState.EXIT, GameR.gameState);
		Tap(exit.exitFps1, "Rate");
		Assert.Contains(Rate, World.Log);

		Tap(exit.exitFps1, "Close");
		Assert.False(exit.exitFps1.activeSelf);
		Assert.Equal(GameState.STORE2, GameR.gameState);
		// Close alone must not quit; the Exit tap that follows is what sets QuitRequested.
		Assert.False(World.QuitRequested);

		exit.ShowExit();
		Tap(exit.exitFps1, "Exit");
		Assert.True(World.QuitRequested);
	}

	[Fact]
	public void PlayRateRatesAndClosesBackToItsState()
	{
		PlayRateFps1 rate = PlayRateFps1.playRateScript;
		GameR.SetGameState(GameState.QGAMEOVER);
		rate.ShowPlayRate();
		Assert.Equal(GameState.RATE, GameR.gameState);
		Tap(rate.playRateFps1, "Rate");
		Assert.Contains(Rate, World.Log);

		Tap(rate.playRateFps1, "Close");
		Assert.False(rate.playRateFps1.activeSelf);
		Assert.Equal(GameState.QGAMEOVER, GameR.gameState);
	}
}

public class ExitDialogTests : GameTest
{
	[Fact]
	public void ExitShowsItsButtonsPerCallAndAnswersEach()
	{
		LoadMenuScene();
		Exit exit = Exit.exitScript;
		GameR.SetGameState(GameState.MENU);
		exit.ShowExit(true, false);
		Assert.Equal(GameState.EXIT, GameR.gameState);
		Assert.True(exit.exitObj.activeSelf);
		// With the second argument false, the dialog opens without its rate and exit buttons; with
		// true, both are shown.
		Assert.False(exit.rate.activeSelf || exit.exit.activeSelf);
		exit.ResponseExitBtn("Close");
		Assert.False(exit.exitObj.activeSelf);
		Assert.Equal(GameState.MENU, GameR.gameState);

		exit.ShowExit(true, true);
		Assert.True(exit.rate.activeSelf && exit.exit.activeSelf);
		// Game1 and Game2 each log openDownload with their own package name.
		foreach (string button in new[] { "Rate", "Game1", "Game2", "Exit" }) exit.ResponseExitBtn(button);
		Assert.Contains(Fps1DialogTests.Rate, World.Log);
		Assert.Contains(Fps1DialogTests.Android + "openDownload(com.example.gameone)", World.Log);
		Assert.Contains(Fps1DialogTests.Android + "openDownload(com.example.gametwo)", World.Log);
		Assert.True(World.QuitRequested);
	}
}
