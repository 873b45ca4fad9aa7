/*
 * Runs a stationary ice enemy through Idle, Deffend and Attack states, each advanced in stages by
 * AttackState. Update calls CheckState first, which leaves Idle for Deffend when
 * CheckIncomingWeapon finds a weapon ahead, or for Attack when the timer expires and isAttacking
 * is set. UpdateDeffend and UpdateAttack then step through queued animation clips, spawn ice
 * blades configured through IceBladeUpdate, and hand back to Idle. IsHit follows the same health
 * bar and flash pattern as the other enemy scripts, destroying the object and adding score when
 * health runs out.
 */
using UnityEngine;
public class Iceman1Update : MonoBehaviour
{
    public Transform iceBlade;
    public float idleAnim;
    public State state;
    public AttackState actionState;
    public int attackState;
    public float deffendTime;
    public float attackTime;
    public float idleTime;
    public float timer;
    public Transform player;
    public bool isAttacking;
    public Transform explosion;
    public int score;
    public float health;
    private bool animating;
    private float fullHealth;
    private LineRenderer lineRenderer;
    private float healthBar;
    public Iceman1Update()
    {
        idleAnim = 1;
        // Starts in Deffend, so the first frames run a defense cycle before any idling.
        state = State.Deffend;
        actionState = AttackState.Init;
        deffendTime = 3;
        attackTime = 2;
        idleTime = 5;
        score = 50;
        health = 8;
        healthBar = 0.5f;
    }
    public virtual void Start()
    {
        // The same timer paces Idle and the Attack stage of a defense, so a defense entered
        // straight from Start first spends these idleTime seconds.
        this.timer = this.idleTime;
        this.lineRenderer = (LineRenderer)this.gameObject.GetComponent("LineRenderer");
        if (this.lineRenderer != null)
            this.fullHealth = this.health;
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
        this.fullHealth = this.health;
        // Every clip first gets the speed that makes idle last idleAnim seconds; the clips listed
        // next then get fixed speeds instead.
        float animSpeed = this.animation["idle"].length / idleAnim;
        foreach (AnimationState animState in this.animation)
        {
            animState.speed = animSpeed;
        }
        this.animation["pre_deffend"].speed = 1;
        this.animation["pre_deffend2"].speed = 1;
        this.animation["deffend"].speed = 2;
        this.animation["post_deffend"].speed = 1;
        this.animation["pre_attack"].speed = 8;
        this.animation["attack"].speed = 4;
    }
    public virtual void Update()
    {
        this.CheckState();
        if (this.state == State.Idle)
            this.animation.Play("idle");
        else
        {
            if (this.state == State.Deffend)
                this.UpdateDeffend();
            else
            {
                if (this.state == State.Attack)
                    this.UpdateAttack();
            }
        }
    }
    public virtual void CheckState()
    {
        if (this.state == State.Idle)
        {
            this.timer -= Time.deltaTime;
            // CheckDeffend runs first and can switch to Deffend on its own; only when no weapon is
            // near and the timer has run out does the Iceman attack, or, if isAttacking is false,
            // restart the idle wait.
            if (!this.CheckDeffend() && !(this.timer > 0))
            {
                if (this.isAttacking)
                {
                    this.state = State.Attack;
                    this.actionState = AttackState.Init;
                }
                else
                    this.timer = this.idleTime;
            }
        }
    }
    public virtual bool CheckDeffend()
    {
        bool isDeffending;
        if (this.state == State.Idle && this.CheckIncomingWeapon())
        {
            this.state = State.Deffend;
            this.actionState = AttackState.Init;
            isDeffending = true;
        }
        else
            isDeffending = false;
        return isDeffending;
    }
    public virtual void CreateAttackIce()
    {
        float playerZ = this.player.position.z;
        // Layer bitmask with only bit 11 set (1 << 11), so the linecast sees colliders on that
        // layer only.
        int layerMask = 2048;
        RaycastHit hit;
        // A vertical segment from 2 above to 2 below the Iceman's height, at its own x and the
        // player's z.
        Vector3 start = new Vector3(this.transform.position.x, this.transform.position.y + 2, playerZ);
        Vector3 end = new Vector3(this.transform.position.x, this.transform.position.y - 2, playerZ);
        Debug.Log("Start: " + start + ", End: " + end);
        if (Physics.Linecast(start, end, out hit, layerMask))
        {
            // The segment points straight down, so subtracting the hit distance lands on the hit
            // point: Iceman y 0 with a surface at -1 gives start.y 2, distance 3, and a blade at y
            // -1. With no hit, no blade spawns and no sound plays.
            start.y = start.y - hit.distance;
            Transform blade = (Transform)Instantiate(this.iceBlade, start, this.transform.rotation);
            IceBladeUpdate bladeUpdate = (IceBladeUpdate)blade.GetComponent("IceBladeUpdate");
            bladeUpdate.yScale = 1;
            bladeUpdate.lifeTime = this.attackTime;
            bladeUpdate.growTime = 0.3f;
            this.audio.Play();
        }
    }
    /// <summary>
    /// Builds a two-layer wall ahead: a 3-high blade 1 unit forward rising in 0.1 s and a 2-high
    /// blade 0.7 forward rising in 0.5 s, both lasting deffendTime.
    /// </summary>
    public virtual void CreateDeffendIce()
    {
        Transform blade = (Transform)Instantiate(this.iceBlade, this.transform.position + this.transform.forward * 1, this.transform.rotation);
        IceBladeUpdate bladeUpdate = (IceBladeUpdate)blade.GetComponent("IceBladeUpdate");
        bladeUpdate.yScale = 3;
        bladeUpdate.lifeTime = this.deffendTime;
        bladeUpdate.growTime = 0.1f;
        blade = (Transform)Instantiate(this.iceBlade, this.transform.position + this.transform.forward * 0.7f, this.transform.rotation);
        bladeUpdate = (IceBladeUpdate)blade.GetComponent("IceBladeUpdate");
        bladeUpdate.yScale = 2;
        bladeUpdate.lifeTime = this.deffendTime;
        bladeUpdate.growTime = 0.5f;
        this.audio.Play();
    }
    public virtual void UpdateDeffend()
    {
        if (this.player != null)
        {
            // Each stage waits for the queued clip to start before advancing: Init queues
            // pre_attack then attack, Pre spawns the ice once attack plays, Attack holds on the
            // timer, and Post returns to Idle once idle plays.
            if (this.actionState == AttackState.Init)
            {
                this.actionState = AttackState.Pre;
                this.animation.Play("pre_attack");
                this.animation.PlayQueued("attack", QueueMode.CompleteOthers);
            }
            else
            {
                if (this.actionState == AttackState.Pre)
                {
                    if (this.animation.IsPlaying("attack"))
                    {
                        this.attackState = 0;
                        this.actionState = AttackState.Attack;
                        this.CreateDeffendIce();
                    }
                }
                else
                {
                    if (this.actionState == AttackState.Attack)
                    {
                        // The timer value carried in is spent first, then 0.1 s more; from Start,
                        // about 5 s plus 0.1 s pass before post_attack.
                        this.timer -= Time.deltaTime;
                        if (!(this.timer > 0))
                        {
                            if (this.attackState == 0)
                            {
                                this.timer = 0.1f;
                                this.attackState = 1;
                            }
                            else
                            {
                                if (this.attackState == 1)
                                {
                                    this.actionState = AttackState.Post;
                                    this.animation.Play("post_attack");
                                    this.animation.PlayQueued("idle", QueueMode.CompleteOthers);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.actionState == AttackState.Post && this.animation.IsPlaying("idle"))
                        {
                            // A full idleTime must pass before the next attack check.
                            this.timer = this.idleTime;
                            this.state = State.Idle;
                        }
                    }
                }
            }
        }
    }
    public virtual void UpdateAttack()
    {
        // Same staged pattern: once deffend starts, the attack ice spawns and post_deffend is
        // queued; when post_deffend plays, idle is queued; when idle plays, the Iceman returns to
        // Idle with a fresh timer.
        if (this.actionState == AttackState.Init)
        {
            this.actionState = AttackState.Pre;
            this.animation.Play("pre_deffend");
            this.animation.PlayQueued("pre_deffend2", QueueMode.CompleteOthers);
            this.animation.PlayQueued("deffend", QueueMode.CompleteOthers);
        }
        else
        {
            if (this.actionState == AttackState.Pre)
            {
                if (this.animation.IsPlaying("deffend"))
                {
                    this.actionState = AttackState.Attack;
                    this.CreateAttackIce();
                    this.animation.PlayQueued("post_deffend", QueueMode.CompleteOthers);
                }
            }
            else
            {
                if (this.actionState == AttackState.Attack)
                {
                    if (this.animation.IsPlaying("post_deffend"))
                    {
                        this.actionState = AttackState.Post;
                        this.animation.PlayQueued("idle", QueueMode.CompleteOthers);
                    }
                }
                else
                {
                    if (this.actionState == AttackState.Post && this.animation.IsPlaying("idle"))
                    {
                        this.state = State.Idle;
                        this.timer = this.idleTime;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Flashes the bar red and green over 0.6 s; animating stops overlapping flashes.
    /// </summary>
    public virtual System.Collections.IEnumerator HitAnimation()
    {
        Debug.Log("Animating");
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
            // healthBar 0.5 at full health gives a bar 1.0 long, centered on z 0 at height 1.4;
            // health 4 of 8 halves it.
            float s = (this.healthBar * this.health) / this.fullHealth;
            this.lineRenderer.SetPosition(0, new Vector3(0, 1.4f, 0 + s));
            this.lineRenderer.SetPosition(1, new Vector3(0, 1.4f, 0 - s));
        }
    }
    public virtual void IsHit(float damage)
    {
        // Hits after health reaches 0 are ignored, so score is added once even if more hits land
        // before the deferred Destroy.
        if (!(this.health <= 0))
        {
            Debug.Log("bullet is hit: " + damage);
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
    public virtual bool CheckIncomingWeapon()
    {
        // The radius-2 sphere centered 2 ahead spans from the Iceman's position to 4 units in
        // front; the first collider tagged Weapon is enough.
        Collider[] colliders = Physics.OverlapSphere(this.transform.position + this.transform.forward * 2, 2);
        foreach (Collider c in colliders)
        {
            if (c.tag == "Weapon")
            {
                Debug.Log("There is incoming weapon");
                return true;
            }
        }
        return false;
    }
    public void Main()
    {
    }
}
