/*
 * Runs the standalone defence-upgrade panel, using the same coin-step rule as UpgradeTjUI but
 * under the state UPGRADEDEFENSE and with no weapon section. ShowUpgrade saves the current state
 * and switches. While the button is held in that state, Update runs UpgradeBtnOnPress. The OK
 * response restores the saved state, keeps the slider progress and calls
 * AESWComm.aeswComm.ShowCommBtn with "3Nature".
 */
using UnityEngine;

public class UpgradeUI : MonoBehaviour {
	public GameObject upgradeUI;
	public UILabel leftDefenseV;
	public UILabel rightDefenseV;
	public UISlider defenseSlider;
	public UILabel needCoins;
	public UILabel nd;
	public UILabel tjUpgradeTo;
	
	private float preTime;
	private GameState preState;
	
	public ParticleSystem [] upgradePS;


	public TweenScale ts;
	public static UpgradeUI upgradeUIScript;

	private float intervalTime = 0.01f;

	public static string codePart = "Jk";

	// Use this for initialization
	void Start () {
		upgradeUIScript = this;
		upgradeUI.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (UpgradeBtnClick.bUpgradeBtnPressed && GameR.gameState==GameState.UPGRADEDEFENSE) {
			UpgradeBtnOnPress();
		}
	}
	
	/// <summary>
	/// Any button name other than OK does nothing.
	/// </summary>
	public void QUpgradeDefenseBtnResponse(){
		string bname = BtnClick.btnname;
		if("OK".Equals(bname)){
			GameR.SetGameState(preState);
			PlayerRManager.player.setLevelUpgrade(defenseSlider.value);

			AESWComm.aeswComm.ShowCommBtn("3Nature");

			upgradeUI.SetActive(false);
		}
	}

	public void UpgradeBtnOnPress(){
		if(Time.time-preTime>intervalTime){
			int defenseCoin=NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.level+1);

			Debug.Log("Upgrade Need Total Coins:"+defenseCoin);
			
			// The charge is the drop in remaining cost from one 0.06 step, with the target capped
			// at 1 by Clamp01. For example, at slider 0.98 it charges only what is left, not a
			// full 6%.
			int curUpgradeCoin=(int)(defenseCoin*(1f-defenseSlider.value))-(int)(defenseCoin*(1f-Mathf.Clamp01(defenseSlider.value+0.06f)));
			int coinsLeft = PlayerRManager.player.coins-curUpgradeCoin;

			if(coinsLeft<0){
				ShowMessage.msg.showMsg(GameStringR.noCoins);
				return;
			}

			PlayerRManager.player.setCoins(coinsLeft);
			
			defenseSlider.value+=0.06f;
			// A full slider raises the level, clears partial progress and reloads the labels for
			// the next level's cost.
			if(defenseSlider.value>=1f){
				ShowMessage.msg.showMsg(GameStringR.upgradeSuccess.Replace("$",""+(PlayerRManager.player.level+1)));
				PlayerRManager.player.setLevel(PlayerRManager.player.level+1);
				defenseCoin=NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.level+1);
				PlayerRManager.player.setLevelUpgrade(0);
				ShowUpgradeInfo();

				GameR.gameSoundRes.PlayUpgrade();

				defenseSlider.value=0;
			}
			
			nd.text=(GameStringR.upgradeLevelNeedCoins.Replace("$",
				(PlayerRManager.player.level+1)+"").Replace("c",
				(int)(defenseCoin*(1f-defenseSlider.value))+""));
			
			needCoins.text=(int)(defenseCoin*(1f-defenseSlider.value))+"";
			
			Debug.Log("ncs:"+defenseCoin);
			Debug.Log("defenseSlider:"+(1f-defenseSlider.value));
			
			preTime=Time.time;
			
			CommonUI.commonUIScript.UpdateCommon();

			GameR.gameSoundRes.PlayUpgrading();

		}
	}

	/// <summary>
	/// Hiding through ShowUpgrade(false) leaves GameR.gameState as UPGRADEDEFENSE; only the OK
	/// response restores the saved state.
	/// </summary>
	public void ShowUpgrade(bool bShow){
		if(bShow){
			ts.ResetToBeginning();
			ts.Play();

			preState = GameR.gameState;
			
			upgradeUI.SetActive(true);
			GameR.SetGameState(GameState.UPGRADEDEFENSE);
			
			ShowUpgradeInfo();
		}else{
			upgradeUI.SetActive(false);
		}
	}
	
	private void ShowUpgradeInfo(){
		leftDefenseV.text = ""+PlayerRManager.player.level;
		rightDefenseV.text = ""+(PlayerRManager.player.level+1);
		
		int defenseCoin=NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.level+1);
		
		// The slider starts from the player's stored levelUpgrade, so partial progress carries
		// over between openings.
		defenseSlider.value=PlayerRManager.player.levelUpgrade;
		
		needCoins.text=(int)(defenseCoin*(1f-defenseSlider.value))+"";
		
		nd.text=(GameStringR.upgradeLevelNeedCoins.Replace("$",
			(PlayerRManager.player.level+1)+"").Replace("c",
				(int)(defenseCoin*(1f-defenseSlider.value))+""));

		tjUpgradeTo.text=GameStringR.tjUpgradeTo+GameR.modeManager.zombieModeLevel;
	}

	/// <summary>
	/// Only logs the call.
	/// </summary>
	public void ClickOut(){
		Debug.Log("ClickOut");
	}

}
