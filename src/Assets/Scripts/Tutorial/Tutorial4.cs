/*
 * Runs a tutorial step machine: Update calls one handler per step, and OnGUI draws prompts only at
 * steps 0 and 2. Step 0 slides arrow1 leftward in a loop and keeps setting switchWeapon.weapon2
 * from GetRocketProperties(0) until the button destroys arrow1. Step 1 waits for
 * WeaponSwitcher.WEAPON to be 2, and step 2 waits for both balls to be destroyed. Step 3 eases
 * wall1 and waits until no Enemy-tagged object remains. Step 4 eases land1 and carries the portal
 * with it, with no step after it.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial4 : MonoBehaviour {
	private int step;
	public GUISkin skin;
	public Transform player;
	public MainCameraScript mainCamera;
	public GUITexture arrow1;
	public int arrow1XEnd;
	public float arrowSpeed;
	public Transform ball1;
	public Transform ball2;
	public Transform wall1;
	public Vector3 wall1Pos;
	public Transform land1;
	public Vector3 land1Pos;
	public Transform portal;
	public WeaponSwitcher switchWeapon;
	private int arrow1XStart;

	public virtual void Awake() {
		step = 0;
		// Replaces the constructor's 90 with the arrow's actual starting x, so the loop resets to
		// where the arrow was placed.
		arrow1XStart = (int)arrow1.pixelInset.x;
		int fontSize = (int)(Screen.height * 0.04f);
		skin.button.fontSize = fontSize;
		skin.label.fontSize = fontSize;
		skin.box.fontSize = fontSize;
	}
	public virtual void Update() {
		switch (step) {
			case 0:
				UpdateStep0();
				break;
			case 1:
				UpdateStep1();
				break;
			case 2:
				UpdateStep2();
				break;
			case 3:
				UpdateStep3();
				break;
			case 4:
				UpdateStep4();
				break;
		}
	}
	public virtual void UpdateStep4() {
		Vector3 oldPos = land1.position;
		land1.position = Vector3.Lerp(land1.position, land1Pos, 3 * Time.deltaTime);
		// The portal moves by the same amount as land1 this frame, so it stays in place on the
		// moving land.
		portal.position += land1.position - oldPos;
	}
	public virtual void UpdateStep3() {
		wall1.position = Vector3.Lerp(wall1.position, wall1Pos, 5 * Time.deltaTime);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// FindGameObjectsWithTag returns an empty array when nothing matches, and either result
		// moves to step 4.
		if (enemies == null) {
			step = 4;
		} else if (enemies.Length == 0) {
			step = 4;
		}
	}
	public virtual void UpdateStep2() {
		if (ball1 == null && ball2 == null) {
			step = 3;
		}
	}
	public virtual void UpdateStep1() {
		if (WeaponSwitcher.WEAPON == 2) {
			step = 2;
		}
	}
	public virtual void UpdateStep0() {
		if (arrow1 != null) {
			Rect inset = arrow1.pixelInset;
			// With speed 15, a start of 90 and an end of 60, the arrow travels 30 px in about 2
			// seconds and then snaps back to the start.
			inset.x -= arrowSpeed * Time.deltaTime;
			arrow1.pixelInset = inset;
			if (arrow1.pixelInset.x < arrow1XEnd) {
				Rect resetInset = arrow1.pixelInset;
				resetInset.x = arrow1XStart;
				arrow1.pixelInset = resetInset;
			}
			// This assignment repeats every frame until the step 0 button destroys arrow1.
			switchWeapon.weapon2 = switchWeapon.GetRocketProperties(0);
		}
	}
	public virtual void OnGUI() {
		GUI.skin = skin;
		switch (step) {
			case 0:
				UpdateStep0GUI();
				break;
			case 2:
				UpdateStep2GUI();
				break;
		}
	}
	public virtual void UpdateStep2GUI() {
		int boxWidth = Screen.width - 10;
		int boxHeight = Screen.height - 10;
		float centerX = Screen.width / 2;
		float centerY = Screen.height / 2;
		int halfWidth = boxWidth / 2;
		int halfHeight = boxHeight / 2;
		Rect screenRect = new Rect(centerX - halfWidth, centerY - halfHeight, boxWidth, boxHeight);
		GUI.BeginGroup(screenRect);
		// The alignment is saved and restored because the skin is shared with every other label
		// drawn from it.
		TextAnchor alignment = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(0, 0, boxWidth, boxHeight), MyString.STRING16);
		GUI.skin.label.alignment = alignment;
		GUI.EndGroup();
	}
	public virtual void UpdateStep0GUI() {
		int boxWidth = Screen.width - 10;
		int boxHeight = Screen.height - 10;
		float centerX = Screen.width / 2;
		float centerY = Screen.height / 2;
		int halfWidth = boxWidth / 2;
		int halfHeight = boxHeight / 2;
		Rect screenRect = new Rect(centerX - halfWidth, centerY - halfHeight, boxWidth, boxHeight);
		GUI.BeginGroup(screenRect);
		GUI.Box(new Rect(0, 30, boxWidth, boxHeight), MyString.STRING17);
		Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float width = buttonSize.x * 1.5f;
		float height = buttonSize.y * 2;
		if (GUI.Button(new Rect(halfWidth - width / 2, boxHeight - height - 20, width, height), MyString.STRING14)) {
			mainCamera.start = true;
			step = 1;
			UnityEngine.Object.Destroy(arrow1);
		}
		GUI.EndGroup();
	}
	public Tutorial4() {
		arrow1XEnd = 60;
		arrowSpeed = 15;
		arrow1XStart = 90;
	}
}
