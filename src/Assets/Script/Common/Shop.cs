/*
 * Charges count×price coins when affordable and returns count (3 at 500 costs 1500). Otherwise it
 * shows a no-coins message and returns 0.
 */
using UnityEngine;

public class Shop {
	public static int Buy(int count, int price) {
		int sum = count * price;
		if(PlayerRManager.player.coins >= sum) {
			PlayerRManager.player.setCoins(PlayerRManager.player.coins - sum);
			ShowMessage.msg.showMsg(GameStringR.buySuccess.Replace("$", "" + sum));
			return count;
		}
		ShowMessage.msg.showMsg(GameStringR.noCoins);
		return 0;
	}
}
