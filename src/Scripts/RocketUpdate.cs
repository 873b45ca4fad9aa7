/*
 * Moves a projectile forward from rest, accelerating up to maxSpeed. It removes the projectile
 * with dismissPrefab once it is more than maxDistance from where it spawned. Hitting Ground, Wall,
 * Enemy or Keys makes it explode. The explosion sends IsHit with damage to every Enemy or Keys
 * collider within 0.6 units of its centre.
 */
using UnityEngine;

[System.Serializable]
public class RocketUpdate : MonoBehaviour {
	public float maxSpeed;
	public float acceleration;
	public float maxDistance;
	public Transform dismissPrefab;
	public Transform explosionPrefab;
	public Transform explosionCollider;
	private float currentSpeed;
	private Vector3 initPos;
	public float damage;
	
	public RocketUpdate() {
		maxSpeed = 1;
		acceleration = 1;
		maxDistance = 1;
		damage = 1;
	}
	
	public virtual void Awake() {
		currentSpeed = 0;
		initPos = transform.position;
	}
	
	public virtual void Update() {
		//increase speed until maxSpeed
		if(currentSpeed < maxSpeed) {
			currentSpeed = currentSpeed + (acceleration * Time.deltaTime);
			// Overshoot is clamped just above maxSpeed so the check above stays false afterwards.
			// With acceleration 1 and maxSpeed 1 that takes about one second.
			if(currentSpeed > maxSpeed) currentSpeed = maxSpeed + 0.0001f;
		}
		//move forward
		transform.Translate(Vector3.forward * currentSpeed * Time.deltaTime);
		
		//dismiss if flown more than maxDistance
		if(Vector3.Distance(transform.position, initPos) > maxDistance) {
			Instantiate(dismissPrefab, transform.position, Quaternion.identity);
			Destroy(this.gameObject);
		}
	}
	
	public virtual void OnTriggerEnter(Collider otherObject) {
		if(otherObject.tag == "Enemy") {
			DestroyRocket();
			// An Enemy hit directly gets IsHit here, and again from the explosion sphere if its
			// collider is in range.
			otherObject.SendMessage( "WeaponInfo", transform, SendMessageOptions.DontRequireReceiver );
			// Without DontRequireReceiver, Unity reports an error if the target has no IsHit
			// method.
			otherObject.SendMessage( "IsHit", damage );
		}else if(otherObject.tag == "Ground" || otherObject.tag == "Wall") {
			DestroyRocket();
		}else if(otherObject.tag == "Keys") {
			DestroyRocket();
			otherObject.SendMessage("IsHit", damage);
		}
	}
	
	public virtual void ExplosionCollider(Collider otherObject) {
		if(otherObject.tag == "Enemy") {
			otherObject.SendMessage( "IsHit", damage );
		}else if(otherObject.tag == "Keys") {
			otherObject.SendMessage("IsHit", damage);
		}
	}
	
	public virtual void DestroyRocket() {
		Destroy(this.gameObject);
		Vector3 pos = transform.position + new Vector3(0.1273098f, 0.2046542f, 0.09707741f);
		Instantiate(explosionPrefab, pos, Quaternion.identity);
		Collider[] cols = Physics.OverlapSphere(pos, 0.6f);
		for (int i = 0; i < cols.Length; i++ ) {
            ExplosionCollider(cols[i]);
        }
	}
	public virtual void Main(){}
}
