/*
 * Draws a screen-sized group with one 100×100 button; pressing it loads the scene named planet1.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectMenu : MonoBehaviour {

	public GUISkin skin;

	/// <summary>
	/// Private and never changed here, so OnGUI draws the button on every GUI pass.
	/// </summary>
	int step=0;

	void OnGUI () {
		if (step==0) BuildInfo();
	}
	
	void BuildInfo() {
		GUI.skin = skin;
		//Main Frame		
		int width = Screen.width-10;
		int height = Screen.height-10;
		float left = Screen.width/2;
		float top = Screen.height/2;
		int wWidth = width/2;
		int wHeight = height/2;
		GUI.BeginGroup (new Rect (left-wWidth, top-wHeight, width, height));

		if (GUI.Button (new 
			Rect(wWidth-50, height-120, 100, 100), MyString.STRING14)) {			
			Application.LoadLevel("planet1");
		}			
		
		GUI.EndGroup ();
	}
	
	void BuildInfoDemo() {
		GUI.skin = skin;
		//Main Frame		
		int width = Screen.width-10;
		int height = Screen.height-10;
		float left = Screen.width/2;
		float top = Screen.height/2;
		int wWidth = width/2;
		int wHeight = height/2;
		GUI.BeginGroup (new Rect (left-wWidth, top-wHeight, width, height));
		
		GUI.Box(new Rect(0, 30, width, height), "Under construction ...");
		
		if (GUI.Button (new 
			Rect(wWidth-50, height-120, 100, 100), "OK!")) {			
			Application.LoadLevel("planet2");
		}
		
		GUI.EndGroup ();
	}
	
	
}
