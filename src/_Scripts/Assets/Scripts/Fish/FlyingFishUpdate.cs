/*
 * Drives a flying enemy that patrols back and forth along world z, turns around past minZ or maxZ,
 * and fires a laser whenever the player lines up with it in z. In the Walk state, Update moves the
 * fish forward and lets CheckRotation switch it to Rotate at a bound. Rotate eases toward
 * rotationTarget and then returns to Walk. CheckShooting runs every frame and uses lastShoot as a
 * cooldown. IsHit lowers health and then either flashes and shrinks the LineRenderer health bar,
 * or destroys the fish and adds its score.
 */
using UnityEngine;
public class FlyingFishUpdate : MonoBehaviour
{
    public float flyAnim;
    public float speed;
    public float minZ;
    public float maxZ;
    public int score;
    public float health;
    public Quaternion rotationTarget;
    public float rotationSpeed;
    public Transform laser;
    public float bombDistance;
    public float shootDelay;
    private float lastShoot;
    public FishState state;
    public Transform explosion;
    public Transform player;
    private bool animating;
    private float fullHealth;
    private LineRenderer lineRenderer;
    private float healthBar;
    public FlyingFishUpdate()
    {
        flyAnim = 1;
        speed = 1;
        score = 20;
        health = 4;
        rotationSpeed = 5;
        bombDistance = 8f;
        shootDelay = 0.4f;
        healthBar = 0.2f;
    }
    public virtual void Start()
    {
        // Speed = clip length / flyAnim makes the flying clip last flyAnim seconds; for example, a
        // 2 s clip with flyAnim 1 plays at speed 2, and every other clip gets that same speed.
        float animSpeed = this.animation["flying"].length / flyAnim;
        foreach (AnimationState animState in this.animation)
        {
            animState.speed = animSpeed;
        }
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
        this.lastShoot = 0;
        this.lineRenderer = (LineRenderer)this.gameObject.GetComponent("LineRenderer");
        if (this.lineRenderer != null)
            this.fullHealth = this.health;
    }
    public virtual void Update()
    {
        this.animation.Play("flying");
        if (this.state == FishState.Walk)
        {
            this.transform.Translate(Vector3.forward * this.speed * Time.deltaTime);
            this.CheckRotation();
        }
        else
        {
            if (this.state == FishState.Rotate)
            {
                // Each frame covers a deltaTime * rotationSpeed share of the remaining turn (about
                // 8% at 60 fps with speed 5), so the turn slows near the end; Walk resumes once
                // Quaternion.Angle reports 0.
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, this.rotationTarget, Time.deltaTime * this.rotationSpeed);
                if (Quaternion.Angle(this.rotationTarget, this.transform.rotation) == 0)
                    this.state = FishState.Walk;
            }
        }
        this.CheckShooting();
    }
    public virtual void CheckShooting()
    {
        if (this.player != null && this.state != FishState.Idle)
        {
            // lastShoot only counts down while it is above 0; once it reaches 0 or less it stays
            // there until the player is within 0.8 in z, so the next shot fires on the first frame
            // they line up.
            if (!(this.lastShoot > 0))
            {
                if (!(Mathf.Abs(this.player.position.z - this.transform.position.z) >= 0.8f))
                {
                    Transform laserTransform = (Transform)Instantiate(this.laser, this.transform.position - new Vector3(0, 0.5f, 0), Quaternion.identity);
                    BombLaserUpdate laserUpdate = (BombLaserUpdate)laserTransform.GetComponent("BombLaserUpdate");
                    laserUpdate.maxDistance = this.bombDistance;
                    this.lastShoot = this.shootDelay;
                }
            }
            else
                this.lastShoot -= Time.deltaTime;
        }
    }
    public virtual void CheckRotation()
    {
        // Yaw 180 within 0.2 degrees means forward points to -z, so the fish turns back to yaw 0
        // once below minZ; any other heading counts as moving toward +z and turns at maxZ.
        // Example: yaw 180, z -5.1, minZ -5 gives target yaw 0.
        if (!(Mathf.Abs(this.transform.eulerAngles.y - 180) >= 0.2f))
        {
            if (!(this.transform.position.z >= this.minZ))
            {
                this.rotationTarget = Quaternion.Euler(this.transform.eulerAngles.x, 0, this.transform.eulerAngles.z);
                this.state = FishState.Rotate;
            }
        }
        else
        {
            if (!(this.transform.position.z <= this.maxZ))
            {
                this.rotationTarget = Quaternion.Euler(this.transform.eulerAngles.x, 180, this.transform.eulerAngles.z);
                this.state = FishState.Rotate;
            }
        }
    }
    /// <summary>
    /// Flashes the bar red, green, red, green over 0.6 s; animating keeps IsHit from starting
    /// overlapping flashes.
    /// </summary>
    public virtual System.Collections.IEnumerator HitAnimation()
    {
        this.animating = true;
        this.lineRenderer.SetColors(Color.red, Color.red);
        yield return new WaitForSeconds(0.2f);
        this.lineRenderer.SetColors(Color.green, Color.green);
        yield return new WaitForSeconds(0.2f);
        this.lineRenderer.SetColors(Color.red, Color.red);
        yield return new WaitForSeconds(0.2f);
        this.lineRenderer.SetColors(Color.green, Color.green);
        this.animating = false;
    }
    public virtual void IsHit(float damage)
    {
        // Hits after health reaches 0 are ignored, so further hits landing before the deferred
        // Destroy cannot add score twice.
        if (!(this.health > 0))
            return;
        this.health -= damage;
        Debug.Log("Fish is Hit, health: " + this.health + "damage: " + damage);
        if (!(this.health > 0))
        {
            Destroy(this.gameObject);
            Instantiate(this.explosion, this.transform.position, this.transform.rotation);
            Score.SCORE += this.score;
        }
        else
        {
            if (!this.animating && this.lineRenderer != null)
                this.StartCoroutine("HitAnimation");
            this.UpdateHealthBar();
        }
    }
    public virtual void UpdateHealthBar()
    {
        if (this.lineRenderer != null)
        {
            // Half-length scales with remaining health: healthBar 0.2 at health 2 of 4 gives s
            // 0.1, a bar from z 0.1 to -0.1.
            float s = (this.healthBar * this.health) / this.fullHealth;
            this.lineRenderer.SetPosition(0, new Vector3(0, 0.25f, s));
            this.lineRenderer.SetPosition(1, new Vector3(0, 0.25f, 0 - s));
        }
    }
    public void Main()
    {
    }
}
