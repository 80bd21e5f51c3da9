/*
 * Runs a panel that offers a defence-level upgrade and a recommended weapon. ShowUpgradeTj saves
 * the current GameState, switches to UPGRADETJ and fills both sections, closing at once when
 * neither has anything to show. While the state is UPGRADETJ and
 * UpgradeBtnClick.bUpgradeBtnPressed is set, Update calls UpgradeBtnOnPress, which spends coins in
 * slider steps of 0.06 and raises the level when the slider fills. CloseUT either starts loading
 * the map scene or restores the saved state and hides the panel.
 */
using UnityEngine;
using System.Collections;

public class UpgradeTjUI : MonoBehaviour {
	public GameObject upgradeTjUI;
	public GameObject tjObj;
	public GameObject upgradeObj;
	public TweenScale ts;
	public UILabel tjUpgradeTo;
	public UILabel leftDefenseV;
	public UILabel rightDefenseV;
	public UISlider defenseSlider;
	public UILabel needCoins;
	public UILabel nd;

	public static string LScene = "map";

	private float preTime;
	private GameState preState;

	public ParticleSystem [] upgradePS;

	public static UpgradeTjUI upgradeTjUIScript;

	/// <summary>
	/// Minimum seconds between upgrade steps. At usual frame rates a frame is longer than 0.01 s,
	/// so this allows about one step per frame.
	/// </summary>
	private float intervalTime = 0.01f;

	public UILabel gunName;
	public UISprite gunSprite;
	public UILabel price;

	private int curTjWeapon;

	private float wpScaleX;
	private float wpScaleY;

	// Use this for initialization
	void Start () {
		upgradeTjUIScript = this;
		upgradeTjUI.SetActive (false);

		// Ratio of the sprite widget's size to the ak47_gold atlas sprite, taken once.
		// ShowRecommandWp uses it to draw every weapon at the same scale.
		wpScaleX = gunSprite.localSize.x/gunSprite.atlas.GetSprite("ak47_gold").width;
		wpScaleY = gunSprite.localSize.y/gunSprite.atlas.GetSprite("ak47_gold").height;


	}
	
	// Update is called once per frame
	void Update () {
		if (UpgradeBtnClick.bUpgradeBtnPressed && GameR.gameState==GameState.UPGRADETJ) {
			UpgradeBtnOnPress();
		}
	}
	
	public void UpgradeDefenseTjBtnResponse(){
		string bname = BtnClick.btnname;
		if("OK".Equals(bname)){
			// Keeps the slider fraction as partial progress so reopening the panel resumes from
			// it.
			PlayerRManager.player.setLevelUpgrade(defenseSlider.value);

			CloseUT();
		}else if("Unlock".Equals(bname)){

    	}
	}

