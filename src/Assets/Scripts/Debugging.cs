/*
 * Mirrors the static TEXT value into this object's GUIText every frame.
 */
using UnityEngine;

[System.Serializable]
public class Debugging : MonoBehaviour {

	[System.NonSerialized]
	public static object TEXT; 
	
	void Update () {
		guiText.text = TEXT == null ? null : TEXT.ToString();	
	}
	
	
}
