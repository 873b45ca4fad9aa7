/*
 * While landFall is set, the object sinks 5 units per second along y, frame by frame.
 */
using UnityEngine;

[System.Serializable]
public class LandFalling : MonoBehaviour {
	public bool landFall;

	public virtual void Update () {
		if (landFall) {
			Vector3 position = transform.position;
			position.y -= 5 * Time.deltaTime;
			transform.position = position;
		}
	}
}
