using UnityEngine;

[System.Serializable]
public class SpiderScript : MonoBehaviour {
	public int state;
}
