/*
 * Runs a scripted tutorial level as a step machine in Update. It first gates wall1 as the player
 * crosses after ball1 is gone. It then releases balls in waves by giving them a z speed, waits
 * until each wave has been destroyed, and finally eases four pieces of scenery into place one
 * after another. OnGUI draws the opening tip only while step is 0, and its button sets
 * mainCamera.start and moves step to 1.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial3 : MonoBehaviour {
	private int step;
	public GUISkin skin;
	public Transform player;
	public MainCameraScript mainCamera;
	public BallUpdate ball1;
	public BallUpdate ball2;
	public BallUpdate ball3;
	public BallUpdate ball4;
	public BallUpdate ball5;
	public BallUpdate ball6;
	public BallUpdate ball7;
	public BallUpdate ball8;
	public BallUpdate ball9;
	public BallUpdate ball10;
	public float wallSpeed;
	public float endWallSpeed;
	public Transform wall1;
	public Vector3 wall1Open;
	public Vector3 wall1Close;
	public Transform wall2;
	public Vector3 wall2Pos;
	public Transform wall3;
	public Vector3 wall3Pos;
	public Transform land1;
	public Vector3 land1Pos;
	public Transform wall4;
	public Vector3 wall4Pos;

	public virtual void Awake() {
		step = 0;
		int fontSize = (int)(Screen.height * 0.04f);
		skin.button.fontSize = fontSize;
		skin.label.fontSize = fontSize;
		skin.box.fontSize = fontSize;
	}
	public virtual void Update() {
		if (player == null) return;
		// Step 15 is terminal; nothing in Update runs after it.
		if (step >= 15) return;
		// This branch also runs at step 0, so moving to z < -4 sets step 1 and hides the tip even
		// without the button.
		if (step < 2) {
			if (ball1 == null) {
				// Between z -4 and -3.5 the wall does not move. Past -3.5 it closes, and step 2 is
				// reached once the wall is within 0.2 units of its closed position.
				if (player.position.z < -4) {
					// Each frame this Lerp moves a fraction of the remaining distance. At 60 fps
					// with wallSpeed 5 that is about 8%, so the wall never lands exactly on its
					// target, which is why the distance thresholds are used.
					wall1.position = Vector3.Lerp(wall1.position, wall1Open, Time.deltaTime * wallSpeed);
					step = 1;
				} else if (player.position.z > -3.5f) {
					wall1.position = Vector3.Lerp(wall1.position, wall1Close, Time.deltaTime * wallSpeed);
					if (Vector3.Distance(wall1.position, wall1Close) < 0.2f) {
						step = 2;
					}
				}
			}
		} else if (step < 4) {
			// Each wave sets its speeds on the first frame of the stage and moves to an odd step,
			// then waits for its balls to compare equal to null once destroyed. A ball that is
			// already gone skips the wave.
			if (ball2 != null) {
				if (step == 2) {
					ball2.currentSpeed.z = 0.5f;
					step = 3;
				}
			} else {
				step = 4;
			}
		} else if (step < 6) {
			if (ball3 != null) {
				if (step == 4) {
					ball3.currentSpeed.z = -0.5f;
					step = 5;
				}
			} else {
				step = 6;
			}
		} else if (step < 8) {
			if (step == 6) {
				if (ball4 != null) ball4.currentSpeed.z = -0.5f;
				if (ball5 != null) ball5.currentSpeed.z = 0.5f;
				step = 7;
			} else if (ball4 == null && ball5 == null) {
				step = 8;
			}
		} else if (step < 10) {
			if (step == 8) {
				if (ball6 != null) ball6.currentSpeed.z = -0.5f;
				if (ball7 != null) ball7.currentSpeed.z = -0.5f;
				if (ball8 != null) ball8.currentSpeed.z = 0.5f;
				if (ball9 != null) ball9.currentSpeed.z = -0.5f;
				if (ball10 != null) ball10.currentSpeed.z = 0.5f;
				step = 9;
			} else if (ball6 == null && ball7 == null && ball8 == null && ball9 == null && ball10 == null) {
				step = 10;
			}
		} else if (step >= 10) {
			// Each case eases one object and moves on once it is close enough; case 13 jumps
			// straight to 15.
			switch (step) {
				case 10:
					wall2.position = Vector3.Lerp(wall2.position, wall2Pos, Time.deltaTime * endWallSpeed);
					if (Vector3.Distance(wall2.position, wall2Pos) < 0.05f) {
						step = 11;
					}
					break;
				case 11:
					wall3.position = Vector3.Lerp(wall3.position, wall3Pos, Time.deltaTime * endWallSpeed);
					if (Vector3.Distance(wall3.position, wall3Pos) < 0.03f) {
						step = 12;
					}
					break;
				case 12:
					land1.position = Vector3.Lerp(land1.position, land1Pos, Time.deltaTime * endWallSpeed);
					if (Vector3.Distance(land1.position, land1Pos) < 0.03f) {
						step = 13;
					}
					break;
				case 13:
					wall4.position = Vector3.Lerp(wall4.position, wall4Pos, Time.deltaTime * endWallSpeed);
					if (Vector3.Distance(wall4.position, wall4Pos) < 0.03f) {
						step = 15;
					}
					break;
			}
		}
	}
	public virtual void OnGUI() {
		if (step == 0) {
			GUI.skin = skin;
			BuildTips();
		}
	}
	public virtual void BuildTips() {
		int boxWidth = Screen.width - 10;
		int boxHeight = Screen.height - 10;
		float centerX = Screen.width / 2;
		float centerY = Screen.height / 2;
		int halfWidth = boxWidth / 2;
		int halfHeight = boxHeight / 2;
		Rect screenRect = new Rect(centerX - halfWidth, centerY - halfHeight, boxWidth, boxHeight);
		GUI.BeginGroup(screenRect);
		GUI.Box(new Rect(0, 30, boxWidth, boxHeight), MyString.STRING15);
		Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float width = buttonSize.x * 1.5f;
		float height = buttonSize.y * 2;
		if (GUI.Button(new Rect(halfWidth - width / 2, boxHeight - height - 20, width, height), MyString.STRING14)) {
			mainCamera.start = true;
			step = 1;
		}
		GUI.EndGroup();
	}
	/// <summary>
	/// These defaults hold only until Unity applies serialized inspector values, which override
	/// them.
	/// </summary>
	public Tutorial3() {
		wallSpeed = 5;
		endWallSpeed = 1;
	}
}
