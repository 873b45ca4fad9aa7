using UnityEngine;

[System.Serializable]
public class PlayerController : MonoBehaviour {
	public float speed = 3;
	public float jumpSpeed = 5;
	public float gravity = 10;
	public float jetFall = 1;
	private Vector3 velocity;
	private bool grounded;
	private bool jet;
	private float foot;
	private float half;

	public virtual void Start () {
		jet = PlayerPrefs.GetInt("jet") == 1;
		//the feet and the front of the body, from the collider around the player
		Vector3 corner = collider.ClosestPointOnBounds(transform.position + new Vector3(0, -100, 100));
		foot = transform.position.y - corner.y;
		half = corner.z - transform.position.z;
	}

	public virtual bool IsGrounded () {
		return grounded;
	}

	///<summary>
	///Walk along z (direction -1..1), jump from the ground, fall and land; the jet pack slows the fall while hold.
	///</summary>
	public virtual void Move (float direction, bool jump, bool hold) {
		float dt = Time.deltaTime;
		if (grounded || jet) velocity.z = direction * speed;
		if (grounded && jump) velocity.y = jumpSpeed;
		velocity.y -= gravity * dt;
		if (jet && hold && velocity.y < -jetFall) velocity.y = -jetFall;

		Vector3 position = transform.position;
		float side = Mathf.Sign(velocity.z);
		RaycastHit hit = new RaycastHit();
		//the side ray starts a little above the feet, so that it doesn't find the ground under them
		if (velocity.z != 0 && Solid(position + Vector3.up * 0.01f, new Vector3(0, 0, side), half + Mathf.Abs(velocity.z * dt), out hit)) {
			position.z = hit.point.z - side * half;
			velocity.z = 0;
		}else{
			position.z += velocity.z * dt;
		}
		grounded = velocity.y <= 0 && Solid(position, new Vector3(0, -1, 0), foot - velocity.y * dt, out hit);
		if (grounded) {
			position.y = hit.point.y + foot;
			velocity.y = 0;
		}else{
			position.y += velocity.y * dt;
		}
		transform.position = position;
	}

	//the nearest Ground or Wall along the ray
	private bool Solid (Vector3 origin, Vector3 direction, float distance, out RaycastHit hit) {
		hit = new RaycastHit();
		bool found = false;
		foreach (RaycastHit h in Physics.RaycastAll(new Ray(origin, direction), distance)) {
			if ((h.collider.tag == "Ground" || h.collider.tag == "Wall") && (!found || h.distance < hit.distance)) {
				hit = h;
				found = true;
			}
		}
		return found;
	}
}
