using UnityEngine;

[System.Serializable]
public class MobilePlayerController : MonoBehaviour {
	public virtual bool IsGrounded () {
		return false;
	}
}
