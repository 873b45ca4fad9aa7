/*
 * Spins its object about the local Y axis at `speed` degrees per second.
 */
using UnityEngine;

public class Planet : MonoBehaviour {
	public float speed;
	void Update () {
		this.transform.Rotate (0, Time.deltaTime*speed, 0);
	}
}
