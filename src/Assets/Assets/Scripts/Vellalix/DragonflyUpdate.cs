/*
 * Drives a flying enemy that bounces between minY and maxY and dodges nearby weapons while far
 * from the player along z, then matches the player's height and fires short lasers once within
 * shootMoveDistance. Update picks the mode from the z gap each frame, and only while isMoving is
 * true and the player exists. IsHit drains health, and UpdateHealthBar both flashes and shortens
 * the bar.
 */
using UnityEngine;
using System.Collections;

public class DragonflyUpdate : MonoBehaviour {
	//Var for wings animation
	public float walkAnim = 0.5f;
	public bool isMoving = true;
	private Transform player;
	public Transform laser;
	public Transform explosion;
	public float health = 4;
	public float maxY = 1;
	public float minY;
	public float speed = 1;
	public bool isUp = true;

	public float shootDelay = 1;
	public int score = 20;
	private float countDelay;
	public float shootMoveDistance = 3.5f;
	private bool animating;
	private float fullHealth;
	private LineRenderer lineRenderer;
	private float healthBar = 0.2f;

	public virtual void Start() {
		// Setting the speed of the wings animation
		float animSpeed = animation["fly"].length / walkAnim;
		// Every clip gets the speed that makes "fly" last walkAnim seconds: a 1 s clip with
		// walkAnim 0.5 plays at speed 2.
		foreach (AnimationState state in animation) {
			state.speed = animSpeed;
		}
		player = GameObject.FindGameObjectWithTag("Player").transform;
		lineRenderer = (LineRenderer)gameObject.GetComponent("LineRenderer");
		if (lineRenderer != null) {
			fullHealth = health;
		}
	}

	public virtual void  Shoot () {
		Transform laserClone = (Transform)Instantiate(laser, transform.position + new Vector3(0, -0.2f, 0), transform.rotation);
		BombLaserUpdate laserToShot = (BombLaserUpdate)laserClone.GetComponent("BombLaserUpdate");
		laserToShot.isBomb = false;
		laserToShot.maxDistance = 3.3f;

	}

	public virtual void  Update () {
		// Routine moves the dragonfly through the screen
		if (player != null && isMoving) {
			if (Mathf.Abs(transform.position.z - player.position.z) > shootMoveDistance)
				RoutineMove();
			else
				ShootingMove();
		}
	}
	public virtual void  ShootingMove () {
		// Make it follows the player trail
		Vector3 dest = new Vector3(transform.position.x, player.position.y + 0.4f, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, dest, speed * Time.deltaTime);
		// Fires only while within 0.3 of the hover height; countDelay starts at 0, so the first
		// shot comes on arrival, then one every shootDelay seconds spent aligned.
		if (Vector3.Distance(dest, transform.position) < 0.3f) {
			if (countDelay <= 0) {
				countDelay = shootDelay;
				Shoot();
			} else {
				countDelay -= Time.deltaTime;
			}
		}
	}
	public virtual void  RoutineMove () {
		// Bouncing across the screen
		float step = speed * Time.deltaTime;
		if (isUp) {
			transform.position = new Vector3(transform.position.x, transform.position.y + step, transform.position.z);
			// Clamping to the bound before reversing keeps y inside minY..maxY even after a large
			// frame step.
			if (transform.position.y > maxY) {
				transform.position = new Vector3(transform.position.x, maxY, transform.position.z);
				isUp = false;
			}
		} else {
			transform.position = new Vector3(transform.position.x, transform.position.y - step, transform.position.z);
			if (transform.position.y < minY) {
				transform.position = new Vector3(transform.position.x, minY, transform.position.z);
				isUp = true;
			}
		}
		CheckIncomingWeapon();
	}
	public virtual void  CheckIncomingWeapon () {
		Collider[] objects = Physics.OverlapSphere(transform.position, 2);
		var i = 0;
		while (i < objects.Length) {
			var other = objects[i];
			if (other.tag == "Weapon") {
				// Projects the weapon forward by the z gap to estimate its height on reaching the
				// dragonfly, then steers away from that height; with several weapons in range the
				// last one checked decides.
				var distance = Mathf.Abs(transform.position.z - other.transform.position.z);
				var fireDest = other.transform.position + distance * other.transform.forward;
				if (fireDest.y > transform.position.y)
					isUp = false;
				else
					isUp = true;
			}
			i++;
		}
	}
	
	public virtual void IsHit (float damage) {
		if (health <= 0)
			return;
		health -= damage;
		if (health <= 0) {
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(gameObject);
			Score.SCORE += score;
		} else {
			UpdateHealthBar();
		}
	}

	public virtual IEnumerator HitAnimation() {
		animating = true;
		lineRenderer.SetColors(Color.red, Color.red);
		yield return new WaitForSeconds(.2f);
		lineRenderer.SetColors(Color.green, Color.green);
		yield return new WaitForSeconds(.2f);
		lineRenderer.SetColors(Color.red, Color.red);
		yield return new WaitForSeconds(.2f);
		lineRenderer.SetColors(Color.green, Color.green);
		animating = false;
	}

	public virtual void UpdateHealthBar() {
		// The flash starts here, and animating keeps a second hit from starting another while one
		// runs.
		if (!animating && lineRenderer != null)
			StartCoroutine("HitAnimation");

		// Changes the length of the healthbar as the health decreases
		if (lineRenderer != null) {
			// E.g. full health 4 after a 1-damage hit: 0.2*3/4 gives 0.15, a bar from z 0.15 to
			// -0.15.
			float length = healthBar * health / fullHealth;
			lineRenderer.SetPosition(0, new Vector3(0.0f, 0.2f, length));
			lineRenderer.SetPosition(1, new Vector3(0.0f, 0.2f, -length));
		}
	}
}
