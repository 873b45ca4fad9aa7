using UnityEngine;

[System.Serializable]
public class MobilePlayerController : PlayerController {
	private Joystick leftPad;
	private Joystick rightPad;
	private GUITexture leftJump;
	private GUITexture rightJump;
	private bool jumpHeld;

	public override void Start () {
		base.Start();
		leftPad = (Joystick)GameObject.Find("Left Pad").GetComponent("Joystick");
		rightPad = (Joystick)GameObject.Find("Right Pad").GetComponent("Joystick");
		leftJump = GameObject.Find("Left Jump").guiTexture;
		rightJump = GameObject.Find("Right Jump").guiTexture;
		//the slide pad jumps from its top side; the buttons have their own jump buttons
		leftJump.enabled = rightJump.enabled = MainCameraScript.CONTROL == 2;
	}

	public virtual void Update () {
		//only one pad is active: the one in use turns the other off
		leftPad.guiTexture.enabled = !rightPad.IsFingerDown();
		rightPad.guiTexture.enabled = !leftPad.IsFingerDown();
		Joystick pad = leftPad.IsFingerDown() ? leftPad : rightPad;

		float direction = pad.position.x;
		bool jump = pad.position.y > 0.5f;
		if (MainCameraScript.CONTROL == 2) {
			//the left and right buttons are the two halves of the pad
			if (direction != 0) direction = Mathf.Sign(direction);
			jump = Pressed(leftJump) || Pressed(rightJump);
		}
		Move(direction, jump && !jumpHeld, jump);
		jumpHeld = jump;
	}

	private bool Pressed (GUITexture button) {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			if (t.phase != TouchPhase.Ended && button.HitTest(t.position)) return true;
		}
		return false;
	}
}
