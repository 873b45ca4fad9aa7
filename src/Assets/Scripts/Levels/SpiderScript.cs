/*
 * Moves an enemy, once its state is 1, along z toward the object tagged Player at speed units per
 * second, and sends IsHit with 1 to a Player that enters its trigger. IsHit calls from others take
 * away health; at zero health it spawns explosion, destroys itself and adds score to Score.SCORE.
 * A LineRenderer on the same object, if there is one, shows the remaining health.
 */
using UnityEngine;

[System.Serializable]
public class SpiderScript : MonoBehaviour {
	public int state;
	public float speed;
	public float health;
	public int score;
	public Transform explosion;
	public Transform player;
	private float fullHealth;
	private LineRenderer lineRenderer;
	private float healthBar;
	
	public SpiderScript () {
		speed = 0.5f;
		health = 3;
		score = 15;
		healthBar = 0.2f;
	}
	
	public virtual void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		lineRenderer = (LineRenderer)gameObject.GetComponent("LineRenderer");
		if(lineRenderer != null) fullHealth = health;
	}
	
	public virtual void Update () {
		if(state == 1 && player != null) {
			Vector3 position = transform.position;
			position.z = Mathf.MoveTowards(position.z, player.position.z, speed * Time.deltaTime);
			transform.position = position;
		}
	}
	
	public virtual void OnTriggerEnter (Collider otherObject) {
		if(state == 1 && otherObject.tag == "Player") {
			otherObject.SendMessage("IsHit", 1);
		}
	}
	
	public virtual void IsHit (float damage) {
		if(health > 0) {
			health -= damage;
			UpdateHealthBar();
			if(health <= 0) {
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(gameObject);
				Score.SCORE += score;
			}
		}
	}
	
	public virtual void UpdateHealthBar () {
		if(lineRenderer != null) {
			// With health 2 of 3, newLength is 0.2 * 2 / 3 ≈ 0.133, so the bar runs from z 0.133
			// to z -0.133.
			float newLength = healthBar * health / fullHealth;
			lineRenderer.SetPosition(0, new Vector3(0, 0.3f, newLength));
			lineRenderer.SetPosition(1, new Vector3(0, 0.3f, 0 - newLength));
		}
	}
}
