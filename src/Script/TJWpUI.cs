/*
 * Drives a recommended-weapon panel. ShowRecommandWp fills in the name, icon and coin price,
 * records the current game state and switches to WPTJ. TJWpBtnResponse then either closes the
 * panel or buys and equips the weapon with coins, and closing hands control to the play screen.
 * Start must run before ShowRecommandWp, since it sets the static instance and the icon scale
 * ratios.
 */
using UnityEngine;

public class TJWpUI : MonoBehaviour {

	public GameObject tJWpUI;
	public UILabel gunName;
	public UISprite gunSprite;
	public UILabel price;
	
	int curTjWeapon;
	public static TJWpUI tJWpUIScript;
	float wpScaleX;
	float wpScaleY;
	GameState preState;
	
	// Use this for initialization
	void Start () {
		tJWpUIScript = this;
		tJWpUI.SetActive(false);
		// These ratios compare the widget's design size with the reference sprite's atlas size.
		// For example, a 200-wide widget over a 100-wide sprite gives 2, so a 120-wide weapon
		// sprite is later drawn 240 wide.
		wpScaleX = gunSprite.localSize.x/gunSprite.atlas.GetSprite("1AK47").width;
		wpScaleY = gunSprite.localSize.y/gunSprite.atlas.GetSprite("1AK47").height;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/* 按钮响应 */
	public void TJWpBtnResponse()
	{
		string btnName = BtnClick.btnname;
		if ("OK".Equals(btnName))
		{
		  //关闭推荐武器界面
		  CloseRecommandUI();
		}
		else if ("Unlock".Equals(btnName)) {
			//以前没有购买过
			string name = GameR.weaponManager.getPayItemName((GUNS)curTjWeapon);
			if (name==null) {
				WeaponR wp = GameR.weaponManager.GetWeapon(curTjWeapon);
				// Only a positive return counts as a purchase. Otherwise the panel stays open and
				// nothing is equipped.
				int retVal = Shop.Buy(1,wp.price);
				if (retVal>0) {
					wp.setActive(true,false);
					GameR.weaponManager.EquipeGun(curTjWeapon);
					CloseRecommandUI();
				}
			}
		}
	}
	
	public void ShowRecommandWp(int twp)
	{		
		tJWpUI.SetActive(true);
		//切换为武器推荐状态 并记录切换之前的状态
		preState = GameR.gameState;
		GameR.SetGameState(GameState.WPTJ);
		//得到武器射击模型
		curTjWeapon = twp;
		WeaponR wp = GameR.weaponManager.GetWeapon(curTjWeapon);
		gunName.text = wp.name;
		gunSprite.spriteName = wp.spriteName;
		gunName.transform.parent.gameObject.SetActive(true);
		gunSprite.width = (int) (wpScaleX * gunSprite.atlas.GetSprite(gunSprite.spriteName).width);
		gunSprite.height = (int) (wpScaleY * gunSprite.atlas.GetSprite(gunSprite.spriteName).height);
		
		
		if (GameR.weaponManager.getPayItemName((GUNS)curTjWeapon)==null) {
		  price.text = wp.price+GameStringR.coins;
		}
	}
	
	public void UnlockWeaponCallback2()
	{
		GameR.weaponManager.EquipeGun(curTjWeapon);
		CloseRecommandUI();
	}
	
	private void CloseRecommandUI(){
		//隐藏界面
		tJWpUI.SetActive(false);
		//跳转到玩游戏界面
		PlayUI.playUIScript.ShowPlay(true);
	}
	
}
