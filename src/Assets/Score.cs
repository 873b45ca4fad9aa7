using UnityEngine;

[System.Serializable]
public class Score : MonoBehaviour {
	/// <summary>
	/// Shared by all scripts; reset whenever a Score wakes.
	/// </summary>
	[System.NonSerialized]
	public static int SCORE;
	
	public virtual void Awake() {
		SCORE=0;
	}
	// Update is called once per frame
	public virtual void Update() {
		// At least five digits: 42 shows as 00042.
		guiText.text=SCORE.ToString("D5");
	}
	
	public virtual void Main() {
	}
}
