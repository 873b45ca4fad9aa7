/*
 * A cannon that fires a configurable ball from InvokeRepeating every shootInterval seconds while
 * startShooting is set, with speed taken from its barrel's facing. Clearing startShooting cancels
 * the repeat, and isShooting records whether one is scheduled, so CheckIsShooting sets it up only
 * once. IsHit lowers health and updates a flashing LineRenderer bar. At zero it stops firing,
 * plays three explosions over 0.7 seconds, then destroys the cannon and adds its score.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class CannonUpdate : MonoBehaviour
{
	public Transform bulletPrefab;

	public Transform canonBody;

	public Transform explosion;

	public float health;

	public int score;

	public bool startShooting;

	public float shootInterval;

	public bool bulletGravity;

	public float bulletSpeed;

	/// <summary>
	/// Applied only when above 0; the default −1 keeps the ball prefab's own bounce factor.
	/// </summary>
	public float bulletBounce;

	public bool bulletCrashWall;

	public bool bulletCrashGround;

	public float bulletLifeTime;

	private Transform player;

	private bool isShooting;

	private bool animating;

	private float fullHealth;

	private LineRenderer lineRenderer;

	private float healthBar;



	public CannonUpdate()
	{
		health=5;
		score=20;
		startShooting=true;
		shootInterval=3;
		bulletSpeed=1;
		bulletBounce=-1;
		bulletCrashWall=true;
		bulletLifeTime=100;
		healthBar=0.3f;
	}


	public virtual void Start()
	{
		player=GameObject.FindWithTag("Player").transform;
		lineRenderer=(LineRenderer)gameObject.GetComponent("LineRenderer");
		if(lineRenderer!=null)
		{
			fullHealth=health;
		}
	}


	public virtual void Update()
	{
		if(startShooting)
		{
			CheckIsShooting();
		}
		else
		{
			if(IsInvoking("Shoot"))
			{
				isShooting=false;
				CancelInvoke("Shoot");
			}
		}
	}


	public virtual void CheckIsShooting()
	{
		if(!(isShooting))
		{
			isShooting=true;
			// First shot after 0.1 s, then every shootInterval seconds. Changing shootInterval
			// later does not affect a repeat already running.
			InvokeRepeating("Shoot",0.1f,shootInterval);
		}
	}


	public virtual void Shoot()
	{
		Vector3 move=canonBody.transform.forward;
		Transform bullet=(Transform)Instantiate(bulletPrefab,transform.position+new Vector3(0,0.36f,0),transform.rotation);
		BallUpdate script=(BallUpdate)bullet.GetComponent("BallUpdate");
		script.applyGravity=bulletGravity;
		if(!(bulletGravity))
		{
			// Without gravity, the ball's gravity value is zeroed as well as its flag.
			script.gravity=0;
		}
		Debug.Log("bullet move: "+move);
		// The ball's vertical speed takes the barrel's forward z and its z speed the forward y,
		// each scaled by bulletSpeed.
		script.currentSpeed.y=move.z*bulletSpeed;
		script.currentSpeed.z=move.y*bulletSpeed;
		if(bulletBounce>0)
		{
			script.bounceFactor=bulletBounce;
		}
		script.crashWall=bulletCrashWall;
		script.crashGround=bulletCrashGround;
		script.lifeTime=bulletLifeTime;
	}


	/// <summary>
	/// As an iterator, the body runs only when started as a coroutine. The health check also blocks
	/// further hits during the 0.7 s death sequence, since health is already at or below zero then.
	/// </summary>
	public virtual IEnumerator IsHit(float damage)
	{
		if(health>0)
		{
			health-=damage;
			UpdateHealthBar();
			if(health<=0)
			{
				startShooting=false;
				if(isShooting)
				{
					isShooting=false;
					CancelInvoke("Shoot");
				}
				Instantiate(explosion,transform.position,transform.rotation);
				yield return new WaitForSeconds(0.5f);
				// Later explosions are jittered by up to 0.2 on y and z.
				Instantiate(explosion,transform.position+new Vector3(0,UnityEngine.Random.Range(-0.2f,0.2f),UnityEngine.Random.Range(-0.2f,0.2f)),transform.rotation);
				yield return new WaitForSeconds(0.2f);
				Instantiate(explosion,transform.position+new Vector3(0,UnityEngine.Random.Range(-0.2f,0.2f),UnityEngine.Random.Range(-0.2f,0.2f)),transform.rotation);
				Destroy(this.gameObject);
				Score.SCORE+=score;
			}
		}
	}


	public virtual IEnumerator HitAnimation()
	{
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
		if(!(animating) && (lineRenderer!=null))
		{
			StartCoroutine("HitAnimation");
		}
		if(lineRenderer!=null)
		{
			// Bar half-length is healthBar·health/fullHealth: 0.3 at full health and 0.15 at 2.5
			// of 5.
			float offset=healthBar*health/fullHealth;
			lineRenderer.SetPosition(0,new Vector3(0,0.9f,offset));
			lineRenderer.SetPosition(1,new Vector3(0,0.9f,0-offset));
		}
	}
}
