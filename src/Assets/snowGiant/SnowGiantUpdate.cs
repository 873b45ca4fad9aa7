/*
 * Drives an enemy that patrols back and forth along z between minZ and maxZ, turns around at each
 * end, and attacks a player it finds close ahead. The attack is a chain: it rises, throws four
 * projectiles from the laser prefab, falls back until a ground raycast hits, lands, idles, and may
 * attack again. Update runs whichever state is current, and several transitions are deferred with
 * Invoke, so a state can change between the scheduling and the call. A weapon-tagged collider
 * ahead puts it into a three-second defend state in which hits are ignored, and a LineRenderer,
 * when present, serves as a shrinking, flashing health bar.
 */
using UnityEngine;
using System;
using System.Collections;
[Serializable]
public class SnowGiantUpdate : MonoBehaviour
{
	/// <summary>
	/// Durations in seconds that Start stretches each clip to; walkAnim, preJumpAnim,
	/// postAttackAnim and attackAnim also time the matching Invoke delays.
	/// </summary>
	public float walkAnim;
	public float preJumpAnim;
	public float dieAnim;
	public float postAttackAnim;
	public float attackAnim;
	public float speed;
	/// <summary>
	/// Facing that the Rotating state turns toward, set by CheckRotation.
	/// </summary>
	public Quaternion rotationTarget;
	/// <summary>
	/// Degrees per second passed to RotateTowards, so a 180-degree turn at 5 takes 36 seconds.
	/// </summary>
	public float rotationSpeed;
	public SnowGiantState state;
	public float targetY;
	public float initY;
	public float smoothTime;
	public float score;
	/// <summary>
	/// Height above the ground hit point that IsGrounded leaves the pivot at when it adjusts.
	/// </summary>
	public float yToLand;
	/// <summary>
	/// Added to ySpeed each second while falling; ySpeed is then subtracted from y once per frame
	/// without scaling by deltaTime.
	/// </summary>
	public float yGravity;
	public float minZ;
	public float maxZ;
	/// <summary>
	/// Patrol end currently headed for; Walking compares it to maxZ by equality, so it must hold
	/// exactly minZ or maxZ.
	/// </summary>
	public float nextZ;
	private float ySpeed;
	private Vector3 velocity;
	public bool isLookingPlayer;
	public float health;
	public Transform player;
	public float attackDistance;
	public Transform iceExplode;
	public Transform laser;
	/// <summary>
	/// Seconds Idle waits before trying PreJump; reset to 1 or 2 while Landing.
	/// </summary>
	private float nextAttack;
	/// <summary>
	/// True while HitAnimation runs, so hits do not start overlapping flash coroutines.
	/// </summary>
	private bool animating;
	private float fullHealth;
	private LineRenderer lineRenderer;
	/// <summary>
	/// Half the bar's length at full health.
	/// </summary>
	private float healthBar;
	/// <summary>
	/// Defaults for a new component; values serialized on the object replace them.
	/// </summary>
	public SnowGiantUpdate()
	{
		walkAnim = 100f;
		preJumpAnim = 1f;
		dieAnim = 2f;
		postAttackAnim = 1f;
		attackAnim = 1f;
		speed = 0.2f;
		rotationSpeed = 5f;
		state = SnowGiantState.Walk;
		smoothTime = 0.5f;
		score = 40f;
		yToLand = 0.1f;
		yGravity = 0.2f;
		minZ = -11.6f;
		maxZ = -9.26f;
		velocity = Vector3.zero;
		health = 6f;
		attackDistance = 4f;
		healthBar = 0.5f;
	}

