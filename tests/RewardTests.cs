// The rewards the Android side sends to the "GameR" object as text (GameR.AddCoins, Purchase.PayItemByAds).
using UnityEngine;
using UnityHost;
using Xunit;

public class RewardTests : GameTest
{
	readonly PlayerR player;
	readonly GameObject gameR;

	public RewardTests()
	{
		player = LoadMenuScene();
		// Starting at 1000 makes every change visible.
		player.setCoins(1000);
		gameR = GameObject.FindGameObjectWithTag("Games");
	}

	[Fact]
	public void AddCoinsAddsAndKeepsThemSaysSoAndRefreshesTheStore()
	{
		gameR.SendMessage("AddCoins", "500");

		Assert.Equal(1500, player.coins);
		// A new PlayerR reads the saved coins back.
		Assert.Equal(1500, new PlayerR().coins);
		Assert.Equal("Got 500 Coins.", Message);
		Assert.Equal("1500", Store.storeScript.coins.text);
	}

	[Fact]
	public void PayItemByAdsAddsAndKeepsThem()
	{
		gameR.SendMessage("PayItemByAds", "300");

		Assert.Equal(1300, player.coins);
		Assert.Equal(1300, new PlayerR().coins);
	}

	[Fact]
	public void ABadNumberChangesNothing()
	{
		errorsExpected = true; // AddCoins' int.Parse throws; Unity logs it and goes on. Purchase catches its own.
		gameR.SendMessage("AddCoins", "lots");
		gameR.SendMessage("PayItemByAds", "12x");

		// Neither bad text changes the coins, either in memory or saved.
		Assert.Equal(1000, player.coins);
		Assert.Equal(1000, new PlayerR().coins);
		Assert.Null(Message);
		Assert.Single(World.Errors);
	}
}
