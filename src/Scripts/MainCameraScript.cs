using UnityEngine;

[System.Serializable]
public class MainCameraScript : MonoBehaviour {
	[System.NonSerialized]
	public static int CONTROL = 2;
	[System.NonSerialized]
	public static bool POINTER_CONSUMED;
	[System.NonSerialized]
	public static string URL;
	[System.NonSerialized]
	public static string MORE_URL;
	public bool start;
}
