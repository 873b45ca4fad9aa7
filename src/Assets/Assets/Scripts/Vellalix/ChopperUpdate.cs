/*
 * Drives a stationary hovering enemy that bobs around its start point, turns its guns toward the
 * player and fires one laser per cycle. Update steps state: 1 aims, 2 shoots once and sets 3, and
 * PostShot counts timer down from postShotIdle back to 1. A state of 0 matches no case, so the
 * cycle waits until state is set to 1. Hovering runs only while isNotMoving is true, which nothing
 * here changes. IsHit drains health, flashes the health bar through HitAnimation and resizes it.
 */
using UnityEngine;
using System.Collections;

public class ChopperUpdate : MonoBehaviour {
	public Transform guns;
	public Transform player;
	public float postShotIdle = 3;
	public float timer;
	public int state;
	public float rotationSpeed = 3;
	public Transform laser;
	public Vector3 mainPos;
	public bool isUp;
	public int score = 20;
	public Transform explosion;
	public float health = 8;
	public bool isNotMoving = true;
	private bool animating;
	private float fullHealth;
	private LineRenderer lineRenderer;
	private float healthBar = 0.5f;

	public virtual void Start() {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		mainPos = transform.position;
		isUp = true;
		lineRenderer = (LineRenderer)gameObject.GetComponent("LineRenderer");
		if (lineRenderer != null) {
			fullHealth = health;
		}
	}

	public virtual void  Update () {
		if (player != null) {
			switch (state) {
			case 1:
				Aiming();
				break;
			case 2:
				Shot();
				break;
			case 3:
				PostShot();
				break;
			}
		}
		if (isNotMoving)
			FloatingMove();
	}

	public virtual void  FloatingMove () {
		Vector3 target = mainPos;
		float speed = 1;
		if (isUp)
			target.y += 0.08f;
		else {
			target.y -= 0.08f;
			speed = 0.5f;
		}
		transform.position = Vector3.Lerp(transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target) < 0.02f)
			isUp = !isUp;
	}
	
	public virtual void  PostShot () {
		timer -= Time.deltaTime;
		if (timer <= 0)
			state = 1;
	}
	
	/// <summary>
	/// The spawned prefab must carry a BombLaserUpdate, as its settings are written right away;
	/// setting timer and state here makes each cycle one shot followed by postShotIdle seconds, 3
	/// by default, of waiting.
	/// </summary>
	public virtual void  Shot () {
		Quaternion euler = guns.rotation;
		euler.eulerAngles = new Vector3(euler.eulerAngles.x + 90, euler.eulerAngles.y, euler.eulerAngles.z);
		Transform laserClone = (Transform)Instantiate(laser, transform.position + new Vector3(0, 0, 0), euler);
		BombLaserUpdate laserToShot = (BombLaserUpdate)laserClone.GetComponent("BombLaserUpdate");
		laserToShot.isCrashGround = true;
		laserToShot.maxDistance = 40;
		laserToShot.isBomb = false;
		timer = postShotIdle;
		state = 3;
	}
	
	public virtual void  Aiming () {
		// Aims only when the player is on the facing side: a yaw of 3 degrees or less needs the
		// player's z at or above the chopper's, any other yaw at or below.
		if (transform.rotation.eulerAngles.y <= 3) {
			if (player.position.z < transform.position.z)
				return;
		} else {
			if (player.position.z > transform.position.z)
				return;
		} 
		Quaternion rot = Quaternion.LookRotation(player.position - transform.position);
		rot.eulerAngles = new Vector3(rot.eulerAngles.x + 90, rot.eulerAngles.y, rot.eulerAngles.z);
		guns.rotation = Quaternion.Slerp(guns.rotation, rot, rotationSpeed * Time.deltaTime);
		// Slerp closes a rotationSpeed*deltaTime fraction of the angle each frame; the shot is
		// queued once under 1 degree remains.
		if (Quaternion.Angle(guns.rotation, rot) < 1) {state = 2;}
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

	public virtual void IsHit(float damage) {
		// Further hits after health reaches 0 are ignored, so the score is added once.
		if (health <= 0)
			return;
		health -= damage;
		Debug.Log("Fish is Hit, health: " + health + "damage: " + damage);
		if (health <= 0) {
			Destroy(gameObject);
			Instantiate(explosion, transform.position, transform.rotation);
			Score.SCORE += score;
		} else {
			if (!animating && lineRenderer != null)
				StartCoroutine("HitAnimation");
			UpdateHealthBar();
		}
	}
	public virtual void UpdateHealthBar() {
		// Changes the length of the healthbar as the health decreases
		if (lineRenderer != null) {
			// E.g. full health 8 after a 2-damage hit: 0.5*6/8 gives 0.375, so the bar spans z
			// 0.375 to -0.375.
			float length = healthBar * health / fullHealth;
			lineRenderer.SetPosition(0, new Vector3(0.0f, -0.3f, length));
			lineRenderer.SetPosition(1, new Vector3(0.0f, -0.3f, -length));
		}
	}
}
