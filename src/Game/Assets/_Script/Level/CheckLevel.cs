/*
 * Reads the saved integer stored under level, defaulting to 0.
 */
using UnityEngine;

[System.Serializable]
public class CheckLevel
	: MonoBehaviour
{
	public string level;
	
	public void Start ()
	{
		var lastLevel = PlayerPrefs.GetInt(level, 0);
	}
}
