/*
 * Drives an enemy with a shield that stays on a line along the z axis, turns with the player and
 * fires bursts of lasers. Update runs a three-state machine in attackMode. In state 0 it keeps the
 * body yawed to 90 or 270 depending on which side of it the player is, and it counts down a
 * cooldown. In state 1 it turns to the opposite yaw, and in state 2 it fires one volley and waits
 * attackingTime. countTime is shared: it counts down as the cooldown, counts up during firing, and
 * IsHit raises it. IsHit uses whatever isHitShield WeaponInfo last set.
 */
using System;

[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.LineRenderer))]
public class ShielderUpdate : UnityEngine.MonoBehaviour
{
  public float walkAnim = 1;
  public UnityEngine.Transform body;
  public float attackRange = 2.5f;
  private int attackMode = 0;
  private UnityEngine.Transform player;
  public bool shieldToLeft = true;
  public float attackingTime = 2;
  public float rotSpeed = 15;
  public UnityEngine.Transform rightArm;
  public UnityEngine.Transform rightLeg;
  public UnityEngine.Transform leftLeg;
  public UnityEngine.Transform laser;
  public UnityEngine.Transform explosion;
  public float health = 3;
  public int score = 15;
  public bool isHitShield = false;
  private float countTime = 0;
  private bool isRotating = false;
  private float xRotArmIdle = 296;
  private bool animating = false;
  /// <summary>
  /// Health at Start, used as the denominator of the health bar ratio.
  /// </summary>
  private float fullHealth;
  private UnityEngine.LineRenderer lineRenderer;
  /// <summary>
  /// Half the length of the health bar line at full health, in local z units.
  /// </summary>
  private float healthBar = 0.2f;