	/// <summary>
	/// fullHealth is recorded only when a LineRenderer exists, matching the null check in
	/// UpdateHealthBar that is the only reader of it.
	/// </summary>
	public virtual void Start()
	{
		lineRenderer = gameObject.GetComponent("LineRenderer") as LineRenderer;
		if (lineRenderer != null)
		{
			fullHealth = health;
		}
		// Speed = clip length / wanted duration, so a 2-second walk clip with walkAnim 100 plays
		// at 0.02 and lasts 100 seconds.
		animation["walk"].speed = animation["walk"].length / walkAnim;
		animation["pre_jump"].speed = animation["pre_jump"].length / preJumpAnim;
		animation["attack"].speed = animation["attack"].length / attackAnim;
		animation["post_attack"].speed = animation["post_attack"].length / postAttackAnim;
		animation["die"].speed = animation["die"].length / dieAnim;
		// A y angle near 0 means facing +z, so it heads for maxZ; anything else heads for minZ.
		if (transform.rotation.eulerAngles.y < 1f)
		{
			nextZ = maxZ;
		}
		else
		{
			nextZ = minZ;
		}
		player = GameObject.FindGameObjectWithTag("Player").transform;
		Walk();
	}

	/// <summary>
	/// Starts an attack only from Idle with the player within attackDistance; out of range it walks
	/// instead. Jump fires at 80% of the pre-jump clip, and the rise is a random 0.5 to 0.9 above
	/// the current y.
	/// </summary>
	public virtual void PreJump()
	{
		if (state == SnowGiantState.Die || player == null)
		{
			return;
		}
		if (Vector3.Distance(player.position, transform.position) <= attackDistance)
		{
			if (state == SnowGiantState.Idle)
			{
				state = SnowGiantState.PreJump;
				targetY = transform.position.y + UnityEngine.Random.Range(0.5f, 0.9f);
				Invoke("Jump", preJumpAnim * 0.8f);
			}
		}
		else
		{
			UnityEngine.Debug.Log("WALK ON PREJUMP");
			Walk();
		}
	}

	/// <summary>
	/// Leaves Deffend alone, so a defence begun during PreJump cancels the pending jump.
	/// </summary>
	public virtual void Jump()
	{
		if (state == SnowGiantState.Die)
		{
			return;
		}
		if (state != SnowGiantState.Deffend)
		{
			state = SnowGiantState.Jump;
		}
	}

	public virtual void Walk()
	{
		if (state == SnowGiantState.Die)
		{
			return;
		}
		state = SnowGiantState.Walk;
	}

