/*
 * Plays machine-gun sounds on one AudioSource and keeps spin state in static flags shared by every
 * instance. ShootSound sets bSpinDown and clears hasSpinDown. The first SpinUpDown after a shot
 * plays spindown if the current clip has one of two given names, and schedules SpinDownOver to
 * reset the flags 1.669 s later. Further SpinUpDown calls do nothing until the next shot.
 */
using UnityEngine;

public class M249SoundController : MonoBehaviour {
	AudioSource audio;
	public AudioClip Shoot;
	public AudioClip clipin,clipout,boltpull,spinup,spindown;
	public static bool bSpinUp = true;
	public static bool hasSpinUp;
	
	public static bool bSpinDown;
	public static bool hasSpinDown;
	
	void Awake () {
		audio =this.gameObject.AddComponent("AudioSource")as AudioSource;
	 	audio.loop = false;
		audio.playOnAwake = false;
		audio.clip = Shoot;
		audio.volume = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SpinUpDown(){
		if(hasSpinDown) {
			return ;
		}
		
		Invoke("SpinDownOver",1.669f);
		hasSpinDown = true;
		bSpinUp = true;
		// Flags and timer are updated before this check, so the spin state still advances with
		// sound off.
		if(!GameR.bSound) return ;
		if("m134-2".Equals(audio.clip.name)||"m134_spinup_0".Equals(audio.clip.name)){
			audio.clip = spindown;
			audio.Play();
		}
	}
	void SpinDownOver(){
		bSpinDown = false;
		bSpinUp = true;
		hasSpinUp = false;
	}
	void SpinUpOver(){
		bSpinUp = false;
		hasSpinUp = false;
	}
	
	public void ShootSound(){
		if(!GameR.bSound) return ;
		bSpinDown = true;
		hasSpinDown = false;
		
		audio.clip = Shoot;
		audio.Play();
	}
	public void ClipSound(){
		if(!GameR.bSound) return ;
		audio.clip = clipout;
		audio.Play();
		Invoke("ClipInSound",1.6f);
	}
	public void ClipInSound(){
		if(!GameR.bSound) return ;
		audio.clip = clipin;
		audio.Play();
	}
	public void BoltpullSound(){
		if(!GameR.bSound) return ;
		audio.clip = boltpull;
		audio.Play();
	}
}
