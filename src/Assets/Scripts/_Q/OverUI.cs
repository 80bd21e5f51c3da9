/*
 * Runs the end-of-round results panel and the loading bar for returning to the menu. ShowGameOver
 * is the entry point: it sets the QGAMEOVER state and writes the win or fail headline. On a win it
 * also saves level unlocks, and on any result it wears down the selected armor and gloves. One
 * second later ShowQOver fills in kills, headshots, time and reward for the current mode, credits
 * the coins, and schedules star reveals by hit accuracy. ResponseQOverBtn acts on the name in
 * BtnClick.btnname. Its menu path starts an async scene load with activation held back, which
 * OnGUI tracks until CompleteSlider lets the scene activate.
 */
using UnityEngine ;
using System.Collections;
using System.Collections.Generic;

public class  OverUI : MonoBehaviour{

	/// <summary>
	/// Root of the results panel: hidden in Start, shown by ShowQOver, and hidden again by the
	/// restart and next-level buttons before the scene reloads.
	/// </summary>
	public GameObject qOver;
	
	public UILabel kills;
	public UILabel headShots;
	public UILabel time ;
	public UILabel reward;
	
	public GameObject levelObj;
	public UILabel level ;
	
	public GameObject nextLevelBtn;
	
	private bool  btnEnable ;
	
	public UILabel result;
	
	public UILabel mode ;
	
	/// <summary>
	/// Set in Start so other scripts can reach this instance; it stays null until Start has run.
	/// </summary>
	public static OverUI overUIScript;
	
	private GameObject go1;
	private GameObject go2;
	private GameObject go3;
	
	public GameObject[] starsParent ;
	/// <summary>
	/// Read at fixed indexes 0 to 2 by ClearAllStars and star1 to star3, so it needs at least three
	/// entries.
	/// </summary>
	public GameObject[] stars ;

	public GameObject starBg;
	
	public UISlider slider;
	
	public static string LScene = "UI2" ;
	
	void  Start (){
		qOver.SetActive(false);
		overUIScript = this;
	}
	
	/// <summary>
	/// Called before each showing and when leaving for the menu, so stars from an earlier round do
	/// not stay visible.
	/// </summary>
	void ClearAllStars()
	{
		stars[0].SetActive(false);
		stars[1].SetActive(false);
		stars[2].SetActive(false);
	}
	
	/// <summary>
	/// star1, star2, star3 and ShowCBtn are called by name through Invoke in ShowQOver, so the
	/// strings there must match these method names.
	/// </summary>
	public void star1()
	{
		stars[0].SetActive(true);
	}
	
	public void star2()
	{
		stars[1].SetActive(true);
	}
	
	public void star3()
	{
		stars[2].SetActive(true);
		
	}
	
	/// <summary>
	/// With allowSceneActivation false, Unity holds the load at 0.9 progress, and the yield does
	/// not finish until CompleteSlider allows activation.
	/// </summary>
	IEnumerator loadScene(){
		GameR.async = Application.LoadLevelAsync(LScene);
		GameR.async.allowSceneActivation = false ;
		yield return GameR.async;
	}
	
	void  Update (){
	
	}
	
