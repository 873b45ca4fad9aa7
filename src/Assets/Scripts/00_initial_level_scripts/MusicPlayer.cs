using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour {
	[System.NonSerialized]
	public static MusicPlayer INSTANCE;
	
	public virtual void Stop () {
	}
}
