/*
 * Adds ad-reward coins to the player's balance; amounts that fail to parse change nothing.
 */
using UnityEngine;
using System;
public class Purchase : MonoBehaviour
{	
		public void PayItemByAds(string coins)
		{
				try {
						PlayerRManager.player.setCoins (PlayerRManager.player.coins + int.Parse (coins));
				} catch (Exception) {
				}

		}
	
		public void PayItem (string payitem)
		{
		}
	
	
}
