/*
 * A bot that runs the base StateBehaviour each frame and always reports itself as a target for
 * SWAT bots.
 */
using PoliceSniper;

using UnityEngine;

public class Enemy : Bot
{
    private bool isAgressive;

    [SerializeField]
    private float stayMinTime, stayMaxTime, curStayTimer;
    private const int stayChance = 50;

    // Update is called once per frame
    void Update()
    {
        StateBehaviour();
    }

    public override bool isSwatShouldTargetThisBot()
    {
        return true;
    }
}