	/// <summary>
	/// Casts down from 0.5 above the pivot for yToLand + 0.5. With adjust, y is raised by rayLength
	/// minus the hit distance: with yToLand 0.1 and a hit at 0.55 it rises 0.05, leaving the pivot
	/// 0.1 above the hit point.
	/// </summary>
	public virtual bool IsGrounded(bool adjust)
	{
		RaycastHit raycastHit = default(RaycastHit);
		Vector3 origin = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
		float rayLength = yToLand + 0.5f;
		if (Physics.Raycast(origin, -Vector3.up, out raycastHit, rayLength) && raycastHit.collider.tag == "Ground")
		{
			if (adjust)
			{
				UnityEngine.Debug.Log("Hit tag: " + raycastHit.collider.tag);
				Vector3 position = transform.position;
				position.y += rayLength - raycastHit.distance;
				transform.position = position;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Spawns four projectiles: one dropped with no speed, then three with rising upward and
	/// forward speed bands. With attackDistance 4 those forward bands are 0.4–0.8, 0.8–1.6 and
	/// 1.6–2.4, made negative when facing 180 degrees. The spawn sits 0.4 behind along z unless
	/// facing near 0, where it sits 0.4 ahead.
	/// </summary>
	public virtual void PostAttack()
	{
		if (state == SnowGiantState.Die)
		{
			return;
		}
		state = SnowGiantState.PostAttack;
		Vector3 spawnOffset = new Vector3(0f, 0.3f, -0.4f);
		if (Mathf.Abs(transform.rotation.eulerAngles.y) < 5f)
		{
			spawnOffset.z = 0.4f;
		}
		Transform bomb = (Transform)UnityEngine.Object.Instantiate(laser, transform.position + spawnOffset, transform.rotation);
		BombLaser2Update component = bomb.GetComponent("BombLaser2Update") as BombLaser2Update;
		component.speedY = 0f;
		component.speedZ = 0f;
		component.gravity = 1f;
		bomb = (Transform)UnityEngine.Object.Instantiate(laser, transform.position + spawnOffset, transform.rotation);
		component = bomb.GetComponent("BombLaser2Update") as BombLaser2Update;
		component.speedY = UnityEngine.Random.Range(0.3f, 0.5f);
		component.speedZ = UnityEngine.Random.Range(attackDistance * 0.1f, attackDistance * 0.2f);
		if (Mathf.Abs(transform.rotation.eulerAngles.y - 180f) < 5f)
		{
			component.speedZ = 0f - component.speedZ;
		}
		component.gravity = 1f;
		bomb = (Transform)UnityEngine.Object.Instantiate(laser, transform.position + spawnOffset, transform.rotation);
		component = bomb.GetComponent("BombLaser2Update") as BombLaser2Update;
		component.speedY = UnityEngine.Random.Range(0.5f, 1f);
		component.speedZ = UnityEngine.Random.Range(attackDistance * 0.2f, attackDistance * 0.4f);
		if (Mathf.Abs(transform.rotation.eulerAngles.y - 180f) < 5f)
		{
			component.speedZ = 0f - component.speedZ;
		}
		component.gravity = 1f;
		bomb = (Transform)UnityEngine.Object.Instantiate(laser, transform.position + spawnOffset, transform.rotation);
		component = bomb.GetComponent("BombLaser2Update") as BombLaser2Update;
		component.speedY = UnityEngine.Random.Range(0.5f, 1f);
		component.speedZ = UnityEngine.Random.Range(attackDistance * 0.4f, attackDistance * 0.6f);
		if (Mathf.Abs(transform.rotation.eulerAngles.y - 180f) < 5f)
		{
			component.speedZ = 0f - component.speedZ;
		}
		component.gravity = 1f;
		// The fall starts only if the state is still PostAttack when this fires.
		Invoke("PostJump", postAttackAnim);
	}

	public virtual void PostJump()
	{
		if (state == SnowGiantState.PostAttack)
		{
			// Initial per-frame drop, 0.02 with the default yGravity.
			ySpeed = yGravity * 0.1f;
			state = SnowGiantState.PostJump;
		}
	}

	public virtual void Idle()
	{
		if (state == SnowGiantState.Die)
		{
			return;
		}
		state = SnowGiantState.Idle;
	}

	/// <summary>
	/// At a patrol end, attacks instead of turning if the player is within attackDistance and lies
	/// further along the current direction; otherwise flips nextZ and starts rotating to the
	/// opposite facing.
	/// </summary>
	public virtual void CheckRotation()
	{
		if (Mathf.Abs(transform.eulerAngles.y - 180f) < 5f)
		{
			if (transform.position.z < minZ)
			{
				float distance = Vector3.Distance(transform.position, player.position);
				UnityEngine.Debug.Log("Distance: " + distance);
				if (distance < attackDistance && player.position.z < transform.position.z)
				{
					state = SnowGiantState.Idle;
					PreJump();
					return;
				}
				UnityEngine.Debug.Log("Switch to MAXZ");
				nextZ = maxZ;
				rotationTarget = Quaternion.Euler(transform.eulerAngles.x, 0f, transform.eulerAngles.z);
				state = SnowGiantState.Rotating;
			}
		}
		else if (Mathf.Abs(transform.eulerAngles.y - 0f) < 5f && transform.position.z > maxZ)
		{
			float distance = Vector3.Distance(transform.position, player.position);
			if (distance < attackDistance && player.position.z > transform.position.z)
			{
				state = SnowGiantState.Idle;
				PreJump();
				return;
			}
			UnityEngine.Debug.Log("Switch to MAXZ");
			nextZ = minZ;
			rotationTarget = Quaternion.Euler(transform.eulerAngles.x, 180f, transform.eulerAngles.z);
			state = SnowGiantState.Rotating;
		}
	}

	/// <summary>
	/// Moves at speed units per second toward nextZ, then checks whether the end has been passed; a
	/// missing player drops it to Idle.
	/// </summary>
	public virtual void Walking()
	{
		if (player == null)
		{
			state = SnowGiantState.Idle;
			return;
		}
		animation.Play("walk");
		if (nextZ == maxZ)
		{
			Vector3 position = transform.position;
			position.z += speed * Time.deltaTime;
			transform.position = position;
		}
		else
		{
			Vector3 position = transform.position;
			position.z -= speed * Time.deltaTime;
			transform.position = position;
		}
		CheckRotation();
	}

	/// <summary>
	/// Walk, PreJump and Idle each check for an incoming weapon; a hit switches to Deffend and
	/// schedules Walk three seconds later.
	/// </summary>
	public virtual void Update()
	{
		if (state == SnowGiantState.Walk)
		{
			Walking();
			if (CheckIncomingWeapon())
			{
				state = SnowGiantState.Deffend;
				animation.Play("pre_deffend");
				Invoke("Walk", 3f);
			}
		}
		else if (state == SnowGiantState.PreJump)
		{
			animation.Play("pre_jump");
			if (CheckIncomingWeapon())
			{
				state = SnowGiantState.Deffend;
				animation.Play("pre_deffend");
				Invoke("Walk", 3f);
			}
		}
		else
		{
			if (state == SnowGiantState.Jump)
			{
				// SmoothDamp keeps its velocity across frames in the velocity field; within 0.1 of
				// targetY the attack starts and PostAttack is scheduled after the attack clip's
				// duration.
				transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, targetY, transform.position.z), ref velocity, smoothTime);
				animation.Play("jumping");
				if (Mathf.Abs(transform.position.y - targetY) < 0.1f)
				{
					state = SnowGiantState.Attack;
					Invoke("PostAttack", attackAnim);
				}
			}
			else if (state == SnowGiantState.Attack)
			{
				animation.Play("attack");
			}
			else if (state == SnowGiantState.PostAttack)
			{
				animation.Play("post_attack");
			}
			else if (state == SnowGiantState.PostJump)
			{
				animation.Play("jumping");
				// Accelerating fall until IsGrounded both detects and snaps to the ground; Idle
				// follows after half the pre-jump duration.
				ySpeed += yGravity * Time.deltaTime;
				Vector3 position = transform.position;
				position.y -= ySpeed;
				transform.position = position;
				if (IsGrounded(true))
				{
					state = SnowGiantState.Landing;
					Invoke("Idle", preJumpAnim * 0.5f);
				}
			}
			else if (state == SnowGiantState.Landing)
			{
				// The int overload returns 1 or 2; it is rerolled every Landing frame, so the
				// value at the moment Idle fires is what counts.
				nextAttack = UnityEngine.Random.Range(1, 3);
				animation.Play("pre_jump");
			}
			else if (state == SnowGiantState.Rotating)
			{
				animation.Play("walk");
				transform.rotation = Quaternion.RotateTowards(transform.rotation, rotationTarget, Time.deltaTime * rotationSpeed);
				// Exact zero angle is reached because RotateTowards stops on the target once the
				// remaining angle fits in one step.
				if (Quaternion.Angle(rotationTarget, transform.rotation) == 0f)
				{
					if (player == null)
					{
						state = SnowGiantState.Idle;
						return;
					}
					float distance = Vector3.Distance(transform.position, player.position);
					UnityEngine.Debug.Log("DISTACE AFTER ROTATION: " + distance);
					if (distance < attackDistance)
					{
						UnityEngine.Debug.Log("ATTACK AFTER ROTATION");
						if (Mathf.Abs(transform.eulerAngles.y - 180f) < 5f)
						{
							if (player.position.z < transform.position.z)
							{
								state = SnowGiantState.Idle;
								PreJump();
								return;
							}
						}
						else if (Mathf.Abs(transform.eulerAngles.y - 0f) < 5f && player.position.z > transform.position.z)
						{
							state = SnowGiantState.Idle;
							PreJump();
							return;
						}
					}
					state = SnowGiantState.Walk;
				}
			}
			else if (state == SnowGiantState.Idle)
			{
				animation.Play("idle");
				if (CheckIncomingWeapon())
				{
					state = SnowGiantState.Deffend;
					animation.Play("pre_deffend");
					Invoke("Walk", 3f);
					return;
				}
				nextAttack -= Time.deltaTime;
				if (nextAttack < 0f)
				{
					// Called each frame once the timer runs out; PreJump either moves to PreJump
					// state or back to Walk, so it does not repeat.
					PreJump();
				}
			}
			else
			{
				if (state == SnowGiantState.Deffend)
				{
					return;
				}
				// A dying giant keeps falling with the same per-frame gravity until grounded,
				// while Die is pending.
				if (state == SnowGiantState.Die && !IsGrounded(true))
				{
					ySpeed += yGravity * Time.deltaTime;
					Vector3 position = transform.position;
					position.y -= ySpeed;
					transform.position = position;
				}
			}
		}
	}

	/// <summary>
	/// Landing on the player during the fall restarts the attack cycle; walking into the player
	/// sends it one point of damage through IsHit and spawns an ice explosion.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (state == SnowGiantState.PostJump)
		{
			if (other.tag == "Player")
			{
				state = SnowGiantState.Idle;
				PreJump();
			}
		}
		else if (state == SnowGiantState.Walk)
		{
			UnityEngine.Debug.Log("On Trigger Enter WALK");
			if (other.tag == "Player")
			{
				other.SendMessage("IsHit", 1);
				UnityEngine.Debug.Log("On Trigger Enter WALK PLAYER");
				UnityEngine.Object.Instantiate(iceExplode, transform.position, transform.rotation);
			}
		}
	}

