/*
 * Plays the game scene with seeded randomness and checks the Swat and Enemy fight, reinforcements,
 * hostages and the tutorial's pauses. Bots are found by type, positions are compared to named
 * spawn points within 1.5 units, and the tests wait frame by frame through Clicks or Play.Until.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>The seeds are chosen so that the hostages' runs and the reinforcements' rolls come where each test needs them.</summary>
    public class MissionTests
    {
        private static T[] Bots<T>() where T : Bot => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        private static bool Near(Bot bot, string point) => Vector3.Distance(Play.Named(point).transform.position, bot.transform.position) < 1.5f;

        /// <summary>
        /// Two typed lines that each deal 100 damage to a different enemy.
        /// </summary>
        private const string First = "Enemy.ApplyDamage 100 0,0,0 1", Second = "Enemy#2.ApplyDamage 100 0,0,0 1";

        [Fact]
        public void SwatAndTerroristShootEachOtherAndLosingEverySwatLosesTheMission()
        {
            // Closing tutorial 0 lets the fight start. The Swat and its Enemy then target each
            // other, each with one playing particle system, and the wait lasts up to the 30-second
            // default.
            Play.Start(Play.Game, seed: 1);
            Play.Click("Tutorial.CloseTutorial 0");
            var swat = Play.Find<Swat>();
            Assert.IsType<Enemy>(swat.shootTarget);
            Assert.Same(swat, swat.shootTarget.shootTarget);
            Assert.All(new[] { swat, swat.shootTarget }, bot => Assert.True(bot.GetComponentsInChildren<ParticleSystem>().Single().isPlaying));

            Assert.True(Play.Until(() => !swat.isAlive()));

            // The loss stops time and shows the penalty, but the money text still reads the
            // starting amount.
            Assert.Equal("Swat died\nPenalty: 50G", Play.Text("PenaltyText"));
            Assert.True(Play.Shown("LosePanel"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(Scenes.StartMoney.ToString(), Play.Text("Money"));
        }

        [Fact]
        public void ReinforcementComesAtAGeneratePointAfterSwatSpawnTimeAndNeverInTheTutorial()
        {
            Play.Start(Play.Game, difficulty: 1, seed: 8);
            Play.Click(First, Second);
            var swats = Bots<Swat>();
            // At 9.5 seconds no Swat has been added, and the new one must arrive within the next
            // second, so the spawn falls between 9.5 and 10.5 seconds.
            Clicks.Wait(9.5f);
            Assert.Equal(swats, Bots<Swat>());

            Assert.True(Play.Until(() => Bots<Swat>().Length > swats.Length, 1f));
            var reinforcement = Bots<Swat>().Except(swats).Single();
            Assert.True(Near(reinforcement, "swatGenerate1") || Near(reinforcement, "swatGenerate2"));

            // Difficulty 0 is the tutorial. After 11 seconds time still runs and the single Swat
            // has had no reinforcement.
            Play.Start(Play.Game, seed: 3);
            Play.Click(First, Second, "Tutorial.CloseTutorial 1");
            Clicks.Wait(11f);
            Assert.Equal(1f, Time.timeScale);
            Assert.Single(Bots<Swat>());
        }

        [Fact]
        public void HostagesAreSpawnedAndEachDeathTakesThePenaltyAndCountsOnce()
        {
            // Difficulty 1 spawns four hostages, each near one of two start points.
            Play.Start(Play.Game, difficulty: 1);
            var hostages = Bots<Hostage>();
            Assert.Equal(4, hostages.Length);
            Assert.All(hostages, h => Assert.True(Near(h, "hostagesStart1") || Near(h, "hostagesStart2")));

            Play.Click("Hostage.ApplyDamage 100 0,0,0 1");
            Assert.Equal(1, MissionController.instance.hostagesKilled);
            Assert.Equal("Hostage died\nPenalty: 50G", Play.Text("PenaltyText"));
            // After one hostage death, killing four enemies leaves 90 earned.
            Play.Click(First, Second, "Enemy#3.ApplyDamage 100 0,0,0 1", "Enemy#4.ApplyDamage 100 0,0,0 1");
            Assert.Equal("90", Play.Text("Earned"));

            Play.Start(Play.Game, difficulty: 1);
            // Killing all four hostages in a fresh mission loses it.
            Play.Click(Enumerable.Range(1, 4).Select(i => "Hostage#" + i + ".ApplyDamage 100 0,0,0 1").ToArray());
            Assert.True(Play.Shown("LosePanel"));
        }

        [Fact]
        public void AHostageRunningInTheTutorialShowsTutorialStepTwoOnce()
        {
            Play.Start(Play.Game, seed: 5);
            Play.Click(First, Second, "Tutorial.CloseTutorial 1");

            // The first runaway hostage stops time for tutorial step two. Once that step is
            // closed, a second runaway does not show it again.
            Assert.True(Play.Until(() => Play.Shown("Tutorial2")));
            Assert.Single(Bots<Hostage>(), h => h.isRunningAway);
            Assert.Equal(0f, Time.timeScale);
            Play.Click("Tutorial.CloseTutorial 2");

            Assert.True(Play.Until(() => Bots<Hostage>().Count(h => h.isRunningAway) == 2));
            Assert.False(Play.Shown("Tutorial2"));
        }
    }
}
