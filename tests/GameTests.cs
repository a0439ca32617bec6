/*
 * Drives the police sniper game through the Play, Clicks and Inspector helpers and checks object
 * names, shown panels, label texts, PlayerPrefs and Time.timeScale. Each test starts a scene with
 * Play.Start, then passes steps as strings, such as a type and method with arguments or "wait"
 * with seconds, and asserts between them. Time.timeScale and PlayerPrefs are static, so a value
 * set in one step carries into later restarts within the same test, and some tests rely on that.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using PoliceSniper;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class GameTests
    {
        /// <summary>
        /// Appended to an object name, it forms one step such as "Enemy.ApplyDamage 100 0,0,0 1".
        /// The counters and penalty text that follow show it works as a killing hit.
        /// </summary>
        private const string Shot = ".ApplyDamage 100 0,0,0 1";

        /// <summary>
        /// Reads enabled on the named object's first T component; with none, GetComponent gives
        /// null and the read throws.
        /// </summary>
        private static bool Enabled<T>(string name) where T : Behaviour => Play.Named(name).GetComponent<T>().enabled;

        [Fact]
        public void EachDifficultySpawnsItsMissionAndAsksForItsAdOnce()
        {
            // These arrays are indexed by difficulty: difficulty 2, for example, expects 6
            // terrorists, 3 swat and 6 hostages.
            int[] terrorists = { 3, 4, 6, 8 }, swats = { 1, 2, 3, 4 }, hostages = { 3, 4, 6, 8 };
            for (int difficulty = 0; difficulty < 4; difficulty++)
            {
                Play.Start(Play.Game, difficulty, frames: 0);
                string log = Play.Output(Clicks.Frame);
                var bots = Play.Named("BotContainer").GetComponentsInChildren<Bot>();
                var spawned = bots.GroupBy(b => b.type).ToDictionary(g => g.Key, g => g.Count());
                Assert.Equal(terrorists[difficulty], spawned[BotGenerator.BotType.terrorist]);
                Assert.Equal(swats[difficulty], spawned[BotGenerator.BotType.swat]);
                Assert.Equal(hostages[difficulty], spawned[BotGenerator.BotType.hostages]);
                // At most half the terrorists, by integer division, may hold a targetPoint: 3
                // terrorists allow at most 1.
                Assert.InRange(bots.Count(b => b.type == BotGenerator.BotType.terrorist && b.targetPoint != null), 0, terrorists[difficulty] / 2);
                Assert.All(Object.FindObjectsOfType(typeof(MeshRenderer)).Cast<MeshRenderer>().Where(r => r.name.StartsWith("swat")), r => Assert.False(r.enabled));
                // The terrorist label starts at 0 of the total and reads 1/3 after one kill in the
                // next test, while the swat label starts full, 1/1 at difficulty 0.
                Assert.Equal("0/" + terrorists[difficulty] + "\nTerrorist's", Play.Text("Terrorists"));
                Assert.Equal(swats[difficulty] + "/" + swats[difficulty] + "\nSwat's", Play.Text("Swats"));
                Assert.Equal(difficulty == 0, Play.Shown("Tutorial0"));
                // The missiontrigger2 ad request shows in the first frame's output only above
                // difficulty 0, and a restart must not request it again.
                Assert.Equal(difficulty != 0, log.Contains("ad placement: missiontrigger2"));
                Assert.DoesNotContain("missiontrigger2", Play.Click("GameManager.RestartLevel", "wait 0.1"));
            }
        }

        [Fact]
        public void KillingEveryTerroristWinsTheRewardAndCountsTheCompletion()
        {
            Play.Start(Play.Game);
            Play.Click("Enemy" + Shot);
            Assert.Equal("1/3\nTerrorist's", Play.Text("Terrorists"));
            Assert.True(Play.Shown("Tutorial1"));
            Play.Click("Enemy#2" + Shot, "Enemy#3" + Shot);

            // Earned 130 and money 1130 put the money before the win at 1130 - 130 = 1000. Time
            // stands at 0 behind the win panel.
            Assert.True(Play.Shown("WinPanel"));
            Assert.Equal("130", Play.Text("Earned"));
            Assert.Equal("1130", Play.Text("Money"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("completeLevelcount0"), PlayerPrefs.GetInt("tutorCompleted")));

            Play.Click("MissionController.OpenLevel");
            Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(10, PlayerPrefs.GetInt("completeLevelcount" + i)));
        }

        [Fact]
        public void GameStatesShowTheirPanelsAndLeaveAtNormalTime()
        {
            Play.Start(Play.Game, difficulty: 1);
            Play.Click("GameManager.PauseGame");
            Assert.Equal((true, false, 0f), (Play.Shown("PausePanel"), Play.Shown("GamePanel"), Time.timeScale));
            Play.Click("GameManager.ResumeGame");
            Assert.Equal((true, 1f), (Play.Shown("GamePanel"), Time.timeScale));
            Play.Click("GameManager.OpenShop");
            Assert.True(Play.Shown("ShopPanel"));
            Play.Click("GameManager.OpenDifficultPanel", "GameManager.TryReturnToGame");
            Assert.True(Play.Shown("DifficultSelectPanel"));
            Play.Click("GameManager.SmartBulletScreen");
            Time.timeScale = 0.1f;
            Play.Click("GameManager.TryReturnToGame");
            Assert.Equal((true, 1f), (Play.Shown("GamePanel"), Time.timeScale));

            var manager = Play.Find<GameManager>();
            Play.Click("GameManager.PauseGame", "GameManager.RestartLevel");
            // The old GameManager no longer equals the one found, so the restart made a new one,
            // and time is back to 1 although the game was paused.
            Assert.Equal((false, 1f), (manager == Play.Find<GameManager>(), Time.timeScale));
            // Difficulty 0 is stored, yet after a restart and GenerateNewMission the stored value
            // reads 1.
            PlayerPrefs.SetInt("SelectedDifficult", 0);
            Play.Click("GameManager.RestartLevel", "wait 0.1", "GameManager.GenerateNewMission", "wait 0.1");
            Assert.Equal((1, 1f), (PlayerPrefs.GetInt("SelectedDifficult"), Time.timeScale));
            Play.Click("GameManager.ClearPrefs");
            Assert.Equal(-1, PlayerPrefs.GetInt("SelectedDifficult", -1));
            Play.Click("GameManager.MainMenu");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void ATutorialPanelStopsTimeAloneUntilItIsClosed()
        {
            Play.Start(Play.Game);
            var tutorial = Play.Find<Tutorial>();
            Assert.Equal((true, 0f), (tutorial.isTutorialShowingNow(0), Time.timeScale));
            Play.Click("Tutorial.ShowTutorial 1");
            Assert.Equal((false, true, true), (Play.Shown("Tutorial0"), Play.Shown("Tutorial1"), tutorial.isAnyTutorialShowingNow()));

            // Closing tutorial 1 hides the whole root and restores time. Only tutorial 1 counts as
            // shown, because tutorial 0 was replaced, not closed.
            Play.Click("Tutorial.CloseTutorial 1");
            Assert.Equal((false, 1f), (Play.Shown("TutorialRoot"), Time.timeScale));
            Assert.Equal((true, false), (tutorial.isTutorialAlreadyShowed(1), tutorial.isTutorialAlreadyShowed(0)));
        }

        [Fact]
        public void TheSmartBulletFliesSlowlyTurnsAndEndsOnATerroristAWallOrItsRange()
        {
            Play.Start(Play.Game, difficulty: 1);
            var bullet = Play.Find<SmartBullet>();
            var rb = bullet.GetComponent<Rigidbody>();
            var terrorist = Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().First(e => e.targetPoint == null);
            Play.Click("GameManager.SmartBulletScreen", "SmartBulletCam.ShowBullet SmartBullet", "SmartBullet.Shoot", "SmartBullet.TurnRight 1000");
            Assert.Equal((0.1f, false, true), (Time.timeScale, Enabled<Camera>("FpsCamera"), Enabled<Camera>("BulletCamera")));
            // In Unity's left-handed, y-up axes, a positive spin about y turns clockwise seen from
            // above, to the right, so TurnLeft must flip the sign.
            Assert.True(rb.angularVelocity.y > 0f);
            Play.Click("GunHanddle.StopTurning", "SmartBullet.TurnLeft 1000");
            Assert.True(rb.angularVelocity.y < 0f);
            // The TurnLeft button is disabled by hand to check that entering the smart bullet
            // screen again zeroes the spin and makes the button interactable.
            Play.Named("TurnLeft").GetComponent<Button>().interactable = false;
            Play.Click("GameManager.BulletFollowScreen", "GameManager.SmartBulletScreen");
            Assert.Equal((Vector3.zero, true), (rb.angularVelocity, Play.Named("TurnLeft").GetComponent<Button>().interactable));

            // The player turns the bullet about the vertical axis until it heads at the terrorist, who stands on the floor.
            float side = terrorist.transform.position.x > 0f ? 1f : -1f;
            // Off is the y part of the cross product of forward and the direction to the
            // terrorist, signed by side, so height is ignored. With forward (0,0,1), side 1 and
            // offset (3,0,4), it gives 3. At forward (0.6,0,0.8), it gives 0.8*3 - 0.6*4 = 0.
            float Off()
            {
                Vector3 f = bullet.transform.forward, d = terrorist.transform.position - bullet.transform.position;
                return side * (f.z * d.x - f.x * d.z);
            }
            Play.Click(side > 0f ? "SmartBullet.TurnRight 1000" : "SmartBullet.TurnLeft 1000");
            // StopTurning comes only once Off is 0 or below, so the bullet then heads at the
            // terrorist or just past it.
            Assert.True(Play.Until(() => Off() <= 0f));
            Play.Click("SmartBullet.StopTurning");
            Assert.True(Play.Until(() => bullet == null));
            Assert.Equal(("1/4\nTerrorist's", 1f, true), (Play.Text("Terrorists"), Time.timeScale, Play.Shown("GamePanel")));
            Assert.True(Play.Shown("BloodFx"));
            // The gun camera is still off 0.45 seconds on and back on by 0.55, so it returns
            // within that window.
            Clicks.Wait(0.45f);
            Assert.False(Enabled<Camera>("FpsCamera"));
            Clicks.Wait(0.1f);
            Assert.Equal((true, false), (Enabled<Camera>("FpsCamera"), Enabled<Camera>("BulletCamera")));

            Play.Start(Play.Game, difficulty: 1);
            Play.Click("SmartBullet.Shoot");
            Assert.True(Play.Until(() => Play.Shown("RockFx"), 60f));

            Play.Start(Play.Game, difficulty: 1);
            bullet = Play.Find<SmartBullet>();
            // Euler(0, 90, 0) points forward along +x, so the shot flies sideways and must end
            // between x 40 and 40.1 with neither effect shown.
            bullet.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            Play.Click("SmartBullet.Shoot");
            Assert.True(Play.Until(() => bullet == null, 60f));
            Assert.InRange(bullet.transform.position.x, 40f, 40.1f);
            Assert.False(Play.Shown("RockFx") || Play.Shown("BloodFx"));
        }

        [Fact]
        public void TheCrosshairFollowsTheGunsZoom()
        {
            Play.Start(Play.Game, difficulty: 1);
            Assert.Equal((true, false), (Play.Shown("SimpleScope"), Play.Shown("ZoomScope")));
            Inspector.Set(Play.Find<GunHanddle>(), "currentGunZoomed", true);
            Play.Click("UIcrosshairController.ShowScopeOfCurrentGun");
            Assert.Equal((false, true), (Play.Shown("SimpleScope"), Play.Shown("ZoomScope")));
            Play.Click("UIcrosshairController.HideAllCrosshairs");
            Assert.Equal((false, false), (Play.Shown("SimpleScope"), Play.Shown("ZoomScope")));
        }

        [Fact]
        public void TheGunWearsTheSelectedItemsSkin()
        {
            // Item 3 yields a material named Skin4, and Single requires the gun to carry exactly
            // one material.
            Play.Start(Play.Game, difficulty: 1);
            PlayerPrefs.SetInt("selectedItem", 3);
            Play.Click("GameManager.RestartLevel");
            Assert.Equal("Skin4", Play.Named("Gun").GetComponent<MeshRenderer>().materials.Single().name);
        }

        [Fact]
        public void ThePenaltyPanelHidesAfterItsShowDuration()
        {
            Play.Start(Play.Game, difficulty: 1);
            Play.Click("Hostage" + Shot);
            // The text still shows at 2.9 seconds and the panel is gone by 3.1, which puts the
            // show duration between the two.
            Clicks.Wait(2.9f);
            Assert.Equal("Hostage died\nPenalty: 50G", Play.Text("PenaltyText"));
            Clicks.Wait(0.2f);
            Assert.False(Play.Shown("PenaltyPanel"));
        }

        [Fact]
        public void LevelMeshesCombineAndBakeInSlicesUntilTheLoadingCanvasHides()
        {
            Play.Start(Play.Game, difficulty: 1);
            Play.Click("Building.MakeCombineMesh");
            Assert.All(Play.Named("Building").GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
            Assert.NotNull(Play.Named("Building").GetComponent<MeshFilter>().mesh);

            Play.Start(Play.Game, difficulty: 1);
            var floors = Enumerable.Range(1, 8).Select(i => Play.Named("Floor" + i).GetComponent<MeshRenderer>()).ToList();
            // Baking starts after PauseGame has set timeScale to 0 and must still progress within
            // the limit of 1 given to Play.Until.
            Play.Click("GameManager.PauseGame", "RestoreMeshBaker.Bake");
            Assert.True(Play.Until(() => !floors[0].enabled, 1f));
            // After the first slice, the first two floors are off and the third is still on, with
            // the loading canvas up until the end.
            Assert.Equal(new[] { false, false, true }, floors.Take(3).Select(r => r.enabled));
            Assert.True(Play.Shown("LevelLoading"));
            Assert.True(Play.Until(() => !Play.Shown("LevelLoading"), 1f));
            Assert.All(floors, r => Assert.False(r.enabled));

            Play.Start(Play.Game, difficulty: 1);
            Play.Named("TextureBaker1").GetComponent<MB3_TextureBaker>().objsToMesh.AddRange(Enumerable.Range(1, 6).Select(i => new GameObject("Part" + i)));
            Play.Find<RestoreMeshBaker>().separator = 4;
            Play.Click("RestoreMeshBaker.Bake");
            Assert.True(Play.Until(() => !Play.Shown("LevelLoading"), 5f));
        }

        [Fact]
        public void HelpersChainWaypointsAndHandleLists()
        {
            // The end waypoints fall back to their only neighbour. The first has no previous, yet
            // GetPreviousWaypoint gives the second, and the last one's GetNextWaypoint gives the
            // middle one.
            var waypoints = Enumerable.Range(1, 3).Select(i => new GameObject("Waypoint" + i).AddComponent<FloorWaypoint>()).ToArray();
            waypoints[0].SetNextWaypoint(waypoints[1]);
            waypoints[1].SetPreviousWaypoint(waypoints[0]);
            waypoints[1].SetNextWaypoint(waypoints[2]);
            waypoints[2].SetPreviousWaypoint(waypoints[1]);
            Assert.Equal((false, true), (waypoints[0].isPreviousWaypointExist(), waypoints[0].isNextWaypointExist()));
            Assert.Same(waypoints[1], waypoints[0].GetPreviousWaypoint());
            Assert.Same(waypoints[1], waypoints[2].GetNextWaypoint());
            Assert.Same(waypoints[2], waypoints[1].GetNextWaypoint());
            waypoints[1].SetBusy();
            Assert.True(waypoints[1].GetBusyStatus());
            waypoints[1].SetFree();
            Assert.False(waypoints[1].GetBusyStatus());

            Assert.Null(new List<Bot>().RandomItem());
            var list = new List<string> { "a", null, null, "b", null };
            // CheckEmptyItems returns how many nulls it removed, 3 of these 5, and keeps the rest
            // in order.
            Assert.Equal(3, list.CheckEmptyItems());
            Assert.Equal(new[] { "a", "b" }, list);
            Assert.Equal("b", list.LastItem());
            Assert.Contains(list.RandomItem(), list);

            // A random turn about y keeps forward level and of unit length, to 5 decimal places.
            var turned = QuaternionExtensions.RandomYRotation() * Vector3.forward;
            Assert.Equal(0f, turned.y, 5);
            Assert.Equal(1f, turned.magnitude, 5);
        }
    }
}
