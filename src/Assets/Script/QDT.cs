/*
 * Drives in-game HUD feedback: enemy health bars, a flashing message, headshot, round and warning
 * banners, a rising coin or HP label, and fill sliders for bomb defusing and hostage rescue. Awake
 * publishes the instance through the static qdt and scales distances from a 480-pixel-high screen
 * to the real one. Banners hide themselves through Invoke timers. Update hides the health bars two
 * seconds after the last showEnemyBlood call, and clears the bars and the message whenever the
 * game is outside GAMEPLAY.
 */
using UnityEngine;
using System.Collections;
public class QDT:MonoBehaviour{
	public UISlider enemyBlood;
	public UISlider enemyBloodS;
	//显示对方血量
	float showBloodSTime;
	bool bShowBlood;
	//显示划过信息
	float showMsgSTime;
	bool bShowMsg;
	//显示通话信息
	public UILabel wave;
	//通话信息
	bool bShowWave;
	float showWaveSTime;
	Vector3 moveVec3;
	Vector3 moveWave;
	
	Vector3 preMsgPos;
	Vector3 preMsgSPos;
	Vector3 preWavePos;
	
	public TweenAlpha headShot;//爆头
	public TweenPosition rounds;
	public UILabel roundCount;
	/// <summary>
	/// Set in Awake, so it refers to the most recently woken QDT.
	/// </summary>
	public static QDT qdt=null;
	
	public UISlider breakBombSlider; //拆炸弹
	public UISlider rescueHostageSlider; //救人质
	
	public TweenAlpha warning; //警告
	
	public GameObject win;
	public GameObject lost;
	
	public TweenScale resultTSWin;
	public TweenScale resultTSLost;
	
	public void ShowResult(bool bShow,bool bWin){
	}
	
	public void ShowRounds(string str){
		rounds.gameObject.SetActive(true);
		rounds.ResetToBeginning();
		rounds.Play();
		roundCount.text = str;
		Invoke("HideRounds",5);
	}
	
	void HideRounds(){
		rounds.gameObject.SetActive(false);
	}

	void Awake(){
		qdt = this;
		
		moveVec3.x = moveVec3.z=0f;
		moveVec3.y = 100*Screen.height/480f;
		
		moveWave.y = moveWave.z=0f;
		moveWave.x = 480*Screen.width/800f;
		// On a 720-pixel-high screen maxY is 720/480*300 = 450 and moveSpeed is 150 per second, so
		// the label's rise lasts about 3 seconds at any resolution.
		maxY = Screen.height/480f*300;
		moveSpeed = 100*Screen.height/480f;
	}
	
	public void ShowWarning() {
		warning.gameObject.SetActive(true);
		warning.ResetToBeginning();
		warning.Play();
		GameSoundResPlayR.gameSoundResPlayR.PlayWarning();
		Invoke("HideWarning",4f);
	}
	
	public void HideWarning() {
		warning.gameObject.SetActive(false);
	}
	
	public void ShowHeadShot() {
		headShot.gameObject.SetActive(true);
		headShot.Play(true);
		Invoke("HideHeadShot",3f);
	}
	
	void HideHeadShot() {
		headShot.gameObject.SetActive(false);
	}
		
	void Update () {
		//底层显示状态
		if(GameR.gameState!=GameState.GAMEPLAY){
			if(bShowBlood){
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood = false;
			}
			if(bShowWave){
				wave.gameObject.SetActiveRecursively(false);
				bShowWave = false;
			}
			return ;
		}
		//显示对方血量
		if(bShowBlood){
			// Each showEnemyBlood call refreshes showBloodSTime, so the bars stay up for 2 seconds
			// after the latest call.
			if(Time.time-showBloodSTime>2){
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood = false;
			}
		}	
	}
	
	//得到金币进行显示
	public UILabel coinsLabel;
	float maxY;
	float moveSpeed;

	public void ShowAddBlood() {
		coinsLabel.gameObject.SetActive(true);
		coinsLabel.text = "+HP";
		coinsLabel.transform.localPosition = Vector3.zero;
		// Stopping the named coroutine first makes a new popup restart the rise from zero, instead
		// of two loops moving the label at double speed.
		StopCoroutine("ShowCoinsMove");
		StartCoroutine("ShowCoinsMove");
	}
	
	public void ShowCoins(int coins){
		coinsLabel.gameObject.SetActive(true);
		coinsLabel.text = "+"+coins+" Coins";
		coinsLabel.transform.localPosition = Vector3.zero;
		StopCoroutine("ShowCoinsMove");
		StartCoroutine("ShowCoinsMove");
	}
	
