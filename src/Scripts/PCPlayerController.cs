/*
 * Each frame, passes the Horizontal axis and the Jump button, both as just pressed and as held, to
 * Move.
 */
using UnityEngine;

[System.Serializable]
public class PCPlayerController : PlayerController {
	public virtual void Update () {
		Move(Input.GetAxis("Horizontal"), Input.GetButtonDown("Jump"), Input.GetButton("Jump"));
	}
}
