// Stand-in for the Joystick script of Unity's mobile standard assets (not available here): written from its callers.
using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour {
	public virtual void Initialize () {
	}
}
