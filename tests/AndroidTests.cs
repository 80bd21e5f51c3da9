// The Android calls (U3dCallAndroid) reach the stand-in device with their arguments.
using UnityHost;
using Xunit;

/// <summary>
/// Calls each U3dCallAndroid method once and compares World.Log, in order, with exact entries:
/// activity method names with their arguments inside the parentheses, plus one direct MoreGame
/// entry. Assert.Equal on the arrays fails on any extra, missing or reordered entry. The package
/// check logs only a getPackageName call and returns false.
/// </summary>
public class AndroidTests : GameTest
{
	const string Activity = "Android: com.unity3d.player.UnityPlayer.currentActivity.";

	[Fact]
	public void EachCallReachesTheDeviceWithItsArguments()
	{
		U3dCallAndroid.rateGame();
		U3dCallAndroid.showRateGame();
		U3dCallAndroid.ShareOther();
		U3dCallAndroid.OpenExitDialog();
		U3dCallAndroid.OpenDownload("com.other.game");
		U3dCallAndroid.ShowLeaderboardsRequested(12, 2);
		U3dCallAndroid.ShowAchievementsRequested(7);
		U3dCallAndroid.showQuests("35");
		U3dCallAndroid.ShowMoreGames();

		Assert.Equal(new[] { Activity + "rate()", Activity + "showRate()", Activity + "ShareAPP()", Activity + "openExitDialog()",
			Activity + "openDownload(com.other.game)", Activity + "ShowLeaderboardsRequested(12, 2)", Activity + "ShowAchievementsRequested(7)",
			Activity + "showQuests(35)", "Adunion4Unity.MoreGame()" }, World.Log);
	}

	[Fact]
	public void ThePackageCheckRefusesOnTheStandInDevice()
	{
		Assert.False(U3dCallAndroid.IsOfficialPackage());
		Assert.Equal(new[] { Activity + "getPackageName()" }, World.Log);
	}
}
