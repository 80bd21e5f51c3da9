/*
 * Holds the game's display text. Some templates contain "$" placeholders that callers fill with
 * string.Replace, and upgradeLevelNeedCoins also contains a "c" placeholder. Most entries are
 * static fields rather than consts, so they can be reassigned at runtime.
 */
using UnityEngine;

public class GameStringR {
	public const string unlock="Unlock";
	
	public static string gCooling="Grenade Is Cooling...";
	public static string eCooling="Decoy Is Cooling...";

	/// <summary>
	/// GameManagerR.StartGame replaces "$" with the zombie kill count.
	/// </summary>
	public static string needKill="Protect SJ,Need Kill $ Zombie.";

	public static string buySuccess="Buy Success, Spend $ Coins.";
	public static string noCoins="Not Enough Coins.";

	/// <summary>
	/// Starts with CR LF, so "Buy" appears on a new line after any text placed before it.
	/// </summary>
	public const string buy="\r\nBuy";
	
	public const string LCoins="Coins";
	public const string LDecoy="Decoy";
	public const string LBlood="Blood";
	public const string LGrenade="Grenade";
	public const string LGloves="Gloves";
	public const string LArmor="Armor";
	public const string LAKGold="Glod AK";
	public const string LHK23Gold="Glod HK23";
	public const string equip="Equip";
	public const string equiped="Equiped";
	public static string upgradeLv="Upgrade To LV$";
	public static string upgradeSuccess="Successfully Upgraded To $ Level.";
	/// <summary>
	/// The upgrade panels replace "$" with the next level, then every lowercase "c" with the coin
	/// count. This works only because the rest of the template has no lowercase c; a replacement
	/// text containing one would have it overwritten too.
	/// </summary>
	public static string upgradeLevelNeedCoins="Upgrade To $ Level Need c Coins";

	public static string LvMax="LV Maxed";
	public static string QTY="QTY:";
	public static string TJResult="1";
	public static string TJBestResult="1:";

	public static string unlockMapSuccess="Successfully Unlock $ Map";

	public static string unlockAllMaps="Unlock All Maps";

	public const string getGift1Success="getGift1Success";

	public static string getCoins="Got $ Coins";

	public static string unlockGunSuccess="Successfully Unlock $ Weapon";

	public static string invalidCode="Invalid Exchange Code";
	
	public static string curDefense="Defense Level:$";
	public static string upgradeToDefense="Please Upgrade Defense To $ Level.";
	
	/// <summary>
	/// UpgradeTjUI.UnlockWeaponCallback fills "$" with the weapon name.
	/// </summary>
	public static string unlockSuccessGunAndEquiped="Successfully Unlock $,,And Equiped";
	
	public static string fCoins="Coins";
	public static string fLevel="Level";
	public static string fWin="Win";
	public static string maxKills="Kills Max:";
	
	public static string fPass="Level";
	
	public static string getGift2Success="Successfully Got Super Gift";
	public static string getGift3Success="Successfully Got Luxury Gift";

	/// <summary>
	/// "$" is meant for a coin amount.
	/// </summary>
	public static string receiveCoins="Successfully Got $ Coins";

	public static string noBullets="No Bullets, Click Red Icon To Buy";
	public static string noBombs="No Grenades, Click Red Icon To Buy";

	public static string cantBuyBullet="Weapons Not Yet Unlocked Can't Buy Bullets";

	public static string maxedLevel="LV Maxed, Can't Upgrade";

	public static string coins="Coins";

	/// <summary>
	/// The task templates each take one count in "$".
	/// </summary>
	public static string task1="Kill Zombies:$";
	public static string task2="Kill Medium Bosses:$";
	public static string task3="Kill Ultimate Bosses:$";

	/// <summary>
	/// Has no placeholder; the upgrade panels append zombieModeLevel directly after it.
	/// </summary>
	public static string tjUpgradeTo="Please:Upgrade Defense To LV";
}
