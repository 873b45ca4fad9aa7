/*
 * Moves a bouncing projectile with its own velocity instead of the physics engine. Each frame
 * gravity lowers its vertical speed, optional z bounds reflect it, and a short downward raycast
 * snaps it onto Ground. Entering Ground calls HitGround, which settles the ball or marks it
 * inGround, and leaving Ground clears both flags so it falls again. It explodes when its lifetime
 * runs out, on a crash flag, or when IsHit drains its health, which also adds score.
 */
using UnityEngine;

[System.Serializable]
public class BallUpdate : MonoBehaviour {
	public Vector3 currentSpeed;
	public float gravity;
	public bool applyGravity;
	public Transform explosion;
	public float health;
	public float lifeTime;
	public int score;
	public float bounceFactor;
	public bool limitZ;
	public float minZ;
	public float maxZ;
	public bool crashWall;
	public bool crashGround;
	private float currentTime;
	private bool isGrounded;
	private bool inGround;
	
	public BallUpdate () {
		currentSpeed = new Vector3(0, 1, 0.5f);
		gravity = 0.5f;
		health = 1f;
		lifeTime = 20;
		bounceFactor = 0.8f;
	}
	
	public virtual void Update () {
		if (applyGravity == true && isGrounded != true) {
			// Gravity only acts while not grounded; once AdjustPositionToGround sets isGrounded,
			// vertical speed stays zero until leaving Ground clears the flag.
			currentSpeed.y -= gravity * Time.deltaTime;
			if (inGround == true && !(currentSpeed.y >= 0)) AdjustPositionToGround();
		}
		
		if (limitZ == true) {
			if (transform.position.z > maxZ) currentSpeed.z = 0 - Mathf.Abs(currentSpeed.z);
			else if (transform.position.z < minZ) currentSpeed.z = Mathf.Abs(currentSpeed.z);
		}
		
		Vector3 currentSpeedUsed = currentSpeed;
		if (currentSpeed.y < 0 && applyGravity == true) {
			Ray ray = new Ray(transform.position, new Vector3(0, -1, 0));
			RaycastHit hit = new RaycastHit();
			// The ray reaches just past this frame's fall plus 0.11, e.g. speed -2 at deltaTime
			// 0.02 probes 0.15. On a Ground hit the fall is dropped and the ball moves down by the
			// hit distance minus 0.105.
			if (Physics.Raycast(ray, out hit, Mathf.Abs(currentSpeed.y * Time.deltaTime) + 0.11f) && hit.transform.tag == "Ground") {
				currentSpeedUsed.y = 0;
				transform.Translate(new Vector3(0, -1, 0) *(hit.distance - 0.105f));
			}
		}
		transform.Translate(currentSpeedUsed * Time.deltaTime);
		currentTime += Time.deltaTime;
		if (currentTime > lifeTime) {
			// Destroy takes effect at the end of the frame, so transform is still readable for the
			// explosion spawned next.
			Destroy(gameObject); 
			Instantiate(explosion, transform.position, transform.rotation);
		}
	}
	
	public virtual void OnTriggerStay (Collider otherObject) {
	
	}
		
	public virtual void OnTriggerExit (Collider otherObject) {
		if (otherObject.tag == "Enemy") applyGravity = true;
		else if (otherObject.tag == "Ground") {
			isGrounded = false;
			inGround = false;
		}
	}
	
	public virtual void AdjustPositionToGround () {
		// The ray starts 0.1 above the ball, so a hit at distance d lifts it by 0.2 - d, leaving
		// it 0.1 above the surface point.
		Ray ray = new Ray(transform.position + new Vector3(0, 0.1f, 0), new Vector3(0, -1, 0));
		RaycastHit hit = new RaycastHit();
		isGrounded = true;
		currentSpeed.y = 0;
		if (Physics.Raycast(ray, out hit, 0.5f)) {
			Vector3 position = transform.position;
			position.y += 0.2f - hit.distance;
			transform.position = position;
		}
	}
	
	public virtual void HitGround () {
		if(crashGround == false) {
			// Reverses and damps vertical speed: falling at -1 with bounceFactor 0.8 rebounds at
			// 0.8. A rebound smaller than one frame of gravity plus 0.03 is treated as resting.
			currentSpeed.y = 0 - currentSpeed.y * bounceFactor;
			if (currentSpeed.y > 0 && currentSpeed.y < gravity * Time.deltaTime + 0.03f) AdjustPositionToGround();
			else if (currentSpeed.y >= 0) inGround = true;
		}
		else {
			Destroy(gameObject); 
			Instantiate(explosion, transform.position, transform.rotation);
		}
	}
	
	public virtual void OnTriggerEnter (Collider otherObject) {
		if (otherObject.tag == "Ground") HitGround();
		else if (otherObject.tag == "Player") {
			otherObject.SendMessage("IsHit",1);
			// Passing its full remaining health makes IsHit destroy the ball and award its score.
			IsHit(health);
		}
		else if (otherObject.tag == "Wall") {
			if(crashWall == true) {
				Destroy(gameObject); 
				Instantiate(explosion, transform.position, transform.rotation);
			}
			else currentSpeed.z = 0 - currentSpeed.z;
		}
	}
	
	public virtual void IsHit (float damage) {
		if (health > 0) {
			health -= damage;
			if (health <= 0) {
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(gameObject);
				Score.SCORE += score;
			}
		}
	}
}
