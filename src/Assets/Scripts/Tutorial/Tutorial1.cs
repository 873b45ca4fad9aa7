/*
 * Runs a step-by-step tutorial prompt over the game screen. Start caches the main camera script
 * and calls Init, which sizes the two corner textures, places the two animated arrows beside them
 * and scales the skin fonts to the screen height. Each OnGUI pass draws one full-screen group
 * whose content depends on step. Its buttons advance step, destroy hint objects and set or clear
 * mainCamera.start. Step 5 moves on by itself once Score.SCORE reaches 4, while this class never
 * changes step from 2 or 3. CreateBalls sets up the ball object and spawns four copies around the
 * player.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial1 : MonoBehaviour {
	public GUISkin skin;
	/// <summary>
	/// Stage read by BuildWinPrompt: 0 through 6 each draw their own content, and any other value
	/// draws only the empty group.
	/// </summary>
	public int step;
	public GameObject arrow;
	public GameObject rectangle;
	public GameObject arrow2;
	public GameObject arrow3;
	public GameObject rectangle2;
	public GameObject ball;
	public GameObject player;
	public GameObject portal3;
	public GUITexture texRight;
	public GUITexture texLeft;
	private MainCameraScript mainCamera;
	public VectorAnimation anim2;
	public GUITexture tex2;
	public VectorAnimation anim3;
	public GUITexture tex3;
	public Font bigFont;

	public virtual void Start() {
		mainCamera = (MainCameraScript)GameObject.FindWithTag("MainCamera").GetComponent("MainCameraScript");
		Init();
	}
	public virtual void Init() {
		// Runs first because the arrow placement below reads the new widths of texLeft and
		// texRight.
		ResizeTextures();
		anim2 = (VectorAnimation)arrow2.GetComponent("VectorAnimation");
		tex2 = (GUITexture)arrow2.GetComponent("GUITexture");
		// pixelInset is a struct, so it is copied, edited and assigned back; writing to the
		// property's field directly would change nothing.
		Rect inset2 = tex2.pixelInset;
		inset2.x = texLeft.pixelInset.width;
		tex2.pixelInset = inset2;
		// Arrow2 sits just right of the left texture, and its animation starts 50 px further
		// right. For example, at a width of 800 the texture is 200 wide, so the arrow rests at x
		// 200 and slides in from 250; AdjustAnimation then records 200 as the end.
		anim2.start.x = tex2.pixelInset.x + 50;
		anim2.AdjustAnimation();
		anim3 = (VectorAnimation)arrow.GetComponent("VectorAnimation");
		tex3 = (GUITexture)arrow.GetComponent("GUITexture");
		Rect inset3 = tex3.pixelInset;
		// Mirrors arrow2 with an extra 64 px gap: at a width of 800 the arrow rests at -264 and
		// starts from -314, so it slides toward the right texture.
		inset3.x = -texRight.pixelInset.width - 64;
		tex3.pixelInset = inset3;
		anim3.start.x = tex3.pixelInset.x - 50;
		anim3.AdjustAnimation();
		// Fonts are 4% of screen height, truncated: a height of 720 gives 28.
		int fontSize = (int)(Screen.height * 0.04f);
		skin.button.fontSize = fontSize;
		skin.label.fontSize = fontSize;
		skin.box.fontSize = fontSize;
	}
	public virtual void ResizeTextures() {
		// Integer division, so a width of 1366 gives 341.
		int quarterWidth = Screen.width / 4;
		int quarterHeight = Screen.height / 4;
		Rect rightInset = texRight.pixelInset;
		// A negative x equal to the width makes the texture extend leftward from its anchor by
		// exactly its own width.
		rightInset.x = -quarterWidth;
		texRight.pixelInset = rightInset;
		rightInset = texRight.pixelInset;
		rightInset.width = quarterWidth;
		texRight.pixelInset = rightInset;
		rightInset = texRight.pixelInset;
		rightInset.height = quarterHeight;
		texRight.pixelInset = rightInset;
		Rect leftInset = texLeft.pixelInset;
		leftInset.width = quarterWidth;
		texLeft.pixelInset = leftInset;
		leftInset = texLeft.pixelInset;
		leftInset.height = quarterHeight;
		texLeft.pixelInset = leftInset;
	}
	public virtual void OnGUI() {
		GUI.skin = skin;
		// This writes bigFont into the skin asset itself, so the change outlasts this frame.
		if (Screen.dpi > 300) {
			GUI.skin.font = bigFont;
			GUI.skin.button.font = bigFont;
			GUI.skin.label.font = bigFont;
		}
		BuildWinPrompt();
	}
	public virtual void BuildWinPrompt() {
		int boxWidth = Screen.width - 10;
		int boxHeight = Screen.height - 10;
		// Screen.width / 2 divides as integers before the result becomes a float.
		float centerX = Screen.width / 2;
		float centerY = Screen.height / 2;
		int halfWidth = boxWidth / 2;
		int halfHeight = boxHeight / 2;
		// The group leaves a 5 px margin on each side; an 800x600 screen gives (5, 5, 790, 590).
		Rect screenRect = new Rect(centerX - halfWidth, centerY - halfHeight, boxWidth, boxHeight);
		GUI.BeginGroup(screenRect);
		if (step == 0) {
			string text = MyString.STRING1;
			if (MainCameraScript.CONTROL == 2) {
				text = MyString.STRING2 + text;
			}
			GUI.Box(new Rect(0, 0, boxWidth, boxHeight), MyString.STRING3 + text + MyString.STRING4);
			// Each prompt button is 1.5 times the text width and twice its height, centred
			// horizontally and placed 20 px above the bottom of the group.
			Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING10));
			float width = buttonSize.x * 1.5f;
			float height = buttonSize.y * 2;
			if (GUI.Button(new Rect(halfWidth - width / 2, boxHeight - height - 20, width, height), MyString.STRING10)) {
				step++;
			}
		} else if (step == 1) {
			GUI.Box(new Rect(0, 0, boxWidth, boxHeight), MyString.STRING5);
			Vector2 buttonSize2 = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
			float width2 = buttonSize2.x * 1.5f;
			float height2 = buttonSize2.y * 2;
			if (GUI.Button(new Rect(halfWidth - width2 / 2, boxHeight - height2 - 20, width2, height2), MyString.STRING14)) {
				// These four hints go once the intro is over; arrow3 is kept because step 4 shows
				// it.
				UnityEngine.Object.Destroy(arrow);
				UnityEngine.Object.Destroy(rectangle);
				UnityEngine.Object.Destroy(arrow2);
				UnityEngine.Object.Destroy(rectangle2);
				step++;
				mainCamera.start = true;
			}
		} else if (step == 2) GUI.Label(new Rect(0, centerY / 2, boxWidth, boxHeight), MyString.STRING6);
		else if (step == 3) {
			string suffix = MyString.STRING7;
			if (MainCameraScript.CONTROL != 2) suffix = string.Empty;
			GUI.Label(new Rect(0, 0, boxWidth, boxHeight), MyString.STRING8 + suffix);
		} else if (step == 4) {
			// These lines run on every frame that step stays at 4, not only once.
			mainCamera.start = false;
			arrow3.guiTexture.enabled = true;
			GUI.Box(new Rect(0, 40, boxWidth, boxHeight), MyString.STRING9);
			Vector2 buttonSize3 = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING10));
			float width3 = buttonSize3.x * 1.5f;
			float height3 = buttonSize3.y * 2;
			if (GUI.Button(new Rect(halfWidth - width3 / 2, boxHeight - height3 - 20, width3, height3), MyString.STRING10)) {
				// The balls spawn before step advances, so the button can trigger CreateBalls only
				// once.
				CreateBalls();
				UnityEngine.Object.Destroy(arrow3);
				step++;
				mainCamera.start = true;
			}
		} else if (step == 5) {
			GUI.Label(new Rect(0, 0, boxWidth, centerY), MyString.STRING11);
			if (Score.SCORE >= 4) step = 6;
		} else if (step == 6) {
			mainCamera.start = false;
			portal3.active = true;
			// A time scale of 0 freezes time-scaled movement while this box shows, and the OK
			// button restores it to 1.
			Time.timeScale = 0;
			GUI.Box(new Rect(0, 0, boxWidth, boxHeight), MyString.STRING12);
			Vector2 buttonSize4 = GUI.skin.button.CalcSize(new GUIContent("OK!"));
			float width4 = buttonSize4.x * 1.5f;
			float height4 = buttonSize4.y * 2;
			if (GUI.Button(new Rect(halfWidth - width4 / 2, boxHeight - height4 - 20, width4, height4), "OK!")) {
				Time.timeScale = 1;
				step = 7;
				mainCamera.start = true;
			}
		}
		GUI.EndGroup();
	}
	public virtual void CreateBalls() {
		// The settings and the added BallTutorial component are applied to the ball object itself
		// before it is copied, so every clone inherits them.
		BallUpdate ballUpdate = (BallUpdate)ball.GetComponent("BallUpdate");
		ballUpdate.applyGravity = false;
		ballUpdate.currentSpeed = new Vector3(0, 0, 0);
		ballUpdate.lifeTime = 9999;
		ballUpdate.score = 1;
		ball.AddComponent("BallTutorial");
		// Four clones are placed relative to the player: two at height 0.2 and z ±2, and two at
		// height 1 and z ±1, all with this object's rotation.
		Instantiate(ball, player.transform.position + new Vector3(0, 0.2f, -2), transform.rotation);
		Instantiate(ball, player.transform.position + new Vector3(0, 0.2f, 2), transform.rotation);
		Instantiate(ball, player.transform.position + new Vector3(0, 1, -1), transform.rotation);
		Instantiate(ball, player.transform.position + new Vector3(0, 1, 1), transform.rotation);
	}
}
