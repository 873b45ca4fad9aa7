/*
 * Controls a walking ice enemy that moves along z between minZ and maxZ, turns to face the player
 * and attacks when close. Update acts only in Walk, Rotate and Attack. In Walk, CheckState may
 * start a turn or an attack before UpdateWalk moves it. Rotate eases toward rotationTarget and
 * returns to Walk. Attack steps through the pre-attack, attack and post-attack clips on
 * mainObject, switching attackObject on only while the attack clip plays. Health, flashing and the
 * health bar follow the same pattern as the other enemy scripts.
 */
using UnityEngine;
public class IcemanUpdate : MonoBehaviour
{
    public int score;
    public float health;
    public Transform explosion;
    public State state;
    public AttackState attackState;
    public GameObject mainObject;
    public float walkAnim;
    public float preAttackAnim;
    public float attackAnim;
    public float postAttacAnim;
    public float speed;
    public float minZ;
    public float maxZ;
    public float rotationSpeed;
    public Quaternion rotationTarget;
    public Transform player;
    public bool isFollowPlayer;
    public GameObject attackObject;
    private bool animating;
    private float fullHealth;
    private LineRenderer lineRenderer;
    private float healthBar;
    public IcemanUpdate()
    {
        health = 4;
        // Update ignores Idle and nothing in this class leaves it, so state must be set to Walk,
        // for example on the component, before the Iceman moves.
        state = State.Idle;
        attackState = AttackState.Pre;
        walkAnim = 1;
        preAttackAnim = 0.5f;
        attackAnim = 0.5f;
        postAttacAnim = 0.5f;
        speed = 0.2f;
        minZ = -5;
        maxZ = 5;
        rotationSpeed = 5;
        isFollowPlayer = true;
        healthBar = 0.5f;
    }
    public virtual void Start()
    {
        this.lineRenderer = (LineRenderer)this.gameObject.GetComponent("LineRenderer");
        if (this.lineRenderer != null)
            this.fullHealth = this.health;
        // Every clip first gets the speed that makes walk last walkAnim seconds, then every clip
        // except walk is reset so pre-attack lasts preAttackAnim seconds: a 1 s pre-attack with
        // 0.5 gives speed 2 for pre-attack, attack and post-attack alike.
        float animSpeed = this.mainObject.animation["walk"].length / walkAnim;
        foreach (AnimationState animState in this.mainObject.animation)
        {
            animState.speed = animSpeed;
        }
        animSpeed = this.mainObject.animation["pre-attack"].length / preAttackAnim;
        foreach (AnimationState animState in this.mainObject.animation)
        {
            if (animState.name != "walk")
                animState.speed = animSpeed;
        }
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    public virtual void UpdateWalk()
    {
        bool isBlocked = false;
        // Yaw 180 within 2 degrees means moving toward -z, and yaw near 0 or 360 means moving
        // toward +z; at the matching bound the Iceman stops its animation and waits instead of
        // turning, and any other heading is never blocked.
        if (!(Mathf.Abs(this.transform.eulerAngles.y - 180) >= 2))
        {
            if (!(this.transform.position.z > this.minZ))
            {
                this.mainObject.animation.Stop();
                isBlocked = true;
            }
        }
        else
        {
            if (Mathf.Abs(this.transform.eulerAngles.y) < 2 || !(Mathf.Abs(this.transform.eulerAngles.y - 360) >= 2))
            {
                if (!(this.transform.position.z < this.maxZ))
                {
                    this.mainObject.animation.Stop();
                    isBlocked = true;
                }
            }
        }
        if (!isBlocked)
        {
            this.mainObject.animation.Play("walk");
            this.transform.Translate(Vector3.forward * this.speed * Time.deltaTime);
        }
    }
    public virtual void CheckRotation()
    {
        // Skipping while in Rotate keeps an ongoing turn from resetting its target.
        if (this.isFollowPlayer && this.player != null && this.state != State.Rotate)
        {
            if (!(this.player.position.z >= this.transform.position.z))
            {
                if (!(Mathf.Abs(this.transform.eulerAngles.y - 180) <= 5))
                {
                    this.rotationTarget = Quaternion.Euler(this.transform.eulerAngles.x, 180, this.transform.rotation.eulerAngles.z);
                    this.state = State.Rotate;
                }
            }
            else
            {
                float yAngle = this.transform.eulerAngles.y;
                // Maps yaw above 200 to a negative value so angles just under 360 count as near 0:
                // 358 becomes -2 and needs no turn, while 180 stays 180 and turns to 0.
                if (!(yAngle <= 200) && !(yAngle >= 360))
                    yAngle -= 360;
                if (!(Mathf.Abs(yAngle) <= 5))
                {
                    this.rotationTarget = Quaternion.Euler(this.transform.eulerAngles.x, 0, this.transform.rotation.eulerAngles.z);
                    this.state = State.Rotate;
                }
            }
        }
    }
    public virtual void CheckAttack()
    {
        if (this.player != null)
        {
            // Both gaps must be under their limits; a player 1.0 away in z but 1.0 higher does not
            // trigger an attack.
            if (!(Mathf.Abs(this.player.position.z - this.transform.position.z) >= 1.3f))
            {
                if (!(Mathf.Abs(this.player.position.y - this.transform.position.y) >= 0.95f))
                {
                    this.state = State.Attack;
                    this.attackState = AttackState.Init;
                }
            }
        }
    }
    public virtual void CheckState()
    {
        this.CheckRotation();
        if (this.state == State.Walk)
            this.CheckAttack();
    }
    public virtual void UpdateRotation()
    {
        // Each frame covers a deltaTime * rotationSpeed share of the remaining turn, about 8% at
        // 60 fps with speed 5; Walk resumes once Quaternion.Angle reports 0.
        this.transform.rotation = Quaternion.Lerp(this.transform.rotation, this.rotationTarget, Time.deltaTime * this.rotationSpeed);
        if (Quaternion.Angle(this.rotationTarget, this.transform.rotation) == 0)
            this.state = State.Walk;
    }
    public virtual void UpdateAttack()
    {
        // Each stage advances only once the queued clip has started: attack playing turns
        // attackObject on and queues post-attack, post-attack playing turns it off, and after
        // post-attack finishes the Iceman walks again with attackState back at Init.
        if (this.attackState == AttackState.Init)
        {
            this.mainObject.animation.Play("pre-attack");
            this.attackState = AttackState.Pre;
            this.mainObject.animation.PlayQueued("attack", QueueMode.CompleteOthers);
        }
        else
        {
            if (this.attackState == AttackState.Pre)
            {
                if (this.mainObject.animation.IsPlaying("attack"))
                {
                    this.attackObject.active = true;
                    this.attackState = AttackState.Attack;
                    this.mainObject.animation.PlayQueued("post-attack", QueueMode.CompleteOthers);
                }
            }
            else
            {
                if (this.attackState == AttackState.Attack)
                {
                    if (this.mainObject.animation.IsPlaying("post-attack"))
                    {
                        this.attackState = AttackState.Post;
                        this.attackObject.active = false;
                    }
                }
                else
                {
                    if (this.attackState == AttackState.Post && !this.mainObject.animation.IsPlaying("post-attack"))
                    {
                        this.attackState = AttackState.Init;
                        this.state = State.Walk;
                    }
                }
            }
        }
    }
    public virtual void Update()
    {
        if (this.state == State.Walk)
        {
            this.CheckState();
            // CheckState may have switched to Rotate or Attack, so walking happens only if still
            // in Walk; the checks below then run the new state in the same frame.
            if (this.state == State.Walk)
                this.UpdateWalk();
        }
        if (this.state == State.Attack)
            this.UpdateAttack();
        else
        {
            if (this.state == State.Rotate)
                this.UpdateRotation();
        }
    }
    /// <summary>
    /// Flashes the bar red and green over 0.6 s; animating stops overlapping flashes.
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
    public virtual void UpdateHealthBar()
    {
        if (this.lineRenderer != null)
        {
            // The bar is centered on z 0.5 at height 1.3; healthBar 0.5 gives a bar 1.0 long at
            // full health and 0.5 long at half.
            float s = (this.healthBar * this.health) / this.fullHealth;
            this.lineRenderer.SetPosition(0, new Vector3(0, 1.3f, 0.5f + s));
            this.lineRenderer.SetPosition(1, new Vector3(0, 1.3f, 0.5f - s));
        }
    }
    public virtual void IsHit(float damage)
    {
        // Hits after health reaches 0 are ignored, so score is added once before the deferred
        // Destroy.
        if (!(this.health <= 0))
        {
            this.health -= damage;
            if (!(this.health > 0))
            {
                Instantiate(this.explosion, this.transform.position + new Vector3(0, 0.5f, 0), this.transform.rotation);
                Destroy(this.gameObject);
                Score.SCORE += this.score;
            }
            else
            {
                if (!this.animating && this.lineRenderer != null)
                    this.StartCoroutine("HitAnimation");
                this.UpdateHealthBar();
            }
        }
    }
    public void Main()
    {
    }
}
