/*
 * Drives a hovering enemy that follows the player along z and bombs them when lined up.
 * UpdateMovement switches between two states timed by delta. While tracking, the panel fades to
 * white and the shield recovers. While charging, the panel tints toward shootColor, the shield
 * fades, and after 2 seconds a BombLaserUpdate bomb drops. A charge is called off if the player
 * moves away during its first second. A second bomb follows one second after a finished charge.
 * IsHit only deals damage when the shield is weak, and it updates a LineRenderer health bar.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BaloonUpdate : MonoBehaviour {
	public GameObject panel;
	public Transform mesh;
	public Transform laser;
	public float speed;
	public int score;
	public float health;
	public Transform explosion;
	public Color shootColor;
	public Transform baloonShield;
	public float bombDistance;
	public bool isMoving;
	private LineRenderer shield;
	private Color colorShield;
	private bool dismissShield;
	private int shootCounter;
	private Transform player;
	private bool changeColor;
	private float delta;
	private float shieldAlpha;
	private LineRenderer lineRenderer;
	private bool animating;
	private float healthBar;
	private float fullHealth;
	
	public BaloonUpdate () {
		speed = 0.8f;
		score = 25;
		health = 8;
		bombDistance = 8.0f;
		isMoving = true;
		shieldAlpha = 1;
		healthBar = 0.4f;
	}
	
	public virtual void Start () {
		changeColor = false;
		shieldAlpha = 1;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		shield = (LineRenderer)baloonShield.GetComponent("LineRenderer");
		colorShield = panel.renderer.material.GetColor("_Color");
		lineRenderer = (LineRenderer)gameObject.GetComponent("LineRenderer");
		// fullHealth is captured only when a health bar exists; UpdateHealthBar divides by it
		// under the same condition.
		if(lineRenderer != null) fullHealth = health;
	}
	
	public virtual void Update () {
		if(player != null && isMoving) UpdateMovement();
		mesh.RotateAround(new Vector3(0, 1, 0), 1 * Time.deltaTime);
		baloonShield.RotateAround(new Vector3(1, 0, 0), 1 * Time.deltaTime);
	}
	
	public virtual void UpdateMovement () {
		delta += Time.deltaTime;
		if(changeColor) {
			var newColor = Color.Lerp(panel.renderer.material.color, shootColor, 1.5f * Time.deltaTime);
			panel.renderer.material.color = newColor;
			// During the first second of a charge, a player more than 0.25 away in z cancels it
			// and returns to tracking.
			if(delta < 1) {
				if(Mathf.Abs(player.position.z - transform.position.z) > 0.25f) {
					changeColor = false;
					delta = 0;
				}
			}
			else if(delta >= 2) {
				// shootCounter queues a follow-up bomb, which the tracking branch fires once delta
				// reaches 1 again.
				shootCounter = 1;
				delta = 0;
				Transform laserBomb = (Transform)Instantiate(laser, transform.position - Vector3.up * 0.5f, Quaternion.identity);
				BombLaserUpdate script = (BombLaserUpdate)laserBomb.GetComponent("BombLaserUpdate");
				// The spawned bomb's travel limit is replaced by bombDistance.
				script.maxDistance = bombDistance;
				changeColor = false;
			}
			if(shieldAlpha > 0) {
				// The shield begins fading after half a second of charging, one alpha unit per
				// second, so it is gone by 1.5 seconds.
				if(delta > 0.5f) shieldAlpha -= Time.deltaTime;
				if(shieldAlpha < 0 ) shieldAlpha = 0;
			}
		}
		else {
			var newColor = Color.Lerp(panel.renderer.material.color, Color.white, 1.5f * Time.deltaTime);
			panel.renderer.material.color = newColor;
			
			Vector3 position = transform.position;
			if(player.position.z < transform.position.z) position.z -= speed * Time.deltaTime;
			else position.z += speed * Time.deltaTime;
			transform.position = position;
			// A charge starts only after at least 2 seconds of tracking with the player within 0.2
			// in z.
			if(delta >= 2 && (Mathf.Abs(player.position.z - transform.position.z) < 0.2f)) {
				changeColor = true;
				delta = 0;
			}
			if(shootCounter == 1 && delta >= 1) {
				shootCounter = 0;
				Transform laserBomb = (Transform)Instantiate(laser, transform.position - Vector3.up * 0.5f, Quaternion.identity);
				BombLaserUpdate script = (BombLaserUpdate)laserBomb.GetComponent("BombLaserUpdate");
				script.maxDistance = bombDistance;
				changeColor = false;
			}
			if(shieldAlpha < 1) {
				// After one second of tracking, the shield regains alpha at one unit per second,
				// capped at 1.
				if(delta > 1) shieldAlpha += Time.deltaTime;
				if(shieldAlpha > 1) shieldAlpha = 1;
			}
		}
		shield.SetColors(new Color(1, 1, 1, shieldAlpha), new Color(1, 1, 1, shieldAlpha));
	}
	
	public virtual void IsHit (float damage) {
		if(health > 0) {
			if(shieldAlpha < 0.5f) {
				// Damage is reduced by half the shield alpha, clamped at zero: damage 1 at alpha
				// 0.4 deals 0.8.
				var newDamage = damage - shieldAlpha / 2;
				if(newDamage < 0) newDamage = 0;
				health -= newDamage;
				if(!animating && lineRenderer != null) StartCoroutine("HitAnimation");
				UpdateHealthBar();
			}
			else panel.renderer.material.color = colorShield;
			Debug.Log("Health baloon: " + health);
			
			if(health <= 0) {
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(gameObject);
				Score.SCORE += score;
			}
		}
	}
	
	public virtual void UpdateHealthBar () {
		if(lineRenderer != null) {
			// The bar's half-length scales with remaining health: healthBar 0.4 at 4 of 8 health
			// puts endpoints at z ±0.2.
			var newLength = healthBar * health / fullHealth;
			lineRenderer.SetPosition(0, new Vector3(0, -0.6f, newLength));
			lineRenderer.SetPosition(1, new Vector3(0, -0.6f, 0 - newLength));
		}
	}
	
	public virtual IEnumerator HitAnimation () {
		// animating prevents overlapping blinks; the red-green sequence takes about 0.6 seconds.
		animating = true;
		lineRenderer.SetColors(Color.red, Color.red);
		yield return new WaitForSeconds(0.2f);
		lineRenderer.SetColors(Color.green, Color.green);
		yield return new WaitForSeconds(0.2f);
		lineRenderer.SetColors(Color.red, Color.red);
		yield return new WaitForSeconds(0.2f);
		lineRenderer.SetColors(Color.green, Color.green);
		animating = false;
	}
}
