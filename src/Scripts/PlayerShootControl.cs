/*
 * Runs the player's combat each frame. While another script has set the static SHOOT_TARGET, it
 * turns the body and arm toward it and fires the weapon chosen by WeaponSwitcher.WEAPON, paying
 * from energyBar. Update also kills the player below fallLimit, tracks grounding and restores the
 * energy bar texture. Damage lowers the shared Health.HEALTH and ends in PlayerDeath.
 */
using UnityEngine;

[System.Serializable]
public class PlayerShootControl : MonoBehaviour {
	public int health;
	public Transform laserPrefab;
	public Transform rocketPrefab;
	public Transform flamePrefab;
	public bool isGrounded;
	[System.NonSerialized]
	public static Vector3 SHOOT_TARGET;
	public GameObject arm;
	public float shootDelay;
	public float lastShoot;
	public Transform explosion;
	public float fallLimit;
	public EnergyBar energyBar;
	public GUITexture texEnergyBar;
	public Texture2D energyNormal;
	public Texture2D energyBad;
	public GameObject endPage;
	public string menuLevel;
	public MobilePlayerController mobileScript;
	public PCPlayerController pcScript;
	public Transform weaponObject;
	
	public PlayerShootControl() {
		health = 3;
		shootDelay = 0.7f;
		fallLimit = -1.5f;
	}
	
	public virtual void Start() {
		// CONTROL 0 uses the PC controller and any other value the mobile one. Update chooses the
		// same way, so only the script fetched here is ever used.
		if(MainCameraScript.CONTROL == 0) {
			pcScript = (PCPlayerController)gameObject.GetComponent("PCPlayerController");
		}else{
			mobileScript = (MobilePlayerController)gameObject.GetComponent("MobilePlayerController");
		}
		texEnergyBar = energyBar.guiTexture;
	}
	
	public virtual void IsHit(float damage) {
		Health.HEALTH -= damage;
		Handheld.Vibrate();
		if (Health.HEALTH <= 0) {
    		PlayerDeath();
		}
	}
	
	public virtual void PlayerDeath() {
		EndPage endScript = (EndPage)endPage.GetComponent("EndPage");
		endScript.menuAction = menuLevel;
		endScript.nextAction = null;
		
		GameObject.Destroy(this.gameObject);
		GameObject.Instantiate(explosion, transform.position, Quaternion.identity);
		
		GameObject.Instantiate(endPage, new Vector3(0, 0, 0), Quaternion.identity);
	}
	
	public virtual void Shoot() {
		// point the body to the target
		if(SHOOT_TARGET.z < transform.position.z) {
			// turn back
			Vector3 newEulerAngles = transform.rotation.eulerAngles;
			newEulerAngles.y = 180;
			
			Quaternion newQuaternion = transform.rotation;
			newQuaternion.eulerAngles = newEulerAngles;
			transform.rotation = newQuaternion;
		}else{
			// turn close
			Vector3 newEulerAngles = transform.rotation.eulerAngles;
			newEulerAngles.y = 0;
			
			Quaternion newQuaternion = transform.rotation;
			newQuaternion.eulerAngles = newEulerAngles;
			transform.rotation = newQuaternion;
		}
		
		
		// Raise arm to target
		float x = SHOOT_TARGET.z - arm.transform.position.z;
		float y = SHOOT_TARGET.y - arm.transform.position.y;
		float deg = 90;
		if(Mathf.Abs(x) > 0.1f) {
			deg = Mathf.Rad2Deg * Mathf.Atan(y / Mathf.Abs(x));
		}else {
			if(y < 0) {
				deg = -90;
			}
		}
		// Example: deg 45 gives an arm pitch of 45 when x < 0 and 135 when x >= 0.
		if(x < 0) {
			//rotate to top
			arm.transform.rotation = Quaternion.Euler(deg, 0, 0);
		}else{
			//rotate to bottom
			//"positive-0"を下に向けるには0ではなく180指定が必要
			arm.transform.rotation = Quaternion.Euler(180 - deg, 0, 0);
		}
		
		// Shoot appropriate weapon at target
		int weapon = WeaponSwitcher.WEAPON;
		if(weapon == 1) {
			Shoot1(x, deg, laserPrefab);
		}else if(weapon == 2) {
			Shoot1(x, deg, rocketPrefab);
		}else if(weapon == 3) {
			Shoot2(x, deg, flamePrefab);
		}
	}
	
