/*
 * Drives a loading slider. ShowProgressUI enters the PROGRESS state, after which each OnGUI copies
 * GameR.async's progress to the slider. Once progress reaches 0.9 or the load is done, it fills
 * the slider and allows scene activation 0.1 s later.
 */
using UnityEngine;

public class ProgressUI : MonoBehaviour {
	public static ProgressUI progressUIScript;

	public UISlider slider;

	void Awake() {
		progressUIScript = this;
	}

	void OnGUI(){
		if(GameR.gameState == GameState.PROGRESS){
			slider.value = GameR.async.progress;
			if( GameR.async.progress >= 0.9f || GameR.async.isDone){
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
