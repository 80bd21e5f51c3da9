/*
 * Plays sniper-rifle sounds on two AudioSources added in Awake. gunAudio2 carries only the shot,
 * so the bolt sounds played on gunAudio do not cut the shot short. Shooting schedules bolt-back at
 * 0.6 s and bolt-forward 0.5 s after that. Reloading chains clip-out, then clip-in after 1.0 s,
 * then the same bolt pair. While GameR.bSound is off each step returns early and the rest of the
 * chain is not scheduled.
 */
using UnityEngine;

public class Awp1BLTSoundController : MonoBehaviour {
	AudioSource gunAudio;
	AudioSource gunAudio2;
	public AudioClip Shoot;
	public AudioClip clipin,clipout,boltpullback,boltpullforward;
	// Use this for initialization
	void Awake(){
		gunAudio =this.gameObject.AddComponent("AudioSource")as AudioSource;
	 	gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1.0f;
		
		gunAudio2 =this.gameObject.AddComponent("AudioSource")as AudioSource;
	 	gunAudio2.loop = false;
		gunAudio2.playOnAwake = false;
		gunAudio2.clip = Shoot;
		gunAudio2.volume = 1.0f;
		gunAudio2.clip = Shoot;
	}
	void Update () {
	}
	
	public void ShootSound(){
		if(!GameR.bSound) return ;
		gunAudio2.clip = Shoot;
		gunAudio2.Play();
		Invoke("JujiBoltpullSound",0.6f);
	}
	public void ClipSound(){
		if(!GameR.bSound) return ;
		gunAudio.clip = clipout;
		gunAudio.Play();
		Invoke("ClipInSound",1.0f);
	}
	public void ClipInSound(){
		if(!GameR.bSound) return ;
		gunAudio.clip = clipin;
		gunAudio.Play();
		Invoke("JujiBoltpullSound",0.5f);
	}
	public void JujiBoltpullSound(){
		if(!GameR.bSound) return ;
		gunAudio.clip = boltpullback;
		gunAudio.Play();
		Invoke("JujiBoltpull2Sound",0.5f);
	}
	
	public void JujiBoltpull2Sound(){
		if(!GameR.bSound) return ;
		gunAudio.clip = boltpullforward;
		gunAudio.Play();
	}
	public void BoltpullSound(){
	}
}
