using UnityEngine;

// marks the balls of the first tutorial
[System.Serializable]
public class BallTutorial : MonoBehaviour {
}
