/*
 * Keeps every listed music and effect AudioSource at the stored volumes. Awake subscribes to the
 * PersistValues change events, and Start applies the current values once so the sources match
 * before any change fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
	public static AudioManager self;
	public List<AudioSource> musics;
	public List<AudioSource> effects;

	
	private void Awake(){
		self = this;
		PersistValues.musicEvent += OnMusicVolumnChange;
		PersistValues.effectEvent += OnEffectVolumnChange;

	}

	private void OnDestroy(){
		PersistValues.musicEvent -= OnMusicVolumnChange;
		PersistValues.effectEvent -= OnEffectVolumnChange;
	}

	private void Start () {
		OnMusicVolumnChange(PersistValues.self.MusicVolumn);
		OnEffectVolumnChange(PersistValues.self.EffectVolumn);
	}

	private void OnMusicVolumnChange(float vol){
		for(int i=0;i<musics.Count;i++){
			musics[i].volume = vol;
		}
	}

	private void OnEffectVolumnChange(float vol){
		for(int i=0;i<effects.Count;i++){
			effects[i].volume = vol;
		}
	}


}
