// Stand-in for the Joystick script of Unity's mobile standard assets (not available here): written from its callers.
using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour {
	public Vector2 position;	//the touch from the pad's centre, -1..1 on each axis
	private int finger = -1;

	//the pad has been laid out: forget any touch
	public virtual void Initialize () {
		finger = -1;
		position = Vector2.zero;
	}

	public virtual bool IsFingerDown () {
		return finger != -1;
	}

	public virtual void Update () {
		Rect pad = guiTexture.GetScreenRect();
		bool held = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			if (finger == -1 && t.phase == TouchPhase.Began && guiTexture.HitTest(t.position)) finger = t.fingerId;
			if (t.fingerId == finger && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) {
				held = true;
				position.x = Mathf.Clamp((t.position.x - pad.x) / pad.width * 2 - 1, -1, 1);
				position.y = Mathf.Clamp((t.position.y - pad.y) / pad.height * 2 - 1, -1, 1);
			}
		}
		if (!held) Initialize();
	}
}
