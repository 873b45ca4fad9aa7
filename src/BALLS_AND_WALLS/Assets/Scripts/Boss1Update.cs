/*
 * Drives a boss that hops between preset positions, firing bursts of balls while it stands and
 * dropping lasers while airborne. Update checks isMoving, isAnimating and isGrounded in turn.
 * While the player is farther than maxDistanceToPlayer, the boss runs JumpAnimation:
 * DecideNextMove picks a target, CalculateSpeed sets an arc, and Update flies it until t runs out.
 * It then snaps to the target, corrects its height with AdjustGroundPos and plays
 * LandingAnimation. While the player is close, it calls ShootBall instead. IsHit lowers health,
 * can trigger a jump, and flashes and shortens a LineRenderer health bar; at zero it explodes and
 * adds score.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Boss1Update : MonoBehaviour
{
	/// <summary>
	/// Seconds each jump phase should last. Start sets each clip's speed to the reciprocal, so a
	/// one-second clip fills this time; animJump 0.5 gives speed 2.
	/// </summary>
	public float animPreJump;

	public float animJump;

	public float animPostJump;

	public bool isGrounded;

	public bool isAnimating;

	public float deltaTime;

	/// <summary>
	/// Gap from the ray origin, rayOffset above the pivot, down to the nearest Ground collider,
	/// measured in InitGroundPos. The initial 100 only seeds the minimum search.
	/// </summary>
	public float distanceToGround;

	public float rayOffset;

	public float gravity;

	public float vSpeed;

	public float hSpeed;

	/// <summary>
	/// Remaining flight time in seconds, set by CalculateSpeed and counted down each airborne
	/// frame. Landing happens once it reaches 0.01.
	/// </summary>
	public float t;

	public float zDefaultSpeed;

	public int currentPos;

	/// <summary>
	/// Jump targets. Start overwrites index 0 with the spawn position, so the array needs at least
	/// one entry.
	/// </summary>
	public Vector3[] positions;

	public Transform player;

	public float maxDistanceToPlayer;

	public float laserDelay;

	public float laserPeriod;

	public Transform laserPrefab;

	public Transform ballPrefab;

	public float ballShortPeriod;

	public int ballShortPeriodCounter;

	public float ballLongPeriod;

	public float ballTimeCount;

	public int ballShootCount;

	public float health;

	public bool isMoving;

	public Transform explosion;

	public int score;

	private bool animating;

	private float fullHealth;

	private LineRenderer lineRenderer;

	/// <summary>
	/// Half-length of the health bar line at full health.
	/// </summary>
	private float healthBar;



	public Boss1Update()
	{
		animPreJump=1;
		animJump=0.5f;
		animPostJump=1;
		isGrounded=true;
		distanceToGround=100;
		rayOffset=0.3f;
		gravity=0.5f;
		zDefaultSpeed=1.5f;
		maxDistanceToPlayer=3.5f;
		laserPeriod=1;
		ballShortPeriod=1;
		ballShortPeriodCounter=3;
		ballLongPeriod=5;
		health=20;
		score=100;
		healthBar=0.2f;
	}


	public virtual void Start()
	{
		animation["postjump"].speed=1/animPostJump;
		animation["prejump"].speed=1/animPreJump;
		animation["jump"].speed=1/animJump;
		InitGroundPos();
		animation.Play("idle");
		positions[0]=transform.position;
		// Throws here unless an object tagged Player exists when the boss starts.
		player=GameObject.FindGameObjectWithTag("Player").transform;
		lineRenderer=(LineRenderer)gameObject.GetComponent("LineRenderer");
		fullHealth=health;
	}


	public virtual void InitGroundPos()
	{
		Debug.Log("InitGroundPos");
		// Casts 5 units down and keeps the smallest distance among hits tagged Ground. With no
		// such hit, distanceToGround stays 100.
		Ray ray=new Ray(transform.position+new Vector3(0,rayOffset,0),new Vector3(0,-1,0));
		RaycastHit[] hits=Physics.RaycastAll(ray,5);
		Debug.Log("Num of hits: "+hits.Length);
		for(int i=0;i<hits.Length;i++)
		{
			if(hits[i].transform.tag=="Ground" && (distanceToGround>hits[i].distance))
			{
				distanceToGround=hits[i].distance;
			}
		}
	}


	public virtual void AdjustGroundPos()
	{
		Ray ray=new Ray(transform.position+new Vector3(0,rayOffset,0),new Vector3(0,-1,0));
		// After a landing snap, a Ground hit nearer than the recorded gap means the boss sits too
		// low, so it is lifted by the difference. A gap of 0.3 and a hit at 0.1 raise it 0.2. It
		// is never lowered.
		RaycastHit[] hits=Physics.RaycastAll(ray,distanceToGround+0.5f);
		for(int i=0;i<hits.Length;i++)
		{
			if(hits[i].transform.tag=="Ground" && (hits[i].distance<distanceToGround))
			{
				Vector3 pos=transform.position;
				pos.y+=distanceToGround-hits[i].distance;
				transform.position=pos;
				break;
			}
		}
	}


	public virtual bool DecideNextMove()
	{
		// Collects the indices of positions farther than maxDistanceToPlayer from the player and
		// picks one at random. Returns true only when the pick differs from currentPos, so a
		// repeated pick or a null player keeps the boss grounded, and Update tries again next
		// frame.
		UnityScript.Lang.Array nextPos=new UnityScript.Lang.Array();
		if(player!=null)
		{
			for(int i=0;i<positions.Length;i++)
			{
				Debug.Log("i: "+i+", distance: "+Vector3.Distance(player.position,positions[i]));
				if(Vector3.Distance(player.position,positions[i])>maxDistanceToPlayer)
				{
					nextPos.Add(i);
				}
			}
		}
		if(nextPos.length>0)
		{
			int index=UnityEngine.Random.Range(0,nextPos.length);
			Debug.Log("index: "+index+", newPos: "+nextPos[index]);
			if(currentPos!=(int)nextPos[index])
			{
				currentPos=(int)nextPos[index];
				return true;
			}
		}
		return false;
	}


	public virtual bool IsNeedToMove()
	{
		// Returns false only when the player is within maxDistanceToPlayer; a missing player
		// counts as needing to move.
		if((player!=null) && (Vector3.Distance(player.position,transform.position)<maxDistanceToPlayer))
		{
			return false;
		}
		else
		{
			return true;
		}
	}


	public virtual void ShootBall()
	{
		// Fires in bursts: ballShortPeriodCounter balls spaced ballShortPeriod apart, then a
		// ballLongPeriod pause. The defaults give 3 balls one second apart, then a 5-second gap
		// after the last.
		ballTimeCount+=Time.deltaTime;
		if(ballShootCount<ballShortPeriodCounter)
		{
			if(ballTimeCount>ballShortPeriod)
			{
				ballTimeCount=0;
				ballShootCount++;
				Transform ball=(Transform)Instantiate(ballPrefab,transform.position+new Vector3(0,0.5f,0),transform.rotation);
				BallUpdate script=(BallUpdate)ball.GetComponent("BallUpdate");
				script.currentSpeed.z=0.5f;
				script.currentSpeed.y=0.2f;
				script.lifeTime=20;
				script.crashWall=true;
			}
		}
		else
		{
			if(ballTimeCount>ballLongPeriod)
			{
				// Setting the timer to ballShortPeriod instead of 0 makes the first ball of the
				// next burst fire on the very next frame.
				ballTimeCount=ballShortPeriod;
				ballShootCount=0;
			}
		}
	}


	public virtual void Update()
	{
		if(isMoving)
		{
			if(!(isAnimating))
			{
				if(isGrounded)
				{
					hSpeed=0;
					vSpeed=0;
					deltaTime+=Time.deltaTime;
					if(IsNeedToMove())
					{
						// JumpAnimation sets isAnimating at once, so only one coroutine starts per
						// jump.
						StartCoroutine("JumpAnimation");
					}
					else
					{
						ShootBall();
					}
				}
				else
				{
					// Steps the arc from CalculateSpeed once per frame. The snap to the exact
					// target on landing absorbs any accumulated error.
					Vector3 pos=transform.position;
					pos.y+=vSpeed*Time.deltaTime;
					transform.position=pos;
					pos=transform.position;
					pos.z+=hSpeed*Time.deltaTime;
					transform.position=pos;
					vSpeed-=(gravity*Time.deltaTime);
					t-=Time.deltaTime;
					laserDelay-=Time.deltaTime;
					// Drops a laser every laserPeriod seconds while airborne. CalculateSpeed
					// resets the countdown, so the first laser falls one period after takeoff.
					if(laserDelay<0)
					{
						laserDelay=laserPeriod;
						Transform laser=(Transform)Instantiate(laserPrefab,transform.position,Quaternion.identity);
						BombLaserUpdate script=(BombLaserUpdate)laser.GetComponent("BombLaserUpdate");
						script.maxDistance=10;
						script.speedY=2;
					}
					if(t<=0.01f)
					{
						transform.position=positions[currentPos];
						AdjustGroundPos();
						vSpeed=0;
						hSpeed=0;
						isGrounded=true;
						StartCoroutine("LandingAnimation");
					}
				}
			}
			CheckRotation();
		}
	}


	public virtual void CheckRotation()
	{
		if(player!=null)
		{
			// Yaw 0 when the player is ahead on z, 180 otherwise.
			if(player.position.z>transform.position.z)
			{
				Vector3 angles=transform.eulerAngles;
				angles.y=0;
				transform.eulerAngles=angles;
			}
			else
			{
				Vector3 angles=transform.eulerAngles;
				angles.y=180;
				transform.eulerAngles=angles;
			}
		}
	}


	public virtual IEnumerator JumpAnimation()
	{
		// isAnimating pauses Update's movement and shooting during the wind-up. Speeds are
		// computed halfway through the jump clip, and then Update starts the airborne phase. If no
		// new target is chosen, the flag simply drops again.
		isAnimating=true;
		deltaTime=0;
		if(DecideNextMove())
		{
			isGrounded=false;
			animation.Play("prejump");
			yield return new WaitForSeconds(animPreJump);
			animation.Play("jump");
			yield return new WaitForSeconds(animJump/2);
			CalculateSpeed();
		}
		isAnimating=false;
	}


	public virtual IEnumerator LandingAnimation()
	{
		isAnimating=true;
		animation.Play("postjump");
		yield return new WaitForSeconds(animPostJump);
		animation.Play("idle");
		// Clearing the ball counters makes the first burst after landing wait a full
		// ballShortPeriod.
		ballTimeCount=0;
		ballShootCount=0;
		isAnimating=false;
	}


	public virtual void CalculateSpeed()
	{
		Vector3 pos=positions[currentPos];
		// Flight time is horizontal distance over zDefaultSpeed, at least 2 s. For a height change
		// dis, vSpeed = dis/t + g·t/2 arrives at that height after t under gravity g, and delta is
		// the apex time vSpeed/g. For a level target the apex is at t/2: dz 3, dis 0 and g 0.5
		// give t 2, vSpeed 0.5 and hSpeed 1.5.
		t=Mathf.Abs(pos.z-this.transform.position.z)/zDefaultSpeed;
		if(t<2)
		{
			t=2;
		}
		laserDelay=laserPeriod;
		float dis=pos.y-this.transform.position.y;
		float delta=t/2;
		if(Mathf.Abs(dis)>0.01f)
		{
			vSpeed=dis/t+0.5f*gravity*t;
			delta=vSpeed/gravity;
		}
		else
		{
			vSpeed=gravity*delta;
		}
		// If the apex falls after t, t moves to the mirror time 2·delta − t on the way down, where
		// the height is the same. With dz 3 and dis 2: t 2, vSpeed 1.5, delta 3, so t becomes 4
		// and hSpeed 0.75.
		if(delta>t)
		{
			t=2*delta-t;
		}
		hSpeed=(pos.z-this.transform.position.z)/t;
		Debug.Log("V: "+vSpeed+", H: "+hSpeed);
	}


	public virtual void IsHit(float damage)
	{
		// Hits after death are ignored. Destroy takes effect at the end of the frame, so transform
		// is still readable for the explosion below.
		if(health<=0)
		{
			return;
		}
		health-=damage;
		if(health<=0)
		{
			Destroy(this.gameObject);
			Instantiate(explosion,transform.position,transform.rotation);
			Score.SCORE+=score;
		}
		else
		{
			// A hit while the boss stands idle makes it jump away.
			if(!(isAnimating) && (isGrounded))
			{
				StartCoroutine("JumpAnimation");
			}
			if(!(animating) && (lineRenderer!=null))
			{
				StartCoroutine("HitAnimation");
			}
			UpdateHealthBar();
		}
	}


	public virtual IEnumerator HitAnimation()
	{
		// The animating flag keeps overlapping hits from starting a second flash. The flash lasts
		// 0.6 s and ends green.
		animating=true;
		lineRenderer.SetColors(Color.red,Color.red);
		yield return new WaitForSeconds(0.2f);
		lineRenderer.SetColors(Color.green,Color.green);
		yield return new WaitForSeconds(0.2f);
		lineRenderer.SetColors(Color.red,Color.red);
		yield return new WaitForSeconds(0.2f);
		lineRenderer.SetColors(Color.green,Color.green);
		animating=false;
	}


	public virtual void UpdateHealthBar()
	{
		if(lineRenderer!=null)
		{
			// Endpoints at ±offset on z give a bar 2·healthBar·health/fullHealth long; 10 of 20
			// health with healthBar 0.2 gives 0.2.
			float offset=healthBar*health/fullHealth;
			lineRenderer.SetPosition(0,new Vector3(0,0.5f,offset));
			lineRenderer.SetPosition(1,new Vector3(0,0.5f,0-offset));
		}
	}
}
