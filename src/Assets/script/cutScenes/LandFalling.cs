using UnityEngine;

[System.Serializable]
public class LandFalling : MonoBehaviour {
	public bool landFall;
}
