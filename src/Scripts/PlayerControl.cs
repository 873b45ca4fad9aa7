/*
 * Handles player input each frame. Fire2 shoots a laser from the arm with a cooldown, and the body
 * turns to face the half of the screen the mouse is on. Damage lowers the shared static
 * Health.HEALTH. At zero it spawns an explosion, waits two seconds, then shows the end page and
 * removes the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerControl : MonoBehaviour {
	public Transform laserPrefab;
	public Quaternion armRotationTarget;
	public GameObject arm;
	public float shootDelay;
	public float lastShoot;
	public Transform endPage;

	
	public Transform explode;
	public PlayerControl() {
		shootDelay = 0.7f;
	}
	
	public virtual void Update() {
		UpdateFire();
		SetRotation();
	}
	
	public virtual IEnumerator IsHit(int damage) {
		Health.HEALTH -= damage;
		if(Health.HEALTH <= 0) {
			GameObject.Instantiate(explode, transform.position, transform.rotation);
			
			yield return new WaitForSeconds(2);
			
			// instantiate endpage
			GameObject.Instantiate(endPage, new Vector3(0, 0, 0), Quaternion.identity);
			// destroy player
			GameObject.Destroy(this.gameObject);
		}
	}
	
	public virtual void UpdateFire() {
		// lastShoot is a cooldown in seconds. It only counts down while above zero, and a shot
		// resets it to shootDelay, which is 0.7 by default.
		if(lastShoot <= 0) {
			if( Input.GetButtonDown("Fire2") ) {
				rotateArm(0);
				GameObject.Instantiate( laserPrefab, arm.transform.position, transform.rotation );
				lastShoot = shootDelay;
			}
		}else{
			lastShoot -= Time.deltaTime; 
		}
	}
	
	public virtual void rotateArm(float angle) {
		// Pitch is the given angle and yaw is the body's yaw plus 180. The object rotated is the
		// one named left_arm, while the arm field only gives the spawn point.
		Quaternion newRotation = Quaternion.Euler(angle, 180 + transform.eulerAngles.y, 0);
		GameObject.Find("left_arm").transform.rotation = newRotation;
	}
	
	public virtual void OnControllerColliderHit(ControllerColliderHit hit) {
	}
	
	public virtual void OnTriggerEnter(Collider otherObject) {
	}
	
	public virtual void SetRotation() {
		// Mouse on the right half gives yaw 0 and the left half gives yaw 180. On a 1920-wide
		// screen the split is at x 960.
		if(Input.mousePosition.x >= (Screen.width / 2)) {
			Vector3 newEulerAngles = transform.rotation.eulerAngles;
			newEulerAngles.y = 0;
			
			Quaternion newQuaternion = transform.rotation;
			newQuaternion.eulerAngles = newEulerAngles;
			transform.rotation = newQuaternion;
		}else{
			Vector3 newEulerAngles = transform.rotation.eulerAngles;
			newEulerAngles.y = 180;
			
			Quaternion newQuaternion = transform.rotation;
			newQuaternion.eulerAngles = newEulerAngles;
			transform.rotation = newQuaternion;
		}
	}
	public virtual void Main(){}
}
