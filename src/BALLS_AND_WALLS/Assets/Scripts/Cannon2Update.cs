/*
 * A turret whose body turns about the vertical axis and fires a laser pair, one toward +z and one
 * toward −z, each time its yaw passes a quarter turn. It pauses for a second per volley. IsHit
 * lowers health and flashes and shortens a LineRenderer health bar; at zero it spawns an
 * explosion, removes the turret and adds to the score.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Cannon2Update : MonoBehaviour
{
	public float health;

	public Transform laser;

	public Transform body;

	public Transform explosion;

	public Transform dust;

	public int score;

	public bool isUpdating;

	public float shootRange;

	/// <summary>
	/// Next yaw in degrees at which to stop and fire: 90, 180, 270, then 360.
	/// </summary>
	private int nextY;

	private bool isShooting;

	private bool animating;

	private float fullHealth;

	private LineRenderer lineRenderer;

	private float healthBar;



	public Cannon2Update()
	{
		health=5;
		score=15;
		shootRange=3.3f;
		nextY=90;
		healthBar=0.3f;
	}


	public virtual void Start()
	{
		// fullHealth is set only when a LineRenderer exists, which matches the only place it is
		// read.
		lineRenderer=(LineRenderer)gameObject.GetComponent("LineRenderer");
		if(lineRenderer!=null)
		{
			fullHealth=health;
		}
	}


	public virtual void UpdateBody()
	{
		if(!(isShooting))
		{
			body.RotateAround(new Vector3(0,1,0),0.75f*Time.deltaTime);
			// Euler yaw wraps within 0–360 and never exceeds 360, so the last quarter is detected
			// by the wrap to below 90. The body snaps to 0 and the cycle restarts at 90.
			if(nextY==360)
			{
				if(body.eulerAngles.y<90)
				{
					Vector3 angles=body.eulerAngles;
					angles.y=0;
					body.eulerAngles=angles;
					StartCoroutine_Auto(shoot());
					nextY=90;
					return;
				}
			}
			// Passing the boundary snaps yaw onto it before firing, so volleys leave at exact
			// quarter turns.
			if(body.eulerAngles.y>nextY)
			{
				Vector3 angles=body.eulerAngles;
				angles.y=nextY;
				body.eulerAngles=angles;
				nextY+=90;
				StartCoroutine_Auto(shoot());
			}
		}
	}


	public virtual void Update()
	{
		if(isUpdating)
		{
			UpdateBody();
		}
	}


	public virtual IEnumerator shoot()
	{
		isShooting=true;
		float xRot=-25;
		// Shots are level when the body faces 90 or 270 degrees, and pitched by −25 about x
		// otherwise.
		if((Mathf.RoundToInt(body.eulerAngles.y)==90) || (Mathf.RoundToInt(body.eulerAngles.y)==270))
		{
			xRot=0;
		}
		Transform bullet=(Transform)Instantiate(laser,transform.position+new Vector3(0,0.03f,0.2f),Quaternion.Euler(xRot,0,0));
		BombLaserUpdate script=(BombLaserUpdate)bullet.GetComponent("BombLaserUpdate");
		script.isCrashGround=false;
		script.isBomb=false;
		script.maxDistance=shootRange;
		bullet=(Transform)Instantiate(laser,transform.position+new Vector3(0,0.03f,-0.2f),Quaternion.Euler(xRot,180,0));
		script=(BombLaserUpdate)bullet.GetComponent("BombLaserUpdate");
		script.isCrashGround=false;
		script.isBomb=false;
		script.maxDistance=shootRange;
		yield return new WaitForSeconds(1);
		isShooting=false;
	}


	public virtual void IsHit(float damage)
	{
		if(health<=0)
		{
			return;
		}
		health-=damage;
		if(health<=0)
		{
			Instantiate(explosion,transform.position,transform.rotation);
			Destroy(this.gameObject);
			Score.SCORE+=score;
		}
		else
		{
			UpdateHealthBar();
		}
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
			lineRenderer.SetPosition(0,new Vector3(0,0.4f,offset));
			lineRenderer.SetPosition(1,new Vector3(0,0.4f,0-offset));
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
}
