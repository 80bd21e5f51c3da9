/*
 * Plays AK47 sounds through one AudioSource added in Awake, swapping its clip per call so each
 * sound cuts off the previous one. Every method returns at once while GameR.bSound is off.
 * ClipSound schedules the clip-in sound 1.6 seconds after the clip-out.
 */
using UnityEngine;

public class AK47SoundController1 : MonoBehaviour {
	AudioSource ak47Audio;
	public AudioClip Shoot;
	public AudioClip clipin,clipout,boltpull;
	void Awake(){
		ak47Audio =this.gameObject.AddComponent("AudioSource")as AudioSource;
	 	ak47Audio.loop = false;
		ak47Audio.playOnAwake = false;
		ak47Audio.clip = Shoot;
		ak47Audio.volume = 1.0f;
		
	}
	// Update is called once per frame
	
	void Update () {
	
	}
	public void ShootSound(){
		if(!GameR.bSound) return ;
		ak47Audio.clip = Shoot;
		ak47Audio.Play();
	}
	public void ClipSound(){
		if(!GameR.bSound) return ;
		ak47Audio.clip = clipout;
		ak47Audio.Play();
		Invoke("ClipInSound",1.6f);
	}
	public void ClipInSound(){
		if(!GameR.bSound) return ;
		ak47Audio.clip = clipin;
		ak47Audio.Play();
	}
	public void BoltpullSound(){
		if(!GameR.bSound) return ;
		ak47Audio.clip = boltpull;
		ak47Audio.Play();
	}
}
