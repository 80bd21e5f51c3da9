// Job 5: the store's weapon panel (Store.WeaponBtnResponse, ShowWeapon).
using UnityEngine;
using Xunit;

public class WeaponStoreTests : GameTest
{
	readonly PlayerR player;
	readonly Store store;

	public WeaponStoreTests()
	{
		player = LoadMenuScene();
		store = Store.storeScript;
	}

	[Fact]
	public void UnlockButtonBuysTheShownWeaponEquipsItAndTakesItsPrice()
	{
		player.setCoins(50000);
		store.ShowStore(true, GameState.WEAPON);
		Tap(store.weapon, "LW4");
		WeaponR wp = GameR.weaponManager.GetWeapon(3);
		Assert.Equal(wp.name, store.wpName.text);
		Assert.False(wp.active);

		Tap(store.weapon, "PriceBox/UnlockButton");

		Assert.True(wp.active);
		Assert.Equal(50000 - wp.price, player.coins);
		Assert.Equal(3, player.curSelectedMainGun);
		Assert.True(store.equip.activeSelf);
		Assert.Equal(GameStringR.buySuccess.Replace("$", "" + wp.price), Message);
	}

	[Fact]
	public void UnlockButtonWithTooFewCoinsBuysNothingAndSaysSo()
	{
		player.setCoins(100);
		store.ShowStore(true, GameState.WEAPON);
		Tap(store.weapon, "LW4");

		Tap(store.weapon, "PriceBox/UnlockButton");

		Assert.False(GameR.weaponManager.GetWeapon(3).active);
		Assert.Equal(100, player.coins);
		Assert.Equal(GameStringR.noCoins, Message);
	}
}