	public void ResponseQOverBtn(){
		// Ignores every button while the menu scene is loading, so repeated taps cannot start a
		// second load.
		if(GameR.gameState == GameState.PROGRESS){
		    return ;
		}
		
		string btnName = BtnClick.btnname;
		if("RestartBtn".Equals(btnName)){
			PlayerRManager.player.blood = 100;
			qOver.SetActive(false);
			
			// On a win, ShowQOver has already advanced curSelectLevel for these modes, so stepping
			// back replays the same level: winning L4 makes it 5, and restart makes it 4 again.
			if(GameR.gameManager.bWin){
			    switch(GameR.modeManager.curMode){
			    case GameMode.SniperMode:
				    GangsterManagerS.curSelectLevel--;
				    break;
				case GameMode.BreakBomb:
					BreakBombModeManager.curSelectLevel--;
					break;
				case GameMode.HostageRescue:
					HostageRescueModeManager.curSelectLevel--;
					break;
				case GameMode.ZombieMode:
					ZombieQModeManager.curSelectLevel--;
					break;
			    }
		    }
			
			Application.LoadLevel(Application.loadedLevel);
		}else if("MenuBtn".Equals(btnName)){		
			// StartCoroutine runs loadScene up to its first yield right away, so GameR.async is
			// assigned before ShowProgressUI switches to PROGRESS and OnGUI starts reading it.
			Ads.ads.displayAdmob();
			ClearAllStars();
			GameR.gameManager.AddYDCount();
			StartCoroutine(loadScene());
			ShowProgressUI();
			Debug.Log("+++ over exit") ;
			Adunion4Unity.Instance.ShowVideoAd("11");
		}else if("NextLevelBtn".Equals(btnName)){
			PlayerRManager.player.blood = 100;
			qOver.SetActive(false);
			Application.LoadLevel(Application.loadedLevel);
		}else if("RateBtn".Equals(btnName)){
		    U3dCallAndroid.rateGame();
		}else if("ShareBtn".Equals(btnName)){
			U3dCallAndroid.ShareOther();
		}else if("RankBtn".Equals(btnName)){
		    // Passes the saved sniper level of the map at curMapIndex-1 together with curMapIndex
		    // itself.
		    U3dCallAndroid.ShowLeaderboardsRequested(GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex-1),GameR.mapManager.curMapIndex);
		}else if("MoreBtn".Equals(btnName)){
			U3dCallAndroid.ShowMoreGames();
		}else if("GetFreeCoins".Equals(btnName)){
			UnityAds.unityads.ShowRewordAds();
	    }
	}
	
	/// <summary>
	/// Runs through Invoke one second after ShowGameOver, so curSelectLevel is advanced here and
	/// not in ShowGameOver.
	/// </summary>
	void ShowQOver(){
		QDT.qdt.ShowResult(false,false);
		btnEnable = false; 
	    ClearAllStars();
		
		GameR.gameManager.ClearEffect();
		
		qOver.SetActive(true);		
				
		// Hides the loading bar, which ShowProgressUI shows again.
		slider.gameObject.SetActive(false);
		
		if(GameR.gameManager.bWin){
			GamePlayR.gameSoundResPlay.PlayWin();
			starBg.SetActive(true);
		}else{
			GamePlayR.gameSoundResPlay.PlayLost();
			starBg.SetActive(false);
		}
		
		PlayerR player;
		switch(GameR.modeManager.curMode){
		case GameMode.SniperMode:
			// Adding the number to string.Empty converts it to text. Time is whole seconds since
			// playTime: with Time.time 125.8 and playTime 40.3 the label shows 85.
			kills.text = string.Empty + GangsterManagerS.gCountKilled_DefaultMode;
			PlayerRManager.player.addKillCount(GangsterManagerS.gCountKilled_DefaultMode);
			headShots.text = string.Empty + GangsterManagerS.headshots;
			time.text = string.Empty + (int)(Time.time-GangsterManagerS.playTime);
			reward.text = string.Empty + GameManagerR.rewardCoins ;
			levelObj.SetActive(true);
			player = PlayerRManager.player;
			player.setCoins(player.coins + GameManagerR.rewardCoins);
			// The label shows the level just played, because the increment below comes after it.
			level.text = "L" + GangsterManagerS.curSelectLevel;
			
		    if(GameR.gameManager.bWin){
			    GangsterManagerS.curSelectLevel++;
		    }
		    break;
		// Competitive and Knife share the GangsterQModeManager counters, but each writes its own
		// player record and shows no level.
		case GameMode.CompetitiveMode:
		case GameMode.KnifeMode:
		    kills.text = string.Empty + GangsterQModeManager.killedCount ;
			PlayerRManager.player.addKillCount(GangsterQModeManager.killedCount);
			headShots.text = string.Empty + GangsterQModeManager.headshots;
			time.text = string.Empty + (int)(Time.time-GangsterQModeManager.playTime);
			int cur = GameManagerR.rewardCoins;
			if(GameR.modeManager.curMode == GameMode.CompetitiveMode){
				reward.text = string.Empty + cur ;
				PlayerRManager.player.setCTJ(GameR.gameManager.bWin,GangsterQModeManager.killedCount,GangsterQModeManager.headshots);
			}else if(GameR.modeManager.curMode == GameMode.SniperMode){
				reward.text = string.Empty + cur ;
				PlayerRManager.player.setSTJ(GameR.gameManager.bWin,GangsterQModeManager.killedCount,GangsterQModeManager.headshots);
			}else if(GameR.modeManager.curMode == GameMode.KnifeMode){
				reward.text = string.Empty + cur ;
				PlayerRManager.player.setKTJ(GameR.gameManager.bWin,GangsterQModeManager.killedCount,GangsterQModeManager.headshots);
			}
			levelObj.SetActive(false);
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+cur);
			
			if(GameR.gameManager.bWin){
				player = PlayerRManager.player;
				
				// Accuracy is hits over shots as a float. Above 0.7 gives three stars, above 0.5
				// gives two, and anything else one. For example, 8/10 = 0.8 shows stars at 1, 2
				// and 3 seconds and calls ShowCBtn at 4, while 6/10 = 0.6 shows two stars.
				float hitScore = ((float)player.shoothited)/player.shootCount;
				if(hitScore > 0.7f){
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("star3",3);
					Invoke("ShowCBtn",4);
				}else if(hitScore <= 0.7f && hitScore > 0.5f ){
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("ShowCBtn",3);
				}else{
					Invoke("star1",1);
					Invoke("ShowCBtn",2);
				}
			}else{			
				// A loss shows no stars, only the delayed ShowCBtn.
				Invoke("ShowCBtn",1);
			}
		    break;
		case GameMode.ZombieMode:
			kills.text = string.Empty + ZombieQModeManager.killedCount ;
			PlayerRManager.player.addKillCount(ZombieQModeManager.killedCount);
			headShots.text = string.Empty + ZombieQModeManager.headshots;
			time.text = string.Empty + (int)(Time.time-ZombieQModeManager.playTime);
			reward.text = string.Empty + GameManagerR.rewardCoins ;
			levelObj.SetActive(true);
			player = PlayerRManager.player;
			player.setCoins(player.coins + GameManagerR.rewardCoins);
			// The zombie label uses an "L:" prefix, while the other modes use "L".
			level.text = "L:" + ZombieQModeManager.curSelectLevel;
			if(GameR.gameManager.bWin){
				float hitScore = ((float)player.shoothited)/player.shootCount;
				Debug.Log(player.shoothited);
				Debug.Log(player.shootCount);
				int starCount = 0;
				Debug.Log("score:" + hitScore);
				if(hitScore > 0.7f ){
					starCount = 3;
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("star3",3);
					Invoke("ShowCBtn",4);
				}else if(hitScore <= 0.7f && hitScore > 0.5f){
				    starCount = 2;
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("ShowCBtn",3);
				}else{
				    starCount = 1;
					Invoke("star1",1);
					Invoke("ShowCBtn",2);
				}
				
				// The star record is stored only when it beats the saved count for this map and
				// level, so a weaker replay never lowers it.
				int hisStarCount = GameR.modeManager.getStars(GameR.modeManager.curMode,GameR.mapManager.curMapIndex-1,ZombieQModeManager.curSelectLevel);
				if(starCount > hisStarCount){
					GameR.modeManager.setStars(GameR.modeManager.curMode,GameR.mapManager.curMapIndex-1,ZombieQModeManager.curSelectLevel , starCount);
				}
				
				// The increment comes after saving stars, so the record is written to the level
				// that was just played.
				ZombieQModeManager.curSelectLevel++ ;
			}else{
				Invoke("ShowCBtn",1);
			}
			break;
		// Elite mode shows no level and no stars, only its stats and the delayed ShowCBtn.
		case GameMode.EliteMode:
			kills.text = string.Empty + EliteQModeManager.killedCount ;
			PlayerRManager.player.addKillCount(EliteQModeManager.killedCount);
			headShots.text = string.Empty + EliteQModeManager.headshots;
			time.text = string.Empty + (int)(Time.time-EliteQModeManager.playTime);
			reward.text = string.Empty + GameManagerR.rewardCoins ;
			levelObj.SetActive(false);
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+GameManagerR.rewardCoins);
			PlayerRManager.player.setETJ(GameR.gameManager.bWin, EliteQModeManager.killedCount,EliteQModeManager.headshots);
			
			Invoke("ShowCBtn",1);
		    break;
		case GameMode.BreakBomb:
			kills.text = string.Empty + BreakBombModeManager.killedCount ;
			PlayerRManager.player.addKillCount(BreakBombModeManager.killedCount);
			headShots.text = string.Empty + BreakBombModeManager.headshots;
			time.text = string.Empty + (int)(Time.time-BreakBombModeManager.playTime);
			reward.text = string.Empty + GameManagerR.rewardCoins ;
			levelObj.SetActive(true);
			player = PlayerRManager.player;
			player.setCoins(player.coins + GameManagerR.rewardCoins);
			level.text = "L" + BreakBombModeManager.curSelectLevel;
			if(GameR.gameManager.bWin){
				float hitScore = ((float)player.shoothited)/player.shootCount;
				Debug.Log(player.shoothited);
				Debug.Log(player.shootCount);
				int starCount = 0;
				Debug.Log("score:" + hitScore);
				// Unlike Competitive, Knife and Zombie, this mode also gives three stars when no
				// hit was recorded.
				if(hitScore > 0.7f || player.shoothited==0){
					starCount = 3;
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("star3",3);
					Invoke("ShowCBtn",4);
				}else if(hitScore <= 0.7f && hitScore > 0.5f){
				    starCount = 2;
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("ShowCBtn",3);
				}else{
				    starCount = 1;
					Invoke("star1",1);
					Invoke("ShowCBtn",2);
				}
				
				int hisStarCount = GameR.modeManager.getStars(GameR.modeManager.curMode,GameR.mapManager.curMapIndex-1,BreakBombModeManager.curSelectLevel);
				if(starCount > hisStarCount){
					GameR.modeManager.setStars(GameR.modeManager.curMode,GameR.mapManager.curMapIndex-1,BreakBombModeManager.curSelectLevel , starCount);
				}
				
				BreakBombModeManager.curSelectLevel++ ;
			}else{
				Invoke("ShowCBtn",1);
			}
			break;
		// Follows the same steps as BreakBomb, using the hostage manager's counters and level.
		case GameMode.HostageRescue:
			kills.text = string.Empty + HostageRescueModeManager.killedCount ;
			PlayerRManager.player.addKillCount(HostageRescueModeManager.killedCount);
			headShots.text = string.Empty + HostageRescueModeManager.headshots;
			time.text = string.Empty + (int)(Time.time-HostageRescueModeManager.playTime);
			reward.text = string.Empty + GameManagerR.rewardCoins ;
			levelObj.SetActive(true);
			player = PlayerRManager.player;
			player.setCoins(player.coins + GameManagerR.rewardCoins);
			level.text = "L" + HostageRescueModeManager.curSelectLevel;
			if(GameR.gameManager.bWin){
				float hitScore = ((float)player.shoothited)/player.shootCount;
				Debug.Log(player.shoothited);
				Debug.Log(player.shootCount);
				int starCount = 0;
				Debug.Log("score:" + hitScore);
				if(hitScore > 0.7f || player.shoothited==0){
					starCount = 3;
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("star3",3);
					Invoke("ShowCBtn",4);
				}else if(hitScore <= 0.7f && hitScore > 0.5f){
				    starCount = 2;
					Invoke("star1",1);
					Invoke("star2",2);
					Invoke("ShowCBtn",3);
				}else{
				    starCount = 1;
					Invoke("star1",1);
					Invoke("ShowCBtn",2);
				}
				
				int hisStarCount = GameR.modeManager.getStars(GameR.modeManager.curMode,GameR.mapManager.curMapIndex-1,HostageRescueModeManager.curSelectLevel);
				if(starCount > hisStarCount){
					GameR.modeManager.setStars(GameR.modeManager.curMode,GameR.mapManager.curMapIndex-1,HostageRescueModeManager.curSelectLevel , starCount);
				}
				
				HostageRescueModeManager.curSelectLevel++ ;
			}else{
				Invoke("ShowCBtn",1);
			}
			break;
		}
		// Hides the in-game HUD behind the results panel.
		PlayUI.playUIScript.ShowPlay(false);
		
		Debug.Log("+++ over") ;
		Adunion4Unity.Instance.ShowFullScreenAd("10");
	}
	
	void EnableBtn(){
		btnEnable = true ;
	}
	
	/// <summary>
	/// Shows the rate prompt only while rateCount is below 3, and counts each showing through
	/// AddRateCount.
	/// </summary>
	void ShowRateDelay(){
		if(PlayerRManager.player.rateCount < 3){
		    PlayRateFps1.playRateScript.ShowPlayRate();
		    PlayerRManager.player.AddRateCount();
		}
	}
	
	/// <summary>
	/// On a loss, reason 1 shows "TIME UP" and any other value shows "YOU FAIL".
	/// </summary>
	public void ShowGameOver(int reason){
		
		GameR.SetGameState(GameState.QGAMEOVER);
		
		if(GameR.gameManager.bWin ){
			result.text = "YOU WIN!" ;
			result.color = Color.green ;
			
			// Unlocks the next level only when the level just won is at or past the saved one.
			// With 3 saved, winning L3 saves 4, while replaying L2 leaves 3.
			int curLevel = 1;
			switch(GameR.modeManager.curMode){
			case GameMode.SniperMode:
				curLevel = GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex-1);
			    if(GangsterManagerS.curSelectLevel>=curLevel){
			        GameR.modeManager.setSniperModeLevel(GameR.mapManager.curMapIndex-1,curLevel+1);
				}
				// curSelectLevel is not yet advanced at this point, so the label names the level
				// just won.
				levelObj.SetActive(true);
				level.text = "L" + GangsterManagerS.curSelectLevel;
				nextLevelBtn.SetActive(true);
			    break;
			case GameMode.BreakBomb:
			    curLevel = GameR.modeManager.getBombBreakModeLevel(GameR.mapManager.curMapIndex-1);
			    if(BreakBombModeManager.curSelectLevel>=curLevel){
			        GameR.modeManager.setBombBreakModeLevel(GameR.mapManager.curMapIndex-1,curLevel+1);
				}
				levelObj.SetActive(true);
				level.text = "L" + BreakBombModeManager.curSelectLevel;
				nextLevelBtn.SetActive(true);
			    break;
			case GameMode.HostageRescue:
			    curLevel = GameR.modeManager.getHostageRescueModeLevel(GameR.mapManager.curMapIndex-1);
			    if(HostageRescueModeManager.curSelectLevel>=curLevel){
			        GameR.modeManager.setHostageRescueModeLevel(GameR.mapManager.curMapIndex-1,curLevel+1);
				}
				levelObj.SetActive(true);
				level.text = "L" + HostageRescueModeManager.curSelectLevel;
				nextLevelBtn.SetActive(true);
			    break;
			case GameMode.CompetitiveMode:
				levelObj.SetActive(false);
				nextLevelBtn.SetActive(false);
				break ;
			case GameMode.ZombieMode:
				// Zombie progress is one value shared by all maps, set to the played level plus
				// one. The level object and the next-level button keep their current active state
				// here.
				if(ZombieQModeManager.curSelectLevel >= GameR.modeManager.zombieModeLevel){
					GameR.modeManager.SetZombieModeLevel(ZombieQModeManager.curSelectLevel+1);
				}
			    break;
			default:
				levelObj.SetActive(false);
				nextLevelBtn.SetActive(false);
				break ;
			}
		}else{
			if(reason == 1 ){
			    result.text = "TIME UP" ;
			    result.color = Color.red ;
			}else{
				result.text = "YOU FAIL" ;
			    result.color = Color.gray ;
			}
			nextLevelBtn.SetActive(false);
		}
		
		// Every game over, win or loss, takes one damage point from the selected armor if any is
		// owned, and removes one unit when damage reaches 0. For example, count 2 with damage 1
		// becomes damage 0 and count 1.
		PropR armor = GameR.propManager.getCurSelectedArmor();
		if(armor.getCount()>0){
			    armor.setDamage(armor.getDamage()-1 , false);
			    if(armor.getDamage() <= 0){
				    armor.setCount( armor.getCount()-1 , false);
			    }
			    Debug.Log("armor.getDamage():" + armor.getDamage());
		}
		  
		// Gloves wear the same way as the armor above.
		PropR gloves = GameR.propManager.getCurSelectedGloves();
		if(gloves.getCount()>0){
			    gloves.setDamage(gloves.getDamage()-1 , false);
			    if(gloves.getDamage() <= 0){
				    gloves.setCount( gloves.getCount()-1 , false);
			    }
			    Debug.Log("gloves.getDamage():" + gloves.getDamage());
		}
		
		// The one-second delay lets the headline and saves happen before ShowQOver fills the
		// panel.
		Invoke("ShowQOver",1);
	}
	
	void ShowCBtn(){
	}
	
	/// <summary>
	/// While PROGRESS is set, the slider mirrors load progress. Once it reaches 0.9, where the
	/// held-back load pauses, or the load is done, the bar jumps to 1 and activation is scheduled
	/// 0.1 seconds later. This can be scheduled on several OnGUI calls, and each call only sets the
	/// same flag.
	/// </summary>
	void OnGUI(){
		if(GameR.gameState == GameState.PROGRESS){
			slider.value = GameR.async.progress;
			if( GameR.async.progress >= 0.9f || GameR.async.isDone){
				Invoke("CompleteSlider",0.1f);
				slider.value = 1;
			}
		}
	}
	
	/// <summary>
	/// Lets the pending load switch scenes, which also lets the loadScene coroutine finish.
	/// </summary>
	public void CompleteSlider(){
		GameR.async.allowSceneActivation = true;
	}
	
	/// <summary>
	/// PROGRESS both starts the slider updates in OnGUI and blocks ResponseQOverBtn, so GameR.async
	/// must already be assigned.
	/// </summary>
	public void ShowProgressUI(){
		GameR.SetGameState(GameState.PROGRESS);
		
		slider.gameObject.SetActive(true);
	}
}