	public void UpgradeBtnOnPress(){
		if(Time.time-preTime>intervalTime){
			int defenseCoin=NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.level+1);
			
			Debug.Log("Upgrade Need Total Coins:"+defenseCoin);
			
			// The cost of one step is the remaining cost before it minus the remaining cost after
			// adding 0.06, capped at 1. For example, 1000 coins at slider 0.5 leaves about 500 to
			// pay and about 440 after the step, so about 60 is charged. Truncating to int can
			// shift this by a coin, and the last step charges only what remains.
			int curUpgradeCoin=(int)(defenseCoin*(1f-defenseSlider.value))-(int)(defenseCoin*(1f-Mathf.Clamp01(defenseSlider.value+0.06f)));
			int coinsLeft = PlayerRManager.player.coins-curUpgradeCoin;
			
			// When coins fall short, nothing is charged and the slider does not move.
			if(coinsLeft<0){
				ShowMessage.msg.showMsg(GameStringR.noCoins);
				return;
			}
			
			PlayerRManager.player.setCoins(coinsLeft);
			
			defenseSlider.value+=0.06f;
			// When the slider reaches 1, the level rises, partial progress resets to 0 and the
			// next level's cost is fetched, so the labels below show the new level.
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
			
			// Stamping preTime here throttles the next step against intervalTime.
			preTime=Time.time;
			
			CommonUI.commonUIScript.UpdateCommon();
			
			GameR.gameSoundRes.PlayUpgrading();

		}
	}

	public void ShowUpgradeTj(bool bShow){
		if(bShow){
			ts.ResetToBeginning();
			ts.Play();

			preState = GameR.gameState;
			
			upgradeTjUI.SetActive(true);
			GameR.SetGameState(GameState.UPGRADETJ);
			
			bool bUpgrade = ShowUpgradeInfo();
			bool bRecommend = ShowRecommandWp();
			
			// Outside ZombieMode the upgrade section is always hidden and only a recommended
			// weapon keeps the panel open. In ZombieMode either section is enough.
			if(GameR.modeManager.curMode!=GameMode.ZombieMode){
				if(!bRecommend){
					CloseUT();
				}

				upgradeObj.SetActive(false);
			}else{
				if(!bUpgrade && !bRecommend){
					CloseUT();
				}

				if(!bUpgrade){
					upgradeObj.SetActive(false);
				}

			}

		}else{
			upgradeTjUI.SetActive(false);
		}
	}

	private bool ShowUpgradeInfo(){
		bool rst = true;
		
		// Returns false once the level reaches zombieModeLevel, but the labels are still filled.
		if(PlayerRManager.player.level>=GameR.modeManager.zombieModeLevel){
			rst = false;
		}
		
		leftDefenseV.text = ""+PlayerRManager.player.level;
		rightDefenseV.text = ""+(PlayerRManager.player.level+1);
		
		int defenseCoin=NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.level+1);
		
		defenseSlider.value=PlayerRManager.player.levelUpgrade;
		
		needCoins.text=(int)(defenseCoin*(1f-defenseSlider.value))+"";
		
		nd.text=(GameStringR.upgradeLevelNeedCoins.Replace("$",
			(PlayerRManager.player.level+1)+"").Replace("c",
				(int)(defenseCoin*(1f-defenseSlider.value))+""));

		tjUpgradeTo.text=GameStringR.tjUpgradeTo+GameR.modeManager.zombieModeLevel;

		return rst;
	}
	

	private bool ShowRecommandWp(){
		bool rst = true;

		curTjWeapon = WeaponRecommend.getRecommendWeaponIndex();
		// -1 from getRecommendWeaponIndex means there is nothing to recommend, so the weapon
		// section is hidden.
		if(curTjWeapon==-1){
			tjObj.SetActive(false);
			rst = false;
		}else{
			WeaponR wr = GameR.weaponManager.GetWeapon(curTjWeapon);

			gunName.text = wr.name;

			gunSprite.spriteName = wr.spriteName;

			gunName.transform.parent.gameObject.SetActive(true);
			
			gunSprite.width = (int)(wpScaleX*gunSprite.atlas.GetSprite(gunSprite.spriteName).width);
			gunSprite.height = (int)(wpScaleY*gunSprite.atlas.GetSprite(gunSprite.spriteName).height);
			

			// The coin price is written only when getPayItemName returns null; otherwise the label
			// keeps its previous text.
			if(GameR.weaponManager.getPayItemName((GUNS)curTjWeapon)==null){
				price.text = wr.price+GameStringR.coins;
			}
		}

		return rst;
	}

	public void CloseUT(){
		// Loads the map scene when the panel was opened from LEVELSELECT in ZombieMode or from
		// MAP. Any other saved state is simply restored.
		if(GameR.modeManager.getCurMode()==GameMode.ZombieMode && preState==GameState.LEVELSELECT){
			StartCoroutine(loadScene());

			ProgressUI.progressUIScript.ShowProgressUI();
		}else if(preState==GameState.MAP){
			StartCoroutine(loadScene());

			ProgressUI.progressUIScript.ShowProgressUI();
		}else{
			GameR.SetGameState(preState);
			upgradeTjUI.SetActive(false);
		}
	}

	/// <summary>
	/// Loads "map" plus curMapIndex asynchronously with allowSceneActivation false, so the scene
	/// does not switch here. The operation stays pending in GameR.async until other code allows
	/// activation.
	/// </summary>
	private IEnumerator loadScene(){
		LScene = "map"+GameR.mapManager.curMapIndex;
		Debug.Log(LScene);
		GameR.async = Application.LoadLevelAsync(LScene);
		GameR.async.allowSceneActivation = false;

		yield return GameR.async;
    }

	/// <summary>
	/// Equips the weapon that was just unlocked, then asks for a new recommendation and closes the
	/// panel if none is left.
	/// </summary>
	public void UnlockWeaponCallback(){
		GameR.weaponManager.EquipeGun(curTjWeapon);
		WeaponR wr = GameR.weaponManager.GetWeapon(curTjWeapon);
		ShowMessage.msg.showMsg(GameStringR.unlockSuccessGunAndEquiped.Replace("$",wr.name));

		if(!ShowRecommandWp()){
			CloseUT();
		}
	}
}
