/*
 * Shows a loading overlay for at most five seconds, switching GameR.gameState to LOADING while it
 * is up, then restoring the earlier state and opening the main menu. HideLoadingDeleay ends it
 * early: it cancels the pending five-second call and closes the overlay half a second later, also
 * setting Ads.LoadingAdsShowed.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	
	public static Loading loadScript;
	
	public GameObject loadObj;
	
	private GameState preState;
	
	// Use this for initialization
	void Awake () {
		loadScript = this;	
	}
	
	// Update is called once per frame
	void Update () {
    
    }
	
	public void ShowLoading(bool bShow)
	{
		
		if(bShow)
		{
			// Saved here so that ShowLoading(false) can put it back.
			preState = GameR.gameState;

			GameR.gameState = GameState.LOADING;


			loadObj.SetActive(true);
			
			Invoke("HideLoading", 5.0f);

		}else{

			GameR.gameState = preState;


			loadObj.SetActive(false);
		}
		
	}
	
	
	public void HideLoading()
	{
		
		Ads.bFirst = false;

		ShowLoading(false);

		Menu.menuScript.ShowMenu(true);
	}
	
	
	
	
	void HideLDeleay()
	{
		
		Ads.LoadingAdsShowed = true;
		
		Ads.bFirst = false ;
		
		ShowLoading(false);

        Menu.menuScript.ShowMenu(true);
		
	}
	
	
	public void HideLoadingDeleay()
	{
		CancelInvoke("HideLoading");
		
		Invoke("HideLDeleay", 0.5f);
	}
}
