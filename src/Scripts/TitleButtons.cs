/*
 * A 3D title-screen button. Type 0 loads the world level on click. Type 1 toggles the control
 * scheme between 1 and 2, saves it in PlayerPrefs and relabels itself.
 */
using UnityEngine;

[System.Serializable]
public class TitleButtons : MonoBehaviour {
	public int type;
	private Color initColor;
	
	public TitleButtons () {
	}
	
	
	public virtual void Start () {
		initColor = renderer.material.color;
		if(type == 1) {
			// A CONTROL of 0 is kept. Any other value is replaced by the saved choice, or by 2 if
			// none is saved.
			if(MainCameraScript.CONTROL != 0) {
				MainCameraScript.CONTROL = PlayerPrefs.GetInt("control", 2);
			}
			UpdateText();
		}
		
	}
	
	public virtual void OnMouseDown () {
		renderer.material.color = new Color(0.5f, 0.2f, 0.2f);
		audio.Play();
		switch(type) {
			case 0:
				Application.LoadLevel( "world" );
				break;
			case 1:
				SwapControl();
				break;
		}
	}
	
	
	public virtual void OnMouseUp () {
		if(type != 0) renderer.material.color = initColor;
	}
	
	public virtual void SwapControl () {
		// Any value other than 1, including 0, becomes 1.
		if(MainCameraScript.CONTROL == 1) {
			MainCameraScript.CONTROL = 2;
		}else{
			MainCameraScript.CONTROL = 1;
		}
		PlayerPrefs.SetInt("control", MainCameraScript.CONTROL);
		UpdateText();
	}
	
	
	public virtual void UpdateText () {
		if(MainCameraScript.CONTROL == 1) {
			((TextMesh)GetComponent(typeof(TextMesh))).text = MyString.STRING70;
		}else{
			((TextMesh)GetComponent(typeof(TextMesh))).text = MyString.STRING71;
		}
	}
	public virtual void Main(){}
}
