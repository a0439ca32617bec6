/*
 * A bot that may start running away at random and only then becomes a target for enemies. While
 * alive and not running, it rolls for a run once per second of game time. Incoming damage is split
 * among the distinct bots that have hit it, and death goes through Bot.Die before the hostage
 * records its own dead state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Hostage : Bot
{
    public enum State {walk,stay,run,dead}
    /// <summary>
    /// Starts as walk, the first enum value.
    /// </summary>
    private State myState;

	private const int runAwayChance=5;
	public bool isRunningAway;
	/// <summary>
	/// Each attacking bot appears here once, and its size divides every hit.
	/// </summary>
	public List<Bot> countOfShooters=new List<Bot>();
	
	private float runCheckTimer;

	private void Update()
	{
		StateBehaviour();
	}

	/// <summary>
	/// While alive and not yet running, rolls CheckForRun about once a second of game time, so
	/// never while time is stopped.
	/// </summary>
	void StateBehaviour()
	{
		if (isAlive() && !isRunningAway)
		{
			runCheckTimer += Time.deltaTime;
			if (runCheckTimer >= 1f)
			{
				runCheckTimer = 0f;
				CheckForRun();
			}
		}
	}

    public void SetState(State state)
    {
        // Leaving walk zeroes the animator speed; since myState starts as walk, the first call
        // always does this.
        switch (myState)
        {
            case State.walk:
                animator.SetFloat("speed", 0f);
                break;
            case State.stay:
                break;
            case State.dead:
                break;
            case State.run:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        switch (state)
        {
            case State.walk:
                break;
            case State.stay:
                break;
            case State.dead:
                break;
            case State.run:
	            // In the tutorial mission, tutorial step 2 is shown the first time a hostage runs,
	            // and never again.
	            if (MissionController.instance.isTutorial())
	            {
		            if (!Tutorial.instance.isTutorialAlreadyShowed(2))
		            {
		            Tutorial.instance.ShowTutorial(2);
	            }
	            }
				 // Stops StateBehaviour and CheckForRun from rolling again and makes enemies
				 // target this hostage.
				 isRunningAway = true;
                break;
            default:
                throw new ArgumentOutOfRangeException("state", state, null);
        }
        myState = state;
    }

	bool CheckForRun()
	{
		if (!isRunningAway)
		{
			var chance = UnityEngine.Random.Range(0, 100);
			// Range(0, 100) gives 0 to 99, so values 0 to 5 pass: a 6 in 100 chance each roll.
			if (chance <= runAwayChance)
			{
				SetState(State.run);
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Enemies ignore the hostage until it runs away.
	/// </summary>
	public override bool isEnemyShouldTargetThisBot(){
		return isRunningAway;
	}

    public override void Die()
    {
        base.Die();
        // Bot.Die has fired the Die trigger and DieEvent once; this only records the hostage's own
        // state.
        if (myState != State.dead)
        {
            SetState(State.dead);
        }
    }

    public override void DamageBot(float dmg, Bot bot = null)
    {
		// A null attacker is not recorded.
		if (bot!=null && !countOfShooters.Exists(item => item == bot))
		{
			countOfShooters.Add(bot);
		}

        // Once hp reaches zero, further hits are ignored, so Die is not called again from here.
        if (hp > 0)
        {
            // Example: 30 damage with three distinct shooters removes 10 hp; with no recorded
            // shooter the float division gives infinity and the hostage dies.
            hp -= dmg/countOfShooters.Count;
           
            if (hp <= 0)
            {
                Die();
            }
        }
    }
}
