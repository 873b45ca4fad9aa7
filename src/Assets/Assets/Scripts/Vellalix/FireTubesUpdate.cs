/*
 * Cycles three flame tubes on and off without end, blending their color across each phase, playing
 * sound while lit and damaging the player once per lit phase. ChangeValue flips isActive at the
 * start of each phase, so tubes set inactive begin with a lit phase.
 */
using UnityEngine;
using System.Collections;

public class FireTubesUpdate : MonoBehaviour {
	public bool isActive;
	public ParticleEmitter flame1;
	public ParticleEmitter flame2;
	public ParticleEmitter flame3;
	public GameObject tube1;
	public GameObject tube2;
	public GameObject tube3;
	public float onDuration;
	public float offDuration;
	public Color startTubeColor;
	public Color endTubeColor;
	private bool playerWasHit;
	public Transform explosion;
	public virtual void Start() {
		if (!isActive) {
			flame1.emit = false;
			flame2.emit = false;
			flame3.emit = false;
			tube1.renderer.material.color = endTubeColor;
		tube2.renderer.material.color = endTubeColor;
		tube3.renderer.material.color = endTubeColor;
		StartCoroutine(ChangeValue());
		} else
			StartCoroutine(ChangeValue());
		playerWasHit = false;
	}
	public virtual void SetFlame (bool val) {
		flame1.emit = val;
		flame2.emit = val;
		flame3.emit = val;
		isActive = val;
		if (!val)
			playerWasHit = false;
	}
	public virtual void Update() {
		if (isActive) {
			if (!audio.isPlaying)
				audio.Play();
		} else
			audio.Stop();
	}
	public virtual IEnumerator ChangeValue() {
		while (true) {
			// Pointintime will be used to blend the states of colors
			var pointInTime = 0.0f;

			isActive = !isActive;
			SetFlame(isActive);
			Color start, end;
			float duration;
			if (isActive) {
				start = startTubeColor;
				end = endTubeColor;
				duration = onDuration;
			}
			else {
				start = endTubeColor;
				end = startTubeColor;
				duration = offDuration;
			}

			while (pointInTime <= duration) {
				// Lit phases blend startTubeColor to endTubeColor over onDuration, unlit ones
				// blend back over offDuration; yield return 0 waits one frame per step.
				Color res = (Color)Vector4.Lerp(start, end, pointInTime / duration);
				pointInTime += Time.deltaTime;
				tube1.renderer.material.color = res;
				tube2.renderer.material.color = res;
				tube3.renderer.material.color = res;
				yield return 0;
			}
		}
	}
	public virtual void OnTriggerStay(Collider other) {
		// playerWasHit limits damage to one hit per lit phase; SetFlame(false) clears it.
		if (other.tag == "Player" && isActive && !playerWasHit) {
			Debug.Log("Player Hit The flame");
			playerWasHit = true;
			Vector3 pos = other.transform.position;
			pos.y += 0.1f;
			// The explosion appears on this trigger's bounds at the point closest to just above
			// the player.
			Instantiate(explosion, collider.ClosestPointOnBounds(pos), transform.rotation);
			other.SendMessage("IsHit", 1);
		}
	}
}
