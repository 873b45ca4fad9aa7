/*
 * Shows a fixed message panel with one button that loads the planet3 scene; on screens reporting
 * more than 300 dpi the skin is switched to bigFont first.
 */
using UnityEngine;

public class UnderConstructionController : MonoBehaviour
{
	public int step;
	public MainCameraScript mainCamera;
	public Transform player;
	public PlayerShootControl playerScript;
	public GUISkin skin;
	public Font bigFont;
	void Start ()
	{
		// Screen.dpi is 0 where Unity cannot read it, so such devices keep the skin's own font.
		if (Screen.dpi > 300) {
			skin.font = bigFont;
			skin.button.font = bigFont;
			skin.label.font = bigFont;
			skin.box.font = bigFont;
		}
	}

	void Update ()
	{
	}

	void OnGUI ()
	{
		if (step == 0)
			BuildInfo ();
	}

	void BuildInfo ()
	{
		GUI.skin = skin;
		int width = Screen.width - 10;
		int height = Screen.height - 10;
		float widthStart = Screen.width / 2;
		float heightStart = Screen.height / 2;
		int widthHave = width / 2;
		int heightHave = height / 2;
		GUI.BeginGroup (new Rect (widthStart - widthHave, heightStart - heightHave, width, height));
		GUI.Box (new Rect (0, 30, width, height), "Under construction !!");
		Vector2 buttonSize = GUI.skin.button.CalcSize (new GUIContent (MyString.STRING14));
		float buttonWidth = buttonSize.x * 1.5f;
		float buttonHeight = buttonSize.y * 2;
		// step is never changed here, so the panel stays up until the scene load replaces it.
		if (GUI.Button (new Rect (widthHave - buttonWidth / 2, height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14))
			Application.LoadLevel ("planet3");
		GUI.EndGroup ();
	}
}
