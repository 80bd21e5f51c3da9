/*
 * Plays ambient clips during gameplay: Start adds a non-looping AudioSource, and each frame Update
 * stops it unless the state is GAMEPLAY with sound on, picking a random clip whenever none is
 * playing.
 */
using UnityEngine;
public class GameSoundManagerPlay : MonoBehaviour
{
	AudioSource gameAudio;
	int sRandow = -1;
	// Use this for initialization
	void Start ()
	{
		gameAudio = this.gameObject.AddComponent<AudioSource>();
		gameAudio.loop = false;
		gameAudio.playOnAwake = false;
		gameAudio.volume = 1;
		gameAudio.minDistance = 0;
		gameAudio.maxDistance = 0;
		gameAudio.rolloffMode = AudioRolloffMode.Linear;
	}
	void Update()
	{
		if(GameR.gameState!=GameState.GAMEPLAY) {
			if(!GameR.bSound) {
				if(gameAudio.isPlaying) {
					gameAudio.Stop();
				}
			} else {
				if(gameAudio.isPlaying) {
					gameAudio.Stop();
				}
			}	
		} else {
			if(!GameR.bSound) {
				if(gameAudio.isPlaying) {
					gameAudio.Stop();
				}
			} else {
				if(!gameAudio.isPlaying) {
				// Random.Range with int bounds excludes the maximum, so the index stays within
				// 0..Length-1.
				gameAudio.clip = GamePlayR.gameSoundResPlay.surroundings2[Random.Range(0,GamePlayR.gameSoundResPlay.surroundings2.Length)];
				gameAudio.Play();
			}
			}					
		}
	}
}
