/*
 * Shows a level briefing panel with the objectives for the current game mode, then loads the
 * selected map in the background behind a progress slider. ShowLevelInfo fills the labels and sets
 * the LEVELINFO state. The play button starts the async load and switches to the PROGRESS state.
 * OnGUI polls that state to drive the slider until scene activation is allowed.
 */
using UnityEngine;
using System.Collections;

public class LevelInfoFps1 : MonoBehaviour
{
	public static LevelInfoFps1 levelInfoFps1;
	public static string LScene = "map";
	public GameObject levelInfo;
	public UILabel task;
	public UILabel task2;
	public UISlider slider;
	// Use this for initialization
	void Start ()
	{
		// Other code reaches the panel through this static, which is set only once Start has run.
		levelInfoFps1 = this;
		levelInfo.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void ShowLevelInfo(bool bShow) {
		if(bShow) {
			slider.gameObject.SetActive(false);
			GameR.SetGameState(GameState.LEVELINFO);
			levelInfo.SetActive(true);
			// Only the two listed modes fill the labels; any other mode leaves the earlier text in
			// place.
			switch (GameR.modeManager.curMode) {
				case GameMode.BreakBomb :
					task.text = "Defuse Bombs:"+ NumericalBreakBombModeManager.getNeedBreakBombCount(BreakBombModeManager.curSelectLevel);
					task2.text = "Kill Gangsters:"+NumericalBreakBombModeManager.getGangstersCount(BreakBombModeManager.curSelectLevel);
					break;
				case GameMode.HostageRescue :
					task.text = "Rescue Hostages:"+ NumericalHostageRescueModeManager.getNeedRescueHostageCount(HostageRescueModeManager.curSelectLevel);
					task2.text = "Kill Gangsters:"+NumericalHostageRescueModeManager.getGangstersCount(HostageRescueModeManager.curSelectLevel);
					break;			
			}
		} else {
			levelInfo.SetActive(false);
		}
	}
	IEnumerator loadScene() {
			// For example, map index 3 gives the scene name map3.
			LScene = "map"+GameR.mapManager.curMapIndex;
			Debug.Log(LScene);
			GameR.async = Application.LoadLevelAsync(LScene);
			// With activation held back, Unity stops the load at 0.9 progress until CompleteSlider
			// allows it.
			GameR.async.allowSceneActivation = false;
				yield return GameR.async;
	}
	public void OnClick() {
		// Clicks are ignored once loading has begun.
		if(GameR.gameState == GameState.PROGRESS) {
			return;
		}
		string go = UIButton.current.gameObject.name;
		Debug.Log(go);
		switch(go) {
			case "PlayBtn":
					GameR.SetSensitivityValue(GameR.sensitivityValue);
					GameR.SetSmoothSpeed(GameR.smoothSpeed);
					StartCoroutine(loadScene());
					ShowProgressUI();
					break;
		case "CloseBtn":
			
					ShowLevelInfo(false);
					StoreFps1.storeScript.ShowLevel(true);
			break;
		}
		GameSoundResR.gameSoundRes.ButtonClick();
	}
	
	void OnGUI() {
		if(GameR.gameState==GameState.PROGRESS) {
			slider.value =GameR.async.progress;
			if(GameR.async.progress>=0.9f||GameR.async.isDone){
				Invoke("CompleteSlider",0.1f);
				slider.value = 1;
			}
		}
	}
	public void CompleteSlider() {
		GameR.async.allowSceneActivation = true;
	}
	public void ShowProgressUI() {
		GameR.SetGameState(GameState.PROGRESS);
		slider.gameObject.SetActive(true);
	}
}