	/// <summary>
	/// Flashes the bar red, green, red, green at 0.2-second steps and clears the flag after the
	/// last one.
	/// </summary>
	public virtual IEnumerator HitAnimation()
	{
		UnityEngine.Debug.Log("Animating");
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

	public virtual void UpdateHealthBar()
	{
		if (lineRenderer != null)
		{
			// Half-length scales with remaining health: with health 3 of 6 the offset is 0.25,
			// drawing a bar of length 0.5 centred on z 0.
			float offset = healthBar * health / fullHealth;
			lineRenderer.SetPosition(0, new Vector3(0f, 1f, 0f + offset));
			lineRenderer.SetPosition(1, new Vector3(0f, 1f, 0f - offset));
		}
	}

	public virtual void Die()
	{
		// Three explosions at z, z + 0.2 and z - 0.2, then the object is removed.
		Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		UnityEngine.Object.Instantiate(iceExplode, position, transform.rotation);
		position.z += 0.2f;
		UnityEngine.Object.Instantiate(iceExplode, position, transform.rotation);
		position.z -= 0.4f;
		UnityEngine.Object.Instantiate(iceExplode, position, transform.rotation);
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Ignores hits once health is gone or while defending. The score and the Die timer are applied
	/// only on the first hit that brings health to zero or below.
	/// </summary>
	public virtual void IsHit(float damage)
	{
		if (health > 0f)
		{
			if (state == SnowGiantState.Deffend)
			{
				return;
			}
			UnityEngine.Debug.Log("bullet is hit: " + damage);
			health -= damage;
			if (health <= 0f)
			{
				if (state != SnowGiantState.Die)
				{
					state = SnowGiantState.Die;
					ySpeed = 0.5f * yGravity;
					animation.Play("die");
					Invoke("Die", dieAnim);
					Score.SCORE = (int)(Score.SCORE + score);
				}
				UpdateHealthBar();
			}
			else
			{
				if (!animating && lineRenderer != null)
				{
					StartCoroutine("HitAnimation");
				}
				UpdateHealthBar();
			}
		}
	}

	public virtual bool CheckIncomingWeapon()
	{
		// A radius-2 sphere centred 2 units ahead covers from the giant's position out to 4 units
		// in front.
		Collider[] colliders = Physics.OverlapSphere(transform.position + transform.forward * 2f, 2f);
		for (int i = 0; i < colliders.Length; i++)
		{
			Collider collider = colliders[i];
			if (collider.tag == "Weapon")
			{
				UnityEngine.Debug.Log("There is incoming weapon");
				return true;
			}
		}
		return false;
	}
}
