/*
 * Holds the game's clips and plays them through one AudioSource that Awake adds and sets up,
 * publishing itself in a static. Every Play swaps the clip on that single source, so a new sound
 * cuts off the current one. Nothing plays while GameR.bSound is false.
 */
using UnityEngine;

public class GameSoundResPlayR : MonoBehaviour {
	public AudioClip[] surroundings2;

	public AudioClip[] m4shoot;
	public AudioClip m4clipin;
	public AudioClip m4clipout;

	public AudioClip[] ak47Shoot;
	public AudioClip ak47Clipin;
	public AudioClip ak37Clipout;

	public AudioClip ricochet;
	public AudioClip warning;
	public AudioClip defuse;
	public AudioClip win;
	public AudioClip lost;
	public AudioClip hit;
	public AudioClip nice;
	public AudioClip moneyTake;
	public AudioClip gDie;

	private AudioSource playAudio;

	public static GameSoundResPlayR gameSoundResPlayR;

	void Awake () {
		gameSoundResPlayR = this;

		// Added by type name. Play depends on this source, so no sound method may be called before
		// Awake.
		playAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		playAudio.loop = false;
		playAudio.playOnAwake = false;
		playAudio.volume = 1.0f;
		playAudio.rolloffMode = AudioRolloffMode.Linear;
	}

	private void Play(AudioClip clip){
		if(!GameR.bSound){
			return;
		}

		playAudio.clip = clip;
		playAudio.Play();
	}

	public void PlayRicochet(){
		Play(ricochet);
	}

	public void PlayWarning(){
		Play(warning);
	}

	public void PlayDefuse(){
		Play(defuse);
	}

	public void PlayWin(){
		Play(win);
	}

	public void PlayLost(){
		Play(lost);
	}

	public void PlayHit(){
		Play(hit);
	}

	public void PlayNiceSound(){
		Play(nice);
	}

	public void PlayMoneyTake(){
		Play(moneyTake);
	}

	public void PlayGDie(){
		Play(gDie);
	}
}
