/*
 * Acts as a global hub. Static fields hold the shared managers, the sound resource, the current
 * GameState, view settings and one GameManagerInterface. Awake creates each manager only while it
 * is still null, so they survive scene reloads and are not replaced by a later GameR. Awake does
 * nothing unless U3dCallAndroid.IsOfficialPackage() is true, in which case the managers stay null.
 * Sensitivity and smooth speed are kept in PreviewLabs.PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using PreviewLabs;

public class GameR : MonoBehaviour {
	public static GameState gameState = GameState.NONE;
	
	
	public static string codePart="U3";
	
	public static bool bSound = true;
	
	public static float sensitivityValue = 0.65f;
	
	public static float smoothSpeed = 0.5f;

	public const string sensitivityStr="sensitivity";
	public const string smoothSpeedStr="smoothSpeed";
	
	public static float fov=30;
	public static float fovmin=5;
	public static float fovmax=50;

	public static Purchase purchase = null;
	
	public static MapManagerR mapManager = null;
	public static WeaponManagerR weaponManager = null;
	public static PropManagerR propManager = null;
	public static ModeManagerR modeManager = null;

	public static GameManagerR gameManager = null;
	
	public static GameSoundResR gameSoundRes = null;
	
	public static Hashtable gameStateHashtable=new Hashtable();
	
	public static bool bBackGameState=false;

	public static AsyncOperation async;

	public const string packageName = "com.ixdanex.shootsniper";

	public static GameManagerInterface gameManagerInterface = new GameManagerInterface();
	
	public static void SetGameState (GameState gs)
	{
		gameState = gs;
	}
	
	void Awake(){
		if(!U3dCallAndroid.IsOfficialPackage()){
			return;
		}

		
		if(mapManager==null){
			mapManager=new MapManagerR();
		}
		
		if(weaponManager==null){
			weaponManager=new WeaponManagerR();
		}

		if(propManager==null){
			propManager=new PropManagerR();
		}
		
		if(modeManager==null){
			modeManager=new ModeManagerR();
		}
		
		// Saved settings are loaded only when gameManager is first created. When nothing is saved,
		// 0.5 is used, which replaces the field's starting value of 0.65.
		if(gameManager==null){
			gameManager=new GameManagerR();

			sensitivityValue=0.5f;
			smoothSpeed = 0.5f;

		    sensitivityValue = PreviewLabs.PlayerPrefs.GetFloat(sensitivityStr,sensitivityValue);
			smoothSpeed = PreviewLabs.PlayerPrefs.GetFloat(smoothSpeedStr,smoothSpeed);

		}
		
		if(PlayerRManager.player==null){
	         PlayerRManager.player = new PlayerR();
		}
		
		// Unlike the managers, this is looked up again on every Awake from the object tagged
		// "Games".
		gameSoundRes = GameObject.FindGameObjectWithTag("Games").GetComponent<GameSoundResR>();
	}
	
	void Update(){
	}

	//Sensitivity

	public static void SetSensitivityValue(float sv)
	{
		sensitivityValue = sv;
		
		PreviewLabs.PlayerPrefs.SetFloat(sensitivityStr,sv);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public static void SetSmoothSpeed(float ss)
	{		
		smoothSpeed = ss;

		PreviewLabs.PlayerPrefs.SetFloat(smoothSpeedStr,ss);
		PreviewLabs.PlayerPrefs.Flush();
	}

	/// <summary>
	/// Writes both current values again. The last Flush repeats the flushes the setters already
	/// did.
	/// </summary>
	public static void Save()
	{
		SetSensitivityValue(sensitivityValue);
		SetSmoothSpeed(smoothSpeed);
		PreviewLabs.PlayerPrefs.Flush();
	}

	/// <summary>
	/// coins must parse as an int, or int.Parse throws before any coins are added. The store is
	/// refreshed only when scene 0 is loaded.
	/// </summary>
	public void AddCoins(string coins){
		int c = int.Parse(coins);

		PlayerRManager.player.setCoins(PlayerRManager.player.coins+c);

		ShowMessage.msg.showMsg("Got "+c+" Coins.");

		if(Application.loadedLevel==0){
		   Store.storeScript.UpdateStore();
		}

	}
}
