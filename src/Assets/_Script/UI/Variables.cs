using UnityEngine;

[System.Serializable]
public class Variables {
	// the scene a Button left, read by the upgrade screens' Back button
	[System.NonSerialized]
	public static string previousScene;
}