	public IEnumerator ShowCoinsMove(){
		// Moves the label up by moveSpeed per second and hides it once it reaches maxY; the loop
		// then ends at the next check.
		while(coinsLabel.transform.localPosition.y<=maxY){
			Vector3 vec = Vector3.zero;
			vec.y = moveSpeed*Time.deltaTime;
			coinsLabel.transform.localPosition+= vec;
			if(coinsLabel.transform.localPosition.y>=maxY){
			  coinsLabel.gameObject.SetActive(false);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void showEnemyBlood(float val){
		// Exactly zero hides both bars and leaves the 2-second timer and its flag untouched.
		if(val == 0){
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			return ;
		}
		// Only one bar is shown: enemyBloodS while the player's bSight is set, enemyBlood
		// otherwise.
		if(PlayerRManager.player.playerManager.bSight ){
			enemyBloodS.gameObject.SetActiveRecursively(true);
			enemyBloodS.sliderValue = val;
			enemyBlood.gameObject.SetActiveRecursively(false);
		}else{
			enemyBloodS.gameObject.SetActiveRecursively(false);
			enemyBlood.gameObject.SetActiveRecursively(true);
			enemyBlood.sliderValue = val;
		}
		showBloodSTime = Time.time;
		bShowBlood = true;
	}
	public void changeColor(){
		// Any colour other than green becomes green, so the label alternates green and red every
		// 0.3 seconds; after showWaveFinish clears bShowWave, the next toggle hides the label
		// instead of rescheduling.
		if(wave.color==Color.green){
			wave.color = Color.red;	
		}
		else{
			wave.color = Color.green;
		}
		if(bShowWave){
			Invoke("changeColor",0.3f);
		}
		else{
			wave.gameObject.SetActiveRecursively(false);
		}
	}	
	public void showWaveFinish(){
		bShowWave = false;
	}
	public void showWave(string str){
		wave.text = str;
		bShowWave = true;
		wave.gameObject.SetActiveRecursively(true);
		wave.gameObject.GetComponent<UITweener>().ResetToBeginning();
		wave.gameObject.GetComponent<UITweener>().PlayForward();
		Invoke("changeColor",0.3f);
	}
	
	Transform curBreakBomb;
	/// <summary>
	/// Static, so the 2-second spacing of the defuse sound is shared by all QDT instances.
	/// </summary>
	static float defuseTime;
	public void ShowBreakBomb(bool bShow,Transform tran){
		if(bShow){
			curBreakBomb = tran;
			StartCoroutine("ShowBreakBombSlider");
		}
		else{
			breakBombSlider.gameObject.SetActive(false);
			StopCoroutine("ShowBreakBombSlider");
		}
	}

	public IEnumerator ShowBreakBombSlider(){
		breakBombSlider.gameObject.SetActive(true);
		breakBombSlider.value = 0;

		// Fills at 0.3 per second, so from 0 the slider reaches 1 after about 3.3 seconds, when it
		// is hidden and Breaked is sent to the bomb transform without requiring a receiver.
		while(breakBombSlider.value<=1){
			// Leaving GAMEPLAY ends the fill without sending Breaked and leaves the slider
			// visible.
			if(GameR.gameState!=GameState.GAMEPLAY){
				StopCoroutine("ShowBreakBombSlider");
				break;
			}
			breakBombSlider.value += 0.3f*Time.deltaTime;
			if(breakBombSlider.value>=1){
				breakBombSlider.gameObject.SetActive(false);
				if(curBreakBomb!=null){
					curBreakBomb.SendMessage("Breaked",SendMessageOptions.DontRequireReceiver);
				}
			}
			if(Time.time-defuseTime>2f){
				GamePlayR.gameSoundResPlay.PlayDefuse();
				defuseTime = Time.time;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	Transform curRescueHostage;
	public void ShowRescueHostage(bool bShow,Transform tran){
		if(bShow){
			curRescueHostage = tran;
			StartCoroutine("ShowRescueHostageSlider");
		}
		else{
			rescueHostageSlider.gameObject.SetActive(false);
			StopCoroutine("ShowRescueHostageSlider");
		}
	}

	public IEnumerator ShowRescueHostageSlider(){
		rescueHostageSlider.gameObject.SetActive(true);
		rescueHostageSlider.value = 0;

		// Same 0.3-per-second fill as the bomb slider, but completion sends Rescued up through the
		// hostage transform's parents, and no sound is played.
		while(rescueHostageSlider.value<=1){
			if(GameR.gameState!=GameState.GAMEPLAY){
				StopCoroutine("ShowRescueHostageSlider");
				break;
			}
			rescueHostageSlider.value += 0.3f*Time.deltaTime;
			if(rescueHostageSlider.value>=1){
				rescueHostageSlider.gameObject.SetActive(false);
				if(curRescueHostage!=null){
					curRescueHostage.SendMessageUpwards("Rescued",SendMessageOptions.DontRequireReceiver);
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
