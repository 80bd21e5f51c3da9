/*
 * Plays M4A1 and AK47 sounds on one AudioSource with linear rolloff, using clips taken in Start
 * from the shared GamePlayR.gameSoundResPlay holder. Each instance picks one random shot clip per
 * weapon in Start and keeps it, so separate instances can sound different while any one always
 * sounds the same. Reloads chain clip-out and clip-in through Invoke, and the M4A1 reload waits
 * 0.5 s before even the clip-out.
 */
using UnityEngine;

public class GangsterSoundControllerNew : MonoBehaviour {

	AudioSource gAudio;
	
	AudioClip[] m4a1ShootClip;
	AudioClip m4a1ClipinClip;
	AudioClip m4a1ClipoutClip;
	int shootIndex;
	
	
	AudioClip[] ak47ShootClip;
	int ak47ShootClipIndex;
	AudioClip ak47ClipinClip;
	AudioClip ak37ClipoutClip;
	
	float dieVolume = 1;
	int st = 1;
	//---------------------------------------------------
	int index;
	
	float steptime=0;
	// Use this for initialization
	void Start () {
		GameSoundResPlayR gpr = GamePlayR.gameSoundResPlay;
		gAudio =this.gameObject.AddComponent("AudioSource") as AudioSource;
	 	gAudio.loop = false;
		gAudio.playOnAwake = false;
		gAudio.volume = 1.0f;
		gAudio.rolloffMode = AudioRolloffMode.Linear;
		
		m4a1ShootClip = gpr.m4shoot;
		m4a1ClipinClip = gpr.m4clipin;
		m4a1ClipoutClip = gpr.m4clipout;
		// Random.Range with int bounds excludes the upper bound, so the index falls within the
		// array for any non-empty m4shoot.
		shootIndex = UnityEngine.Random.Range(0,m4a1ShootClip.Length);
		
		ak47ShootClipIndex = UnityEngine.Random.Range(0,gpr.ak47Shoot.Length);
		ak47ClipinClip = gpr.ak47Clipin;
		ak37ClipoutClip = gpr.ak37Clipout;
		ak47ShootClip = gpr.ak47Shoot;
	}
	
	// Update is called once per frame
	void Update () {
	}
	//---------------------------------------------------
	public void M4a1ShootSound(){
		if(!GameR.bSound) return ;
		gAudio.clip= m4a1ShootClip[shootIndex];
		gAudio.Play();
	}
	
	public void M4a1ClipSound(){
		// Unlike the AK47 reload, this step has no GameR.bSound check; the check happens in
		// M4a1ClipOutSound once the delay ends.
		Invoke("M4a1ClipOutSound",0.5f);
	}
	public void M4a1ClipOutSound(){
		if(!GameR.bSound) return ;
		gAudio.clip = m4a1ClipoutClip;
		gAudio.Play();
		Invoke("M4a1ClipInSound",1.3f);
	}
	public void M4a1ClipInSound(){
		if(!GameR.bSound) return ;
		gAudio.clip = m4a1ClipinClip;
		gAudio.Play();
	}
	
	//------------------------------------------------------------
	public void AK47ShootSound(){
		if(!GameR.bSound) return ;
		gAudio.clip = ak47ShootClip[ak47ShootClipIndex];
		gAudio.Play();
	}
	public void AK47ClipSound(){
		if(!GameR.bSound) return ;
		gAudio.clip = ak37ClipoutClip;
		gAudio.Play();
		Invoke("AK47ClipInSound",1.6f);
	}
	public void AK47ClipInSound(){
		if(!GameR.bSound) return ;
		gAudio.clip = ak47ClipinClip;
		gAudio.Play();
	}
	//------------------------------------------------------------
}
