/*
 * Moves a projectile in a straight line until it has covered maxDistance. At that point it passes
 * its own health to IsHit and destroys itself. As a bomb it drops in world y at speedY; otherwise
 * it moves along its local forward axis at speed. Walls, ground when isCrashGround is set, and the
 * player, which receives hitDamage, all explode it.
 */
using UnityEngine;

[System.Serializable]
public class BombLaserUpdate : MonoBehaviour {
	public float speedY;
	public float speed;
	public Transform explosion;
	public float health;
	public bool isBomb;
	private Vector3 init;
	public float hitDamage;
	public bool isCrashGround;
	public float maxDistance;
	private float distance;
	
	public BombLaserUpdate () {
		speedY = 1;
		speed = 1;
		health = 1;
		isBomb = true;
		hitDamage = 1;
		maxDistance = 3.5f;
	}
	
	public virtual void Start () {
		init = transform.position;
	}
	
	public virtual void Update () {
		if(isBomb) {
			var moveAmount = speedY * Time.deltaTime;
			distance += moveAmount;
			// distance sums the travelled amount, so a bomb with speedY 1 and maxDistance 3.5
			// explodes after 3.5 seconds. Destroy is deferred, so this frame's move still happens.
			if(distance > maxDistance) IsHit(health);
			Vector3 position = transform.position;
			position.y -= moveAmount;
			transform.position = position;
		}
		else {
			var moveAmount = speed * Time.deltaTime;
			distance += moveAmount;
			if(distance > maxDistance) IsHit(health);
			transform.Translate(Vector3.forward * moveAmount);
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
