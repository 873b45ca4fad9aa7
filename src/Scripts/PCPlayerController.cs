using UnityEngine;

[System.Serializable]
public class PCPlayerController : MonoBehaviour {
	public virtual bool IsGrounded () {
		return false;
	}
}
