/*
 * Settings screen with two toggle buttons. One switches the control mode stored in
 * MainCameraScript.CONTROL between 1 and 2. The other switches the sound volume between 0 and 100.
 * Both values persist in PlayerPrefs, and each button's label is refreshed after every change.
 */
using UnityEngine;

[System.Serializable]
public class Setting : MonoBehaviour{
	public Color colorNormal;
	public Color colorClicked;
	
	public GUITexture buttonControl;
	public GUITexture buttonSounds;
	public GUIText textControl;
	public GUIText textSounds;
	
	public virtual void Start () {
		// Overrides any inspector value with the button's current tint, so this becomes the colour
		// restored on mouse release.
		colorNormal=buttonControl.color;

		// When CONTROL is 0 it is left as it is. Otherwise it is reloaded from prefs, defaulting
		// to 2.
		if (MainCameraScript.CONTROL!=0) {
			MainCameraScript.CONTROL=PlayerPrefs.GetInt("control",2);
		}
		
		UpdateControlText();
		// Volume is stored as 0 to 100 and applied as a fraction, e.g. 100 gives 1.0.
		AudioListener.volume=PlayerPrefs.GetInt("sounds",100)/100f;
		UpdateSoundsText(PlayerPrefs.GetInt("sounds",100));
	}
	
	public virtual void Update (){
		if (Input.GetMouseButtonDown(0)) {
			if (buttonControl.HitTest(Input.mousePosition)) {
				((AudioSource)GetComponent(typeof(AudioSource))).Play();
				buttonControl.color=colorClicked;
				UpdateControl();
			}else if (buttonSounds.HitTest(Input.mousePosition)) {
				((AudioSource)GetComponent(typeof(AudioSource))).Play();
				buttonSounds.color=colorClicked;
				UpdateSounds();
			}
		}else if (Input.GetMouseButtonUp(0)) {
			buttonControl.color=colorNormal;
			buttonSounds.color=colorNormal;
		}
	}
	
	public virtual void UpdateControl (){
		// Any value other than 2, including 0, becomes 2.
		if (MainCameraScript.CONTROL==2) {
			MainCameraScript.CONTROL=1;
		}else {
			MainCameraScript.CONTROL=2;
		}
		PlayerPrefs.SetInt("control",MainCameraScript.CONTROL);
		UpdateControlText();
	}
	
	public virtual void UpdateControlText (){
		if (MainCameraScript.CONTROL==1) {
			textControl.text=MyString.STRING83;
		}else {
			textControl.text=MyString.STRING84;
		}
	}
	
	public virtual void UpdateSounds (){
		int sounds=PlayerPrefs.GetInt("sounds",100);
		// Any nonzero saved volume, e.g. 50, becomes 0.
		if (sounds==0) {
			sounds=100;
		}else {
			sounds=0;
		}
		AudioListener.volume=sounds/100f;
		PlayerPrefs.SetInt("sounds",sounds);
		UpdateSoundsText(sounds);
	}
	
	public virtual void UpdateSoundsText (int sounds){
		if (sounds==0) {
			textSounds.text=MyString.STRING85;
		}else {
			textSounds.text=MyString.STRING86;
		}
	}
	
	public virtual void Main (){
	}
}
