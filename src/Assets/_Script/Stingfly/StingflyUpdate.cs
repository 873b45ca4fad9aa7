/*
 * Drives a flying enemy that hovers near a set height above ground, wanders, dodges weapons and
 * dives at the player. Update acts only while isUpdating is set and eases the enemy toward
 * nextPos, choosing a new target once it comes within 0.2 of the old one. attackMode steps from 0
 * (wander) to 1 (dive, the only mode in which contact hurts), then to 2 (climb back to hover
 * height), then back to 0. IsHit lowers health and redraws the LineRenderer health bar with a
 * flash; on death it plays explosions, destroys the object and adds to the score.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StingflyUpdate
	: MonoBehaviour
{
	public Transform player;
	
	public float walkAnim = 0.5f;
	public float speed = 0.5f;
	public float toGround = 0.0f;
	public Vector3 nextPos;
	
	public float attackRange = 3;
	public int attackMode = 0;
	public int attackDelay = 0;
	
	public float minZ = -100;
	public float maxZ = 100;
	
	public Transform redDust;
	public Transform explosion;
	
	public bool isUpdating = false;
	public int score = 20;
	
	public float health = 4;
	private bool animating = false;
	private float fullHealth;
	private LineRenderer lineRenderer;
	private float healthBar = 0.3f;
	
	public void Start ()
	{
		// Used as playback speed so the fly clip lasts walkAnim seconds: a 1 s clip with walkAnim
		// 0.5 plays at speed 2.
		float clipLength = animation["fly"].length / walkAnim;
		
		foreach(AnimationState state in animation)
		{
			state.speed = clipLength;
		}
		
		player = GameObject.FindGameObjectWithTag("Player").transform;
		if(toGround == 0)
			toGround = CheckGroundDistance();
		
		// Starting at the current position makes the first Update treat the target as reached and
		// pick a new one.
		nextPos = transform.position;
		
		lineRenderer = (LineRenderer)gameObject.GetComponent("LineRenderer");
		if (lineRenderer != null)
			fullHealth = health;
	}
	
	public void UpdateToGround()
	{
		toGround = CheckGroundDistance();
	}
	
	/// <summary>
	/// Returns 0 when no Ground-tagged collider lies straight below.
	/// </summary>
	public float CheckGroundDistance()
	{
		float distance = 0;
		RaycastHit[] hitInfo;
		hitInfo = Physics.RaycastAll(transform.position, new Vector3(0,-1,0));
		for(int i = 0 ; i < hitInfo.Length ; i++)
		{
			if(hitInfo[i].transform.tag == "Ground")
			{
				distance = hitInfo[i].distance;
				break;
			}
		}
		return distance;
	}
	
	public void Update ()
	{
		if(isUpdating)
		{
			if(player != null)
			{
				if(player.position.z > transform.position.z)
				{
					Vector3 angles = transform.eulerAngles;
					angles.y = 0;
					transform.eulerAngles = angles;
				}
				else
				{
					Vector3 angles = transform.eulerAngles;
					angles.y = 180;
					transform.eulerAngles = angles;
				}
			}
		
			float speedCorrect = 1;
			
			if(attackMode != 0)
			{
				speedCorrect = 2;
				
				if(Vector3.Distance(transform.position, nextPos) < 0.2f)
				{
					attackMode += 1;
					if(attackMode > 2)
					{
						attackMode = 0;
						// Int Random.Range excludes the maximum, so the delay is 2 to 7 wander
						// steps, counted down once per step rather than per frame.
						attackDelay = Random.Range(2, 8);
					}
					else
					{
						// Leaving a dive, the new target restores the hover height: with toGround
						// 1.5 and 0.4 measured now, the enemy rises 1.1.
						float distToGround = toGround - CheckGroundDistance();
						nextPos = transform.position + new Vector3(0,distToGround,0);
					}
				}
			}
			else
			{
				bool weaponCheck = CheckIncomingWeapon();
				
				if(!weaponCheck && Vector3.Distance(transform.position, nextPos) < 0.2f)
				{
					float distPlayer = Vector3.Distance(transform.position, player.position);
					if(distPlayer < attackRange && attackDelay <= 0)
					{
						// Only the value 2 of 0, 1 and 2 starts a dive, so each eligible arrival
						// has a one-in-three chance.
						int seed = Random.Range(0, 3);
						Debug.Log("seed: " + seed);
						if(seed > 1)
						{
							// Gives 0.1 to 0.8 on the enemy's own side of the player.
							float offsetZ = 0.1f * Random.Range(1, 9);
							
							if(player.position.z < transform.position.z)
								offsetZ = -offsetZ;
							
							nextPos = player.position + new Vector3(0,0.3f,offsetZ);
							
							attackMode = 1;
						}
					}
					else
					{
						Debug.Log("AttackDelay: " + attackDelay);
						Vector2 pos = Random.insideUnitCircle * Random.Range(0.5f, 1f);
						
						float predictPosY = CheckGroundDistance() + pos.y;
						
						// Drops the vertical part of the hop when it would leave the height more
						// than 0.3 from toGround.
						if(Mathf.Abs(predictPosY - toGround) > 0.3f)
							pos.y = 0;
						
						nextPos = transform.position + new Vector3(0, pos.y, pos.x);
						
						if(nextPos.z > maxZ)
							nextPos.z = maxZ;
						else if(nextPos.z < minZ)
							nextPos.z = minZ;
						
						if(attackDelay > 0)
							attackDelay -= 1;
					}
				}
			}
			
			// Moving a fixed fraction of the remaining distance each frame slows the enemy near
			// the target, hence the 0.2 arrival threshold.
			transform.position = Vector3.Lerp(transform.position, nextPos, speed*speedCorrect*Time.deltaTime);
		}
	}
	
	public bool CheckIncomingWeapon()
	{
		var colliders = Physics.OverlapSphere(transform.position, 2);
		bool isIncoming = false;
		foreach(Collider col in colliders)
		{
			if(col.tag == "Weapon")
			{
				float dist = Vector3.Distance(transform.position, col.transform.position);
				
				// Projects the weapon forward by its current distance; if that point is within 1
				// in z, the enemy sidesteps away along z. Returns true even without a sidestep,
				// which stops Update choosing a new target that frame.
				Vector3 incomingWeapon = col.transform.position + dist * col.transform.forward;
				
				float moveTo = 0;
				if(Mathf.Abs(incomingWeapon.z - transform.position.z) < 1)
				{
					if(incomingWeapon.z > transform.position.z)
						moveTo = -1;
					else
						moveTo = 1;
				}
				
				Vector3 position = transform.position;
				
				position.z += moveTo * speed * Time.deltaTime;
				
				transform.position = position;
				
				isIncoming = true;
				break;
			}
		}
		return isIncoming;
	}
	
	public void OnTriggerEnter(Collider otherObject)
	{	
		if(otherObject.tag == "Player" && attackMode == 1)
		{
			otherObject.SendMessage("IsHit", 1);
			Instantiate(redDust, transform.position + new Vector3(0, -0.2f, 0), Quaternion.identity);
		}
	}
	
	public IEnumerator IsHit (float damage)
	{
		// Checking health first keeps hits during the half-second death delay from exploding or
		// scoring twice.
		if(health > 0)
		{
			health -= damage;
			UpdateHealthBar();
			
			if(health <= 0)
			{
				Instantiate(explosion, transform.position, transform.rotation);
				yield return new WaitForSeconds(0.5f);
				Instantiate(explosion, transform.position + new Vector3(0.3f,-0.2f,-0.1f), transform.rotation);
				Instantiate(explosion, transform.position + new Vector3(0.2f,0.2f,0), transform.rotation);
				Destroy(gameObject);
				Score.SCORE += score;
			}
		}
	}
	
	public IEnumerator HitAnimation()
	{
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
		
	public void UpdateHealthBar ()
	{
		if(!animating && lineRenderer != null)
			StartCoroutine("HitAnimation");
			
		if (lineRenderer != null)
		{
			// Half-length scales with remaining health: 2 of 4 gives 0.15, drawn from z 0.15 to
			// -0.15.
			var length = healthBar * health / fullHealth;
			lineRenderer.SetPosition(0, new Vector3(0, 0.3f, length));
			lineRenderer.SetPosition(1, new Vector3(0, 0.3f, -length));
		}
	}
}
