/*
 * Drives one NavMeshAgent bot through a state machine with four states: run, stay, shoot and dead.
 * Start picks run or stay depending on whether a targetPoint is set. StateBehaviour then advances
 * the current state each time it is called, and it scales turning and damage by Time.deltaTime.
 * Every transition goes through SetState, which does exit work for the old state, then entry work
 * for the new one, and only then stores it. Shoot pairs two bots so that a target with no target
 * of its own fires back. Damage that takes hp to zero ends in Die, the DieHandler event, and
 * removal of the object three seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class Bot : MonoBehaviour
{
    public delegate void DieDelegate(Bot bot);
	protected Animator animator;


    /// <summary>
    /// Raised from DieEvent with the dying bot as argument, before its GameObject is queued for
    /// destruction.
    /// </summary>
    public event Bot.DieDelegate DieHandler;
    public enum State
    {
        run,
        stay,
        shoot,
        dead
    }

    [Header("Cumtomize PARAM")]
    [SerializeField]
    private ParticleSystem shootParticle;

    [Header("Only for Viev ")]
    [SerializeField]
    protected Bot.State state;

    /// <summary>
    /// Set by Shoot and not cleared when the bot leaves shoot. Once this bot has had a target, a
    /// later attacker's Shoot no longer asks it to return fire through IShootForYou.
    /// </summary>
    public Bot shootTarget;

    public Transform targetPoint;

    public BotGenerator.BotType type;

    public bool Ishideout;

    /// <summary>
    /// True from Shoot until the bot leaves the shoot state; while it is set, IShootForYou ignores
    /// requests to return fire.
    /// </summary>
    private bool isTargetCaptured;

    /// <summary>
    /// Set when the bot first leaves stay. After that, arriving at targetPoint while running no
    /// longer switches it back to stay.
    /// </summary>
    private bool alreadyStayedHere;

    protected NavMeshAgent agent;

    protected bool moveForward;

    /// <summary>
    /// Used both as the agent's speed and as the divisor for the animator speed parameter, so
    /// moving at full speed gives 1.
    /// </summary>
    private float moveSpeed = 1f;

    protected float turnSpeed = 6f;

    protected float waypointReachDistance = 0.1f;

    [SerializeField]
    protected float hp = 12f;

    protected void DieEvent()
    {
        if (DieHandler != null)
        {
            DieHandler(this);
        }
        // The 3-second delay keeps the object in the scene after the Die trigger is set and the
        // handlers have run.
        UnityEngine.Object.Destroy(base.gameObject, 3f);
    }

    /// <summary>
    /// Base bots return false here and in the swat check below, so a plain Bot is never picked by
    /// the stay search; derived bots override these to become targets.
    /// </summary>
    public virtual bool isEnemyShouldTargetThisBot()
    {
        return false;
    }

    public virtual bool isSwatShouldTargetThisBot()
    {
        return false;
    }

    public virtual bool isAlive()
    {
        return this.hp > 0f;
    }

    public virtual void DamageBot(float dmg, Bot bot = null)
    {
        // Only a bot with hp above zero takes damage, so Die is reached once, when hp first drops
        // to zero or below. For example, hp 0.5 and dmg 1 gives -0.5, and Die then resets hp to 0.
        if (this.hp > 0f)
        {
            this.hp -= dmg;
            if (this.hp <= 0f)
            {
                this.Die();
            }
        }
    }

    public virtual void StateBehaviour()
    {
        switch (this.state)
        {
            case Bot.State.run:
                // Divides the agent's velocity by moveSpeed: at velocity 0.5 with moveSpeed 1 the
                // parameter is 0.5.
                animator.SetFloat("speed", agent.velocity.magnitude / moveSpeed);
		        // pathComplete reads targetPoint; Start and the shoot case enter run only when
		        // targetPoint is set.
		        if (this.pathComplete() && !alreadyStayedHere)
                {
                   	this.SetState(Bot.State.stay);
                }
                break;

            case Bot.State.stay:
                // A terrorist picks among the bots that enemies should target, a swat among those
                // swats should target; with none it goes on staying.
                Bot target = BotController.instance.GetBots(this).FindAll(bot =>
                    this.type == BotGenerator.BotType.terrorist ? bot.isEnemyShouldTargetThisBot() : bot.isSwatShouldTargetThisBot()).RandomItem();
                if (target != null)
                {
                    this.Shoot(target);
                }
                break;

            case Bot.State.shoot:

                // Shoot sets shootTarget before entering this state.
                if (this.shootTarget.isAlive())
                {
                    Vector3 direction = this.shootTarget.transform.position - base.transform.position;
                    // Zeroing y keeps the turn around the vertical axis, so the bot does not tilt
                    // toward targets above or below it.
                    direction.y = 0f;
                    Quaternion lookRotation = Quaternion.LookRotation(direction);
                    base.transform.rotation = Quaternion.Slerp(base.transform.rotation, lookRotation, Time.deltaTime * this.turnSpeed);
                    // Damage per call is Time.deltaTime, so if this runs once per frame it removes
                    // about 1 hp per second; a target with the default 12 hp falls after about 12
                    // seconds of fire.
                    this.shootTarget.DamageBot(Time.deltaTime, null);
                }
                else if (this.targetPoint == null)
                {
                    // With no targetPoint the bot returns to stay and searches for a new target on
                    // the next call.
                    this.SetState(Bot.State.stay);
                }
                else
                {
                    // Entering run sets the destination again and resumes the agent; if
                    // alreadyStayedHere is set, arriving will not lead back to stay.
                    this.SetState(Bot.State.run);
                }
                break;

            case Bot.State.dead:
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void Start()
    {
        // Both components come from this GameObject. SetState and StateBehaviour use them without
        // null checks, apart from the agent check when entering run.
        this.agent = base.GetComponent<NavMeshAgent>();
        this.animator = base.GetComponent<Animator>();
        if (this.targetPoint != null)
        {
            this.agent.SetDestination(this.targetPoint.position);
            this.SetState(Bot.State.run);
        }
        else
        {
            this.SetState(Bot.State.stay);
        }
        this.agent.speed = this.moveSpeed;
    }

    /// <summary>
    /// True when the bot is within the agent's stoppingDistance of targetPoint and either the agent
    /// has no path or has stopped; being close but still moving counts as not complete.
    /// </summary>
    protected bool pathComplete()
    {
        if (Vector3.Distance(this.targetPoint.position, this.agent.transform.position) <= this.agent.stoppingDistance)
        {
            if (!this.agent.hasPath || this.agent.velocity.sqrMagnitude == 0f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Steps run in order: exit work for the old state, entry work for the new one, then the
    /// assignment. During entry, including DieEvent, this.state still holds the previous state.
    /// </summary>
    public void SetState(Bot.State state)
    {
        if (state == this.state)
        {
            return;
        }
        switch (this.state)
        {
            case Bot.State.run:
			    animator.SetFloat("speed", 0);
                // Leaving run stops the agent; entering run resumes it.
                this.agent.Stop();
                break;
            case Bot.State.stay:
                this.alreadyStayedHere = true;
                break;
            case Bot.State.shoot:
                this.shootParticle.Stop();
                this.isTargetCaptured = false;
                break;
            case Bot.State.dead:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        switch (state)
        {
            case Bot.State.run:
                if (this.agent != null && this.targetPoint != null)
                {
                    this.agent.SetDestination(this.targetPoint.position);
                    this.agent.Resume();
                }
                break;
            case Bot.State.stay:
                break;
            case Bot.State.shoot:
                this.shootParticle.Play();
                break;
            case Bot.State.dead:
                // Feeds a random value in [0, 1] to the deathAnimation parameter before firing the
                // Die trigger.
                this.animator.SetFloat("deathAnimation", UnityEngine.Random.Range(0f, 1f));
                this.animator.SetTrigger("Die");
                this.DieEvent();
                break;
            default:
                throw new ArgumentOutOfRangeException("state", state, null);
        }
        this.state = state;
    }

    /// <summary>
    /// shootTarget is assigned before the enemy is asked to fire back, which stops the pairing from
    /// recursing. Trace A.Shoot(B) with B idle: it runs B.Shoot(A), which finds A.shootTarget
    /// already equal to B and does not call back. If this bot is already shooting, SetState returns
    /// early and only the target changes.
    /// </summary>
    public virtual void Shoot(Bot botEnemy)
    {
        this.shootTarget = botEnemy;
        if (botEnemy.shootTarget == null)
        {
            botEnemy.IShootForYou(this);
        }
        this.isTargetCaptured = true;
        this.SetState(Bot.State.shoot);
    }

    public virtual void IShootForYou(Bot enemy)
    {
        // Returns fire only if this bot is not already committed to a target through Shoot.
        if (!this.isTargetCaptured)
        {
            this.Shoot(enemy);
        }
    }

    public virtual void Die()
    {
        // Forcing hp to 0 makes isAlive false even when Die is called directly; calling Die on a
        // dead bot changes nothing further.
        this.hp = 0f;
        if (this.state != Bot.State.dead)
        {
            this.SetState(Bot.State.dead);
        }
    }
}
