/*
 * Keeps the live terrorists, hostages and SWAT bots in separate lists, filled through the Add
 * methods as bots are spawned. Each Add subscribes a death handler for that type, which removes
 * the bot, changes the level's earned money through GameManager (a reward for terrorists, a
 * negative penalty otherwise) and reports the loss to MissionController.
 */
using System.Collections.Generic;

using PoliceSniper;

using UnityEngine;

public class BotController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts reach the controller through this static.
    /// </summary>
    public static BotController instance;

    private List<Bot> terrorist = new List<Bot>();
    private List<Bot> hostages  = new List<Bot>();
    private List<Bot> swats     = new List<Bot>();

    [SerializeField]
    private int rewardForTerrorist;

    [SerializeField]
    private int penaltyForSwat = 50, penaltyForHostage = 50;

    [SerializeField]
    private PenaltyPanel penaltyPanel;

    private void Awake()
    {
        instance = this;
    }

    public void AddTerrorist(Bot bot)
    {
        terrorist.Add(bot);
        bot.DieHandler += SomeTerroristDie;
    }

    public void AddHostage(Bot bot)
    {
        hostages.Add(bot);
        bot.DieHandler += SomeHostageDie;
    }

    /// <summary>
    /// Returns the opposing list: a terrorist gets swats, a swat gets terrorists, and any other
    /// type falls through to terrorists.
    /// </summary>
    public List<Bot> GetBots(Bot bot)
    {
        return bot.type == BotGenerator.BotType.terrorist ? swats :
               bot.type == BotGenerator.BotType.swat ? terrorist :
               terrorist;
    }

    public void AddSwat(Bot bot)
    {
        swats.Add(bot);
        bot.DieHandler += SomeSwatDie;
    }

    private void SomeTerroristDie(Bot bot)
    {
        terrorist.Remove(bot);

        GameManager.instance.EarnMoney(rewardForTerrorist);

        MissionController.instance.OnTerroristDown();
    }

    private void SomeHostageDie(Bot bot)
    {
        hostages.Remove(bot);
        penaltyPanel.ShowPenalty("Hostage");
        GameManager.instance.EarnMoney(-penaltyForHostage);
        MissionController.instance.OnHostageDown();
    }

    private void SomeSwatDie(Bot bot)
    {
        swats.Remove(bot);
        penaltyPanel.ShowPenalty("Swat");
        GameManager.instance.EarnMoney(-penaltyForSwat);
        MissionController.instance.OnSwatDown();
    }
}
