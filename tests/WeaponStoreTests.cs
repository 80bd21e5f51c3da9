// The store's weapon panel (Store.WeaponBtnResponse, ShowWeapon).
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
		// Button LWn shows weapon n − 1, so LW4 is GetWeapon(3).
		Tap(store.weapon, "LW4");
		WeaponR wp = GameR.weaponManager.GetWeapon(3);
		Assert.Equal(wp.name, store.wpName.text);
		Assert.False(wp.active);

		Tap(store.weapon, "PriceBox/UnlockButton");

		Assert.True(wp.active);
		Assert.Equal(50000 - wp.price, player.coins);
		Assert.Equal(3, player.curSelectedMainGun);
		Assert.True(store.equip.activeSelf);
		// The price replaces the "$" placeholder in buySuccess.
		Assert.Equal(GameStringR.buySuccess.Replace("$", "" + wp.price), Message);
	}

	[Fact]
	public void UnlockButtonWithTooFewCoinsBuysNothingAndSaysSo()
	{
		// 100 coins is below this weapon's price, so nothing is bought and the coins stay at 100.
		player.setCoins(100);
		store.ShowStore(true, GameState.WEAPON);
		Tap(store.weapon, "LW4");

		Tap(store.weapon, "PriceBox/UnlockButton");

		Assert.False(GameR.weaponManager.GetWeapon(3).active);
		Assert.Equal(100, player.coins);
		Assert.Equal(GameStringR.noCoins, Message);
	}

	[Fact]
	public void EquipButtonEquipsTheShownWeaponAndBuyClipsAddsFiveForTheirPrice()
	{
		player.setCoins(50000);
		store.ShowStore(true, GameState.WEAPON);
		Tap(store.weapon, "LW3");
		WeaponR wp = GameR.weaponManager.GetWeapon(2);
		int clips = wp.clips;
		Assert.Equal(wp.name, store.wpName.text);

		Tap(store.weapon, "EquipButton");
		// This sets the sub gun and the current gun, not the main gun as unlocking LW4 does.
		Assert.Equal(2, player.curSelectedSubGun);
		Assert.Equal(2, player.curSelectedGun);
		Assert.True(store.equip.activeSelf);
		Assert.False(store.equipBtn.activeSelf);

		Tap(store.weapon, "BuyClipsButton");
		Assert.Equal(clips + 5, wp.clips);
		Assert.Equal("" + (clips + 5), store.clips.text);
		// Five clips cost 5 × clipPrice: with a clipPrice of 100, 50000 becomes 49500.
		Assert.Equal(50000 - 5 * wp.clipPrice, player.coins);
	}

	[Fact]
	public void ClipsForALockedWeaponAreRefused()
	{
		store.ShowStore(true, GameState.WEAPON);
		Tap(store.weapon, "LW4");
		WeaponR wp = GameR.weaponManager.GetWeapon(3);
		int clips = wp.clips;
		Assert.False(store.buyClips.activeSelf);

		// The button is hidden for a locked weapon: its handler as a click would reach it.
		BtnClick.btnname = "BuyClipsButton";
		store.WeaponBtnResponse();

		Assert.Equal(clips, wp.clips);
		// This test never sets coins, so the player keeps the 15000 a fresh one starts with here.
		Assert.Equal(15000, player.coins);
		Assert.Equal(GameStringR.cantBuyBullet, Message);
	}
}
