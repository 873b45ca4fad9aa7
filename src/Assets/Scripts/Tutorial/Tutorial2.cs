/*
 * Shows one full-screen prompt with a single button, with fonts sized on Start to 4% of the screen
 * height. Pressing the button destroys this object, sets start on both this script and the camera
 * script, and turns on the score text.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial2 : MonoBehaviour {
	public GUISkin skin;
	public bool start;
	public MainCameraScript mainCamera;
	public GameObject guiScore;
	public Font bigFont;

	public virtual void Start() {
		int fontSize = (int)(Screen.height * 0.04f);
		skin.button.fontSize = fontSize;
		skin.label.fontSize = fontSize;
		skin.box.fontSize = fontSize;
	}
	public virtual void OnGUI() {
		GUI.skin = skin;
		int boxWidth = Screen.width - 10;
		int boxHeight = Screen.height - 10;
		float centerX = Screen.width / 2;
		float centerY = Screen.height / 2;
		int halfWidth = boxWidth / 2;
		int halfHeight = boxHeight / 2;
		Rect screenRect = new Rect(centerX - halfWidth, centerY - halfHeight, boxWidth, boxHeight);
		GUI.BeginGroup(screenRect);
		GUI.Box(new Rect(0, 0, boxWidth, boxHeight), MyString.STRING13);
		Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float width = buttonSize.x * 1.5f;
		float height = buttonSize.y * 2;
		if (GUI.Button(new Rect(halfWidth - width / 2, boxHeight - height - 20, width, height), MyString.STRING14)) {
			// Destroy takes effect at the end of the frame, so the lines that follow still run.
			UnityEngine.Object.Destroy(gameObject);
			start = true;
			mainCamera.start = true;
			guiScore.guiText.enabled = true;
		}
		GUI.EndGroup();
	}
	public virtual void Update() {
	}
}
