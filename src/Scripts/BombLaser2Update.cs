/*
 * Flies an enemy projectile on a ballistic arc. Start copies speedY into curSpeedY. Each frame the
 * projectile moves by its current vertical speed, gravity lowers that speed, and it moves along z
 * at a constant speedZ. It explodes when maxLifeTime counts below zero, on a wall, on ground if
 * isCrashGround is set, or on the player after sending it hitDamage. IsHit lets other objects
 * shoot it down.
 */
using UnityEngine;

[System.Serializable]
public class BombLaser2Update : MonoBehaviour {
	public Transform explosion;
	public float health;
	public bool isCrashGround;
	public float maxLifeTime;
	public float gravity;
	public float speedZ;
	public float speedY;
	public float curSpeedY;
	public float hitDamage;
	
	public BombLaser2Update () {
		health = 1;
		isCrashGround = true;
		maxLifeTime = 8000;
		gravity = 0.5f;
		speedY = 1;
		hitDamage = 1;
	}
	
	public virtual void Start () {
		curSpeedY = speedY;
	}
	
	public virtual void Update () {
		Vector3 position = transform.position;
		position.y += curSpeedY * Time.deltaTime;
		transform.position = position;
		// The move uses the speed from before this frame's gravity step. With speedY 1 and gravity
		// 0.5, it rises for 2 seconds and then falls.
		curSpeedY -= gravity * Time.deltaTime;
		position = transform.position;
		position.z += speedZ * Time.deltaTime;
		transform.position = position;
		maxLifeTime -= Time.deltaTime;
		if(maxLifeTime < 0) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	
	public virtual void OnTriggerEnter (Collider otherObject) {
		Debug.Log("TriggerEnter: " + otherObject.tag);
		if(otherObject.tag == "Ground" && isCrashGround == true) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		else if(otherObject.tag == "Wall") {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		else if(otherObject.tag == "Player") {
			otherObject.SendMessage("IsHit",hitDamage);
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	
	public virtual void IsHit (float damage) {
		if(health > 0) {
			health -= damage;
			if(health <= 0) {
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(gameObject);
			}
		}
	}
}
