/*
 * Loops a GUITexture's inset linearly from start to the position it had when AdjustAnimation last
 * ran, over time seconds. Code that moves the texture must call AdjustAnimation again, as
 * Tutorial1.Init does, so that end is recorded anew.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class VectorAnimation : MonoBehaviour {
	public Vector2 start;
	public float time;
	public Color color;
	private Vector2 end;
	private float currentTime;

	public virtual void Start() {
		AdjustAnimation();
	}
	public virtual void AdjustAnimation() {
		end.x = guiTexture.pixelInset.x;
		end.y = guiTexture.pixelInset.y;
		currentTime = 0;
		guiTexture.color = color;
	}
	public virtual void Update() {
		Rect inset = guiTexture.pixelInset;
		// With start 250, end 200, time 1 and currentTime 0.5, x comes out at 225.
		inset.x = start.x + (end.x - start.x) * currentTime / time;
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.y = start.y + (end.y - start.y) * currentTime / time;
		guiTexture.pixelInset = inset;
		// The clamp holds currentTime at exactly time for one frame, which draws the end position;
		// the next frame resets it to 0 and the arrow jumps back to start.
		if (currentTime < time) currentTime += Time.deltaTime;
		else currentTime = 0;
		if (currentTime > time) currentTime = time;
	}
}
