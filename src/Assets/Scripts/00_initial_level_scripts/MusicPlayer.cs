/*
 * Keeps a single music player across level loads: any later copy destroys itself in Awake while
 * the first one lives, and Stop silences and removes the kept one.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour {
	[System.NonSerialized]
	public static MusicPlayer INSTANCE;
	
	public virtual void Awake () {
		if(INSTANCE != null && INSTANCE != this) {
			Destroy(gameObject);
			return;
		}
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
		audio.Play();
	}
	
	public virtual void Stop () {
		audio.Stop();
		Destroy(gameObject);
	}
}
