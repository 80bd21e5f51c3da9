/*
 * Shows a pause panel that freezes time, switches the game to PAUSE and maps two shared settings
 * onto sliders. Button presses then resume play, leave for another scene, or hand off to external
 * calls. Leaving starts an asynchronous scene load held before activation and switches to
 * PROGRESS, and OnGUI then drives a progress bar until the load nears completion and activation is
 * released.
 */
using UnityEngine ;
using System.Collections ;
public class  PauseUI : MonoBehaviour{
	
	public GameObject qPause;
	
	private GameState preState ;
	
	public UISlider sensitivity;
	public UISlider smoothSpeedSlider;
	
	public UILabel sensitivityValue;
	public UILabel smoothSpeedLabel;
	
	public TweenScale ts ;
	
	public static PauseUI pauseUIScript;
	
	public UISlider slider;
	
	public static string LScene = "UI2" ;
	
	void Start () {
		pauseUIScript = this;
		qPause.SetActive(false);
	}
	
	void Update () {
	}
	
	public void ShowQPause(){
		ts.ResetToBeginning();
		ts.PlayForward();
		Time.timeScale = 0;
		preState = GameR.gameState;
		
		GameR.SetGameState(GameState.PAUSE);
		
		// Settings map onto slider positions as value*0.5-0.1, so a setting of 1.0 sits at 0.4.
		sensitivity.value = GameR.sensitivityValue*0.5f - 0.1f;
		sensitivityValue.text = string.Empty + GameR.sensitivityValue ;
		
		smoothSpeedSlider.value = GameR.smoothSpeed*0.5f - 0.1f;
		smoothSpeedLabel.text = string.Empty + GameR.smoothSpeed ;
		
		qPause.SetActiveRecursively(true);
		
		slider.gameObject.SetActive(false);
		
		Debug.Log("+++pause") ;
		
		Adunion4Unity.Instance.ShowFullScreenAd("10");
	}
	
	public void SensitivityChange(){
		// Inverse of the mapping in ShowQPause: slider 0.4 gives (0.4+0.1)*2 = 1.0, and the
		// slider's 0 to 1 range covers 0.2 to 2.2.
		GameR.sensitivityValue = (sensitivity.value + 0.1f)*2;
		sensitivityValue.text = string.Empty + GameR.sensitivityValue.ToString("0.00");
	}
	
	public void SmoothSpeedChange(){
		GameR.smoothSpeed = (smoothSpeedSlider.value + 0.1f)*2;
		smoothSpeedLabel.text = string.Empty + GameR.smoothSpeed.ToString("0.00");
	}
	
	public void PauseBtnResponse(){
		// Buttons are ignored once a scene load is under way.
		if(GameR.gameState == GameState.PROGRESS){
		    return ;
		}
		
		// The pressed button is read from a shared static name, which must already be set when
		// this handler runs.
		string btnName = BtnClick.btnname;
		if("Resume".Equals(btnName)){
			Time.timeScale = 1;
			qPause.SetActiveRecursively(false);
			GameR.SetSensitivityValue(GameR.sensitivityValue);
			GameR.SetSmoothSpeed(GameR.smoothSpeed);
			PlayUI.playUIScript.ShowPlay(true);
		}else if("Exit".Equals(btnName)){
			Ads.ads.displayAdmob();
			StartCoroutine(loadScene());
			ShowProgressUI();
		    Time.timeScale = 1;
		    GameR.gameManager.AddYDCount();
			Debug.Log("+++ pause exit") ;
			Adunion4Unity.Instance.ShowVideoAd("11");
		}else if("More".Equals(btnName)){
			U3dCallAndroid.ShowMoreGames();
		}else if("GetFreeCoins".Equals(btnName)){
			UnityAds.unityads.ShowRewordAds();
	    }
	}
	
	IEnumerator loadScene(){
		GameR.async = Application.LoadLevelAsync(LScene);
		// With activation held back, the load's progress stops at 0.9, which is why OnGUI tests
		// for 0.9 rather than 1.
		GameR.async.allowSceneActivation = false;
		yield return GameR.async;
	}
	
	void OnGUI(){
		if(GameR.gameState == GameState.PROGRESS){
			slider.value = GameR.async.progress;
			if( GameR.async.progress >= 0.9f || GameR.async.isDone){
				// Invoke uses scaled time, so it relies on Exit having set timeScale back to 1.
				Invoke("CompleteSlider",0.1f);
				slider.value = 1;
			}
		}
	}
	
	public void CompleteSlider(){
		GameR.async.allowSceneActivation = true;
	}
	
	public void ShowProgressUI(){
		GameR.SetGameState(GameState.PROGRESS);
		
		slider.gameObject.SetActive(true);
	}
}
