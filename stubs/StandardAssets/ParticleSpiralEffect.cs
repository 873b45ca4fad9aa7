// Stand-in for the ParticleSpiralEffect script of Unity's standard assets (not available here): written from its callers.
using UnityEngine;

[System.Serializable]
public class ParticleSpiralEffect : MonoBehaviour {
	public float spawnRate = 1;
}