  public virtual void Start()
  {
    player = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform;
    // Every clip's speed becomes the walk clip length divided by walkAnim. For example, a 2 s walk
    // clip with walkAnim 1 plays at speed 2.
    float animTime = body.animation["walk"].length / walkAnim;
    foreach (UnityEngine.AnimationState makeWalk in body.animation)
    {
      makeWalk.speed = animTime;
    }
    // Stores the arm's resting pitch so it can be restored after an attack lowers it to 0.
    xRotArmIdle = rightArm.eulerAngles.x;
    lineRenderer = (UnityEngine.LineRenderer)gameObject.GetComponent("LineRenderer");
    if (lineRenderer != null)
    {
      fullHealth = health;
    }
  }
  /// <summary>
  /// Puts both legs back in the standing pose after the walk animation is stopped mid-stride.
  /// </summary>
  public virtual void resetLeg()
  {
    rightLeg.rotation = UnityEngine.Quaternion.Euler(270, 90, 0);
    leftLeg.rotation = UnityEngine.Quaternion.Euler(270, 90, 0);
  }
  public virtual void Update()
  {
    if (player != null)
    {
      if (attackMode == 0)
      {
        if (!isRotating)
        {
          // In state 0 the target yaw is 90 when the player has the smaller z and 270 otherwise.
          // Being more than 1 degree off starts a turn.
          if (player.position.z < body.position.z)
          {
            if (UnityEngine.Mathf.Abs(body.eulerAngles.y - 90) > 1)
            {
              isRotating = true;
            }
          }
          else if (UnityEngine.Mathf.Abs(body.eulerAngles.y - 270) > 1)
          {
            isRotating = true;
          }
          // An attack can start only when the cooldown has run out, no turn is pending, no weapon
          // is heading at this body, and the player is within attackRange.
          if (countTime == 0)
          {
            if (!isRotating && !AnyIncomingWeapon() && UnityEngine.Vector3.Distance(player.position, transform.position) < attackRange)
            {
              attackMode = 1;
            }
          }
          else
          {
            countTime -= UnityEngine.Time.deltaTime;
            if (countTime < 0)
            {
              countTime = 0;
            }
          }
        }
        else
        {
          body.animation.Play("walk");
          float yRot = 270;
          if (player.position.z < body.position.z)
          {
            yRot = 90;
          }
          // Lerp with a per-frame factor eases toward the target. The snap below ends the turn
          // once the yaw is within 5 degrees.
          body.rotation = UnityEngine.Quaternion.Lerp(body.rotation, UnityEngine.Quaternion.Euler(0, yRot, 0), rotSpeed * UnityEngine.Time.deltaTime);
          if (UnityEngine.Mathf.Abs(yRot - body.eulerAngles.y) < 5)
          {
            body.rotation = UnityEngine.Quaternion.Euler(0, yRot, 0);
            isRotating = false;
            body.animation.Stop();
            resetLeg();
          }
        }
      }
      else if (attackMode == 1)
      {
        body.animation.Play("walk");
        // The yaws here are the reverse of state 0's, so the body turns the other way before
        // firing.
        float yRot = 90;
        if (player.position.z < body.position.z)
        {
          yRot = 270;
        }
        body.rotation = UnityEngine.Quaternion.Lerp(body.rotation, UnityEngine.Quaternion.Euler(0, yRot, 0), rotSpeed * UnityEngine.Time.deltaTime);
        if (UnityEngine.Mathf.Abs(yRot - body.eulerAngles.y) < 5)
        {
          body.rotation = UnityEngine.Quaternion.Euler(0, yRot, 0);
          attackMode = 2;
          UnityEngine.Vector3 eulerArm = rightArm.eulerAngles;
          eulerArm.x = 0;
          rightArm.eulerAngles = eulerArm;
          // Resetting countTime to 0 makes state 2 fire on its first frame.
          countTime = 0;
          body.animation.Stop();
          resetLeg();
        }
      }
      else if (attackMode == 2)
      {
        // The volley fires only while countTime is exactly 0, which is normally just the first
        // frame of state 2, since countTime grows afterwards.
        if (countTime == 0)
        {
          int yRot = 0;
          // Shots are spread across z: with destX 0.15 they sit at 0.15, -0.15 and 0 at height
          // 0.22, at 0.075 at height 0.3, and at -0.075 at height 0.16. Pitch 180 flips them when
          // the player has the smaller z.
          float destX = 0.15f;
          if (player.position.z < transform.position.z)
          {
            yRot = 180;
            destX = -0.15f;
          }
          UnityEngine.Transform lasL = (UnityEngine.Transform)UnityEngine.Object.Instantiate(laser, transform.position + new UnityEngine.Vector3(0, 0.22f, destX), UnityEngine.Quaternion.Euler(yRot, 0, 0));
          BombLaserUpdate laserL = (BombLaserUpdate)lasL.GetComponent("BombLaserUpdate");
          laserL.isBomb = false;
          laserL.hitDamage = 0.25f;
          lasL = (UnityEngine.Transform)UnityEngine.Object.Instantiate(laser, transform.position + new UnityEngine.Vector3(0, 0.22f, 0 - destX), UnityEngine.Quaternion.Euler(yRot, 0, 0));
          laserL = (BombLaserUpdate)lasL.GetComponent("BombLaserUpdate");
          laserL.isBomb = false;
          laserL.hitDamage = 0.25f;
          lasL = (UnityEngine.Transform)UnityEngine.Object.Instantiate(laser, transform.position + new UnityEngine.Vector3(0, 0.22f, 0), UnityEngine.Quaternion.Euler(yRot, 0, 0));
          laserL = (BombLaserUpdate)lasL.GetComponent("BombLaserUpdate");
          laserL.isBomb = false;
          laserL.hitDamage = 0.25f;
          lasL = (UnityEngine.Transform)UnityEngine.Object.Instantiate(laser, transform.position + new UnityEngine.Vector3(0, 0.3f, destX / 2), UnityEngine.Quaternion.Euler(yRot, 0, 0));
          laserL = (BombLaserUpdate)lasL.GetComponent("BombLaserUpdate");
          laserL.isBomb = false;
          laserL.hitDamage = 0.25f;
          lasL = (UnityEngine.Transform)UnityEngine.Object.Instantiate(laser, transform.position + new UnityEngine.Vector3(0, 0.16f, 0 - destX / 2), UnityEngine.Quaternion.Euler(yRot, 0, 0));
          laserL = (BombLaserUpdate)lasL.GetComponent("BombLaserUpdate");
          laserL.isBomb = false;
          laserL.hitDamage = 0.25f;
          gameObject.GetComponent("LineRenderer");
        }
        countTime += UnityEngine.Time.deltaTime;
        if (countTime >= attackingTime)
        {
          attackMode = 0;
          UnityEngine.Vector3 eulerArm = rightArm.eulerAngles;
          eulerArm.x = xRotArmIdle;
          rightArm.eulerAngles = eulerArm;
          // Random.Range with integers excludes the upper bound, so the next cooldown is 0.5 to
          // 1.4 seconds.
          countTime = UnityEngine.Random.Range(5, 15) * 0.1f;
        }
      }
    }
  }
  /// <summary>
  /// Sets isHitShield from the body's facing and the weapon's yaw. Facing near 90 blocks a weapon
  /// with yaw near 0, and facing near 270 blocks one near 180. Any other facing leaves the flag
  /// unchanged.
  /// </summary>
  public virtual void WeaponInfo(UnityEngine.Transform weapon)
  {
    UnityEngine.Debug.Log("Weapon " + weapon.eulerAngles);
    if (UnityEngine.Mathf.Abs(body.eulerAngles.y - 90) < 30)
    {
      if (UnityEngine.Mathf.Abs(weapon.eulerAngles.y) < 1)
      {
        isHitShield = true;
      }
      else
      {
        isHitShield = false;
      }
    }
    else if (UnityEngine.Mathf.Abs(body.eulerAngles.y - 270) < 30)
    {
      if (UnityEngine.Mathf.Abs(weapon.eulerAngles.y - 180) < 1)
      {
        isHitShield = true;
      }
      else
      {
        isHitShield = false;
      }
    }
  }
  /// <summary>
  /// A hit is ignored once health is 0 or less. A blocked hit does no damage but pushes countTime
  /// up to at least 1.
  /// </summary>
  public virtual void IsHit(float damage)
  {
    if (health > 0)
    {
      if (!isHitShield)
      {
        health -= damage;
        UpdateHealthBar();
      }
      else if (countTime < 1)
      {
        countTime = 1;
      }
      // This check also runs after a blocked hit, with health unchanged.
      if (health <= 0)
      {
        UnityEngine.Object.Instantiate(explosion, transform.position + new UnityEngine.Vector3(0, 0.2f, 0), transform.rotation);
        UnityEngine.Object.Destroy(gameObject);
        Score.SCORE += score;
      }
    }
  }
  /// <summary>
  /// Flashes the health bar red, green, red, green at 0.2 s steps, about 0.6 s in all, and ends
  /// green.
  /// </summary>
  public virtual System.Collections.IEnumerator HitAnimation()
  {
    animating = true;
    lineRenderer.SetColors(UnityEngine.Color.red, UnityEngine.Color.red);
    yield return new UnityEngine.WaitForSeconds(0.2f);
    lineRenderer.SetColors(UnityEngine.Color.green, UnityEngine.Color.green);
    yield return new UnityEngine.WaitForSeconds(0.2f);
    lineRenderer.SetColors(UnityEngine.Color.red, UnityEngine.Color.red);
    yield return new UnityEngine.WaitForSeconds(0.2f);
    lineRenderer.SetColors(UnityEngine.Color.green, UnityEngine.Color.green);
    animating = false;
  }
  public virtual void UpdateHealthBar()
  {
    if (lineRenderer != null)
    {
      StartCoroutine("HitAnimation");
      // The bar shrinks in proportion to the health left. For example, 2 of 3 health gives 0.2 * 2
      // / 3 ≈ 0.133, so the line runs from z 0.133 to -0.133.
      float lineLength = healthBar * health / fullHealth;
      lineRenderer.SetPosition(0, new UnityEngine.Vector3(0, 0.4f, lineLength));
      lineRenderer.SetPosition(1, new UnityEngine.Vector3(0, 0.4f, 0 - lineLength));
    }
  }
  /// <summary>
  /// Searches a sphere of radius attackRange + 1 (3.5 with the default range) for colliders tagged
  /// Weapon. It returns true on the first one found.
  /// </summary>
  public virtual bool AnyIncomingWeapon()
  {
    {
      UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(transform.position, attackRange + 1);
      for (int i = 0; i < colliders.Length; ++i)
      {
        UnityEngine.Collider col = colliders[i];
        if (col.tag == "Weapon")
        {
          float dist = UnityEngine.Vector3.Distance(transform.position, col.transform.position);
          // Projects a point ahead of the weapon along its forward direction by its distance to
          // this object. This point stands in for where the weapon will be when it arrives.
          UnityEngine.Vector3 iwPos = col.transform.position + dist * col.transform.forward;
          // Only a projected point between 0.1 below and 0.45 above this object's origin counts as
          // incoming.
          if (iwPos.y > (transform.position.y - 0.1f))
          {
            if (iwPos.y < (transform.position.y + 0.45f))
            {
              UnityEngine.Debug.Log("There is a weapon");
              return true;
            }
          }
        }
      }
    }
    return false;
  }
  public virtual void Main()
  {
  }
}
