using UnityEngine;

[System.Serializable]
public class Debugging : MonoBehaviour {

	[System.NonSerialized]
	public static object TEXT; 
	
	void Update () {
		guiText.text = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(TEXT, typeof(string));	
	}
	
	
}
