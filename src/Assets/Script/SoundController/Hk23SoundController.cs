/*
 * Plays gun sounds on one AudioSource added in Awake, swapping the clip per call, so any sound
 * cuts off the one before it. Reloading chains clip-out, clip-in after 1.1 s and a second clip-in
 * after another 1.1 s. Every step is skipped while GameR.bSound is off, which also stops the
 * chain.
 */
using UnityEngine;

public class Hk23SoundController : MonoBehaviour {
	AudioSource audio;
	public AudioClip Shoot;
	public AudioClip clipin,clipin2,clipout,boltpull;
	
	// Use this for initialization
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
	public void ShootSound(){
		if(!GameR.bSound) return ;
		audio.clip = Shoot;
		audio.Play();
	}
	public void ClipSound(){
		if(!GameR.bSound) return ;
		audio.clip = clipout;
		audio.Play();
		Invoke("ClipInSound",1.1f);
	}
	public void ClipInSound(){
		if(!GameR.bSound) return ;
		
		audio.clip = clipin;
		audio.Play();
		Invoke("ClipInSound2",1.1f);
	}
	public void ClipInSound2(){
		if(!GameR.bSound) return ;
		audio.clip = clipin2;
		audio.Play();
	}
	public void BoltpullSound(){
		if(!GameR.bSound) return ;
		audio.clip = boltpull;
		audio.Play();
	}
}
