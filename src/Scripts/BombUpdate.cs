/*
 * Runs a walking enemy that paces along z between minZ and maxZ. It turns by slerping toward
 * rotationTarget and can optionally turn to face the player. Ground triggers set isGrounded and
 * lift the enemy to distanceToGround with a raycast against that collider. While not grounded it
 * plays idle and moves along its local up axis by gravity, which is negative by default. Touching
 * the player deals 1 damage and explodes it. IsHit is a coroutine: hits that don't kill blink and
 * shrink a LineRenderer health bar and can pause walking, and a killing hit adds score.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BombUpdate : MonoBehaviour {
	public float speed;
	public Quaternion rotationTarget;
	public float rotationSpeed;
	public float minZ;
	public float maxZ;
	public float walkAnim;
	public bool isRotating;
	public bool isGrounded;
	public float distanceToGround;
	public float gravity;
	public Transform explosion;
	public float health;
	public bool isFollowPlayer;
	public Transform player;
	public int score;
	public float rayOffset;
	public Material hitMaterial;
	public Transform body;
	private bool isStopped;
	private bool animating;
	private float fullHealth;
	private LineRenderer lineRenderer;
	private float healthBar;
	public bool isNeverStop;
	
	public BombUpdate () {
		speed = 1;
		rotationSpeed = 5;
		minZ = -5;
		maxZ = 5;
		walkAnim = 1;
		gravity = -1;
		health = 3.0f;
		score = 10;
		rayOffset = 0.2f;
		healthBar = 0.2f;
	}
	
	public virtual void Start () {
		// Every state is played at walk length divided by walkAnim, so a 2-second walk clip with
		// walkAnim 1 runs at speed 2 and one cycle lasts walkAnim seconds.
		var animSpeed = animation["walk"].length / walkAnim;
		foreach(AnimationState state in animation) {
			state.speed = animSpeed;
		}
		player = GameObject.FindGameObjectWithTag("Player").transform;
		rotationTarget = transform.rotation;
		lineRenderer = (LineRenderer)gameObject.GetComponent("LineRenderer");
		if(lineRenderer != null) fullHealth = health;
	}
	
	public virtual void UpdateWalk () {
		if(isStopped == true) animation.Play("idle");
		else {
			if(speed != 0) animation.Play("walk");
			if(isRotating == true) {
				transform.rotation = Quaternion.Slerp(transform.rotation, rotationTarget, Time.deltaTime * rotationSpeed);
				// Turning ends only when the angle reads exactly zero; until then isRotating
				// blocks walking and the bound checks.
				if(Quaternion.Angle(rotationTarget, transform.rotation) == 0) isRotating = false;
			}
			else {
				transform.Translate(Vector3.forward * speed * Time.deltaTime);
				// Facing 180 degrees means walking toward negative z, so only then is minZ
				// checked; any other heading checks maxZ.
				if(Mathf.Abs(transform.eulerAngles.y - 180) < 0.2f) {
					if(transform.position.z < minZ) {
						rotationTarget = Quaternion.Euler(transform.eulerAngles.x, 0, transform.eulerAngles.z);
						isRotating = true;
					}
				}
				else if(transform.position.z > maxZ) {
					Debug.Log("should rotate");
					rotationTarget = Quaternion.Euler(transform.eulerAngles.x, 180, transform.eulerAngles.z);
					isRotating = true;
				}
			}
		}
	}
	
	public virtual void OnTriggerStay (Collider otherObject) {
		if(otherObject.tag == "Ground") {
			isGrounded = true;
			var ray = new Ray(transform.position + new Vector3(0, rayOffset, 0), new Vector3(0, -1, 0));
			var hit = new RaycastHit();
			// The ray starts rayOffset above the pivot and only tests this ground collider. If the
			// ground is closer than distanceToGround, the enemy is lifted by the difference, e.g.
			// needing 0.3 and measuring 0.1 lifts it 0.2.
			if(otherObject.Raycast(ray, out hit, 10) && (hit.distance < distanceToGround)) {
				Vector3 position = transform.position;
				position.y += distanceToGround - hit.distance;
				transform.position = position;
			}
		}
	}
	
	public virtual void OnTriggerExit (Collider otherObject) {
		if(otherObject.tag == "Ground") {
			animation.Play("idle");
			isGrounded = false;
		}
	}
	
	public virtual void OnTriggerEnter (Collider otherObject) {
		if(otherObject.tag == "Ground") {
			// Applies the same ground snap as OnTriggerStay at first contact.
			isGrounded = true;
			var ray = new Ray(transform.position + new Vector3(0, rayOffset, 0), new Vector3(0, -1, 0));
			var hit = new RaycastHit();
			if(otherObject.Raycast(ray, out hit, 10) && (hit.distance < distanceToGround)) {
				Vector3 position = transform.position;
				position.y += distanceToGround - hit.distance;
				transform.position = position;
			}
		}
		else if(otherObject.tag == "Player") {
			otherObject.SendMessage("IsHit",1);
			Explode();
		}
	}
	
	public virtual void Explode () {
		Destroy(gameObject);
		Instantiate(explosion, transform.position, transform.rotation);
	}
	
	public virtual IEnumerator IsHit (float damage) {
		// Hits after death are ignored, so repeated hits cannot add the score twice.
		if(health <= 0) yield break;
		health -= damage;
		if(health <= 0) {
			Destroy(gameObject);
			Instantiate(explosion, transform.position, transform.rotation);
			Score.SCORE += score;
		}
		else {
			if(!animating && lineRenderer != null) StartCoroutine("HitAnimation");
			UpdateHealthBar();
			if(isNeverStop == false) {
				// isStopped makes UpdateWalk play idle instead of moving until the half-second
				// wait ends.
				isStopped = true;
				yield return new WaitForSeconds(0.5f);
				isStopped = false;
			}
		}
	}
	
	public virtual IEnumerator HitAnimation () {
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
	
	public virtual void UpdateHealthBar () {
		if(lineRenderer != null) {
			// The bar's half-length scales with remaining health: healthBar 0.2 at 1.5 of 3 health
			// puts endpoints at z ±0.1.
			var newLength = healthBar * health / fullHealth;
			lineRenderer.SetPosition(0, new Vector3(0, 0.5f, newLength));
			lineRenderer.SetPosition(1, new Vector3(0, 0.5f, 0 - newLength));
		}
	}
	
	public virtual void CheckPlayerPosition () {
		if(isFollowPlayer == true && player != null && isRotating == false) {
			if(player.position.z < transform.position.z) {
				// With the player at lower z, the enemy turns to 180 if its heading is more than 5
				// degrees away.
				if(Mathf.Abs(transform.eulerAngles.y - 180) > 5) {
					rotationTarget = Quaternion.Euler(transform.eulerAngles.x, 180, transform.rotation.eulerAngles.z);
					isRotating = true;
				}
			}
			else {
				var angle = transform.eulerAngles.y;
				// Angles between 200 and 360 become negative, so a heading of 358 reads as -2 and
				// needs no turn toward 0.
				if(angle > 200 && angle < 360) angle -= 360;
				if(Mathf.Abs(angle) > 5) {
					rotationTarget = Quaternion.Euler(transform.eulerAngles.x, 0, transform.rotation.eulerAngles.z);
					isRotating = true;
				}
			}
		}
	}
	
	public virtual void Update () {
		// Walking and player tracking only run while a Ground trigger has marked the enemy
		// grounded.
		if(isGrounded == true) {
			UpdateWalk();
			CheckPlayerPosition();
		}
		else {
			animation.Play("idle");
			transform.Translate(Vector3.up * gravity * Time.deltaTime);
		}
	}
}
