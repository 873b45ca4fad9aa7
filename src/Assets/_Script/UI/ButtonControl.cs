/*
 * Toggles MainCameraScript.CONTROL between 1 and 2 on click, saves it under "control" and shows
 * the matching label. Start loads the saved value, default 2, only when CONTROL is not 0. The
 * clicked texture reverts when the mouse is released.
 */
using UnityEngine;

[System.Serializable]
public class ButtonControl
	: MonoBehaviour
{
	public GUIText text;
	public Texture2D textureClicked;
	public Texture2D textureNormal;
	
	public void Start ()
	{
		if(MainCameraScript.CONTROL != 0)
		{
			MainCameraScript.CONTROL = PlayerPrefs.GetInt("control",2);
		}
		
		UpdateText();
	}
	
	public void UpdateText ()
	{
		if(MainCameraScript.CONTROL == 1)
			text.text = MyString.STRING70;
		else
			text.text = MyString.STRING71;
	}
	
	public void Update ()
	{
		if(Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition))
		{
			audio.Play();
			guiTexture.texture = textureClicked;
			SwapControl();
		}
		
		if(guiTexture.texture == textureClicked && Input.GetMouseButtonUp(0))
			guiTexture.texture = textureNormal;
	}
	
	public void SwapControl ()
	{
		if(MainCameraScript.CONTROL == 1)
			MainCameraScript.CONTROL = 2;
		else
			MainCameraScript.CONTROL = 1;
			
		PlayerPrefs.SetInt("control", MainCameraScript.CONTROL);
			
		// update text
		UpdateText();
	}
}