	public virtual void Shoot2(float x, float deg, Transform prefab) {
		// lastShoot is 1 while a flame exists. So a flame already burning keeps firing on the
		// low-energy texture, but a new flame needs the normal texture.
		if(lastShoot == 1 || texEnergyBar.texture != energyBad) {
			//shoot in the direction it is pointing
			float val = Mathf.Cos(deg * Mathf.Deg2Rad);
			if(x < 0) val = 0 - val;
			// The direction follows the arm: for deg 45 and x < 0 it is (0, 0.707, -0.707).
			Quaternion shootRotation = Quaternion.LookRotation(new Vector3(0, Mathf.Sin(deg * Mathf.Deg2Rad), val));
			
			if(weaponObject == null) {
				lastShoot = 1;
				weaponObject = (Transform)Instantiate(prefab, arm.transform.position, shootRotation);
			}else {
				weaponObject.position = arm.transform.position;
				weaponObject.rotation = shootRotation;
			
				float res = energyBar.required * Time.deltaTime;
				energyBar.current = energyBar.current - res;
				
				if(texEnergyBar.texture == energyNormal) {
					// Below 30 the bar switches to the low texture. From then on the flame burns
					// until the remaining energy is no more than one frame's drain. It is then
					// removed and cannot restart until Update restores the texture above 30.
					if(energyBar.current < 30) texEnergyBar.texture = energyBad;
				}else{
					if(energyBar.current <= res) {
						lastShoot = 0;
						if(weaponObject != null) Destroy(weaponObject.gameObject);
					}
				}
			}
		}
	}
	
	public virtual void Shoot1(float x, float deg, Transform prefab) {
		// lastShoot is shared with the flame, and this cooldown only counts down on frames where
		// Shoot runs.
		if (lastShoot <= 0) {
			if (energyBar.current > energyBar.required) {
				lastShoot = shootDelay;
				//shoot in the direction it is pointing
				float val = Mathf.Cos(deg * Mathf.Deg2Rad);
				if(x < 0) val = 0 - val;
				Quaternion shootRotation = Quaternion.LookRotation(new Vector3(0, Mathf.Sin(deg * Mathf.Deg2Rad), val));
			
				Instantiate(prefab, arm.transform.position, shootRotation);
				energyBar.current = energyBar.current - energyBar.required;
			}
		}else{
			lastShoot -= Time.deltaTime;
		}
	}
	
	public virtual void Update() {
		//rotate arm for shooting
		if(SHOOT_TARGET != Vector3.zero) {
			Shoot();
		}else{
			//initialize arm rotation
			Vector3 armAngles = arm.transform.localEulerAngles;
			armAngles.x = 270;
			arm.transform.localEulerAngles = armAngles;
			//delete the upper body laser if it is releasing fire
			lastShoot = 0;
			if(weaponObject != null) Destroy(weaponObject.gameObject);
			
		}
		
		//fallen into hole
		if(transform.position.y < fallLimit) {
			IsHit(Health.HEALTH);
		}
		
		//if the player has landed
		if(MainCameraScript.CONTROL > 0) {
			if(mobileScript.IsGrounded()) { //due to wall collision
				isGrounded = true;
			}else{ //due to ground
				RaycastToGround();
			}
		}else{
			if(pcScript.IsGrounded()) { //due to wall collision
				isGrounded = true;
			}else{ //due to ground
				RaycastToGround();
			}
		}
		
		// With the flame selected, the low texture stays until energy exceeds 30. With other
		// weapons it is cleared at once.
		if(WeaponSwitcher.WEAPON == 3) {
			if(texEnergyBar.texture == energyBad && energyBar.current > 30) {
				Debug.Log("energy set to normal");
				texEnergyBar.texture = energyNormal;
			}
		}else{
			if(texEnergyBar.texture == energyBad) {
				Debug.Log("energy set to normal");
				texEnergyBar.texture = energyNormal;
			}
		}
		
		
		
		
	}
	
	
	//check if player is grounded
	public virtual void RaycastToGround() {
		Ray ray = new Ray(transform.position, new Vector3(0, -1, 0));
		RaycastHit hit;
		// The ray reaches 1 unit down, but only a hit closer than 0.106 counts as grounded.
		if(Physics.Raycast(ray, out hit, 1)) {
			if(hit.distance < 0.106f) {
				isGrounded = true;
			}else{
				isGrounded = false;
			}
		}else{
			isGrounded = false;
		}
	}
	
	public virtual void Main(){}
}
