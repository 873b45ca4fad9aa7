/*
 * Shows a label followed by the saved "score" preference, or 0 if none, in this object's GUIText
 * at start.
 */
using System;



using UnityEngine;


[Serializable]
public class TotalScore : MonoBehaviour
{
	public virtual void Start()
	{
		guiText.text = MyString.STRING87 + PlayerPrefs.GetInt("score", 0).ToString();
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
		new RequireComponent(typeof(GUIText));
	}
}
