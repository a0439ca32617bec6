/*
 * Holds the player's lasting money, saved under the PlayerPrefs key "money", and the money earned
 * during the current level. Bot deaths raise or lower the earned amount through EarnMoney, and
 * WinGame and LoseGame add it to the balance only when it is positive. Game flow runs through
 * SetGameState, which shows the panels tagged with the new state and hides all others, while
 * pause, win and lose set Time.timeScale to 0. Every method that leaves the scene first restores
 * timeScale to 1, because the value is global and would otherwise carry the freeze into the next
 * scene.
 */
using System;

using GBNHZInhouseshow;
using Managers;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PoliceSniper
{
    public class GameManager : MonoBehaviour
    {
        [Serializable]
        public class Panel
        {
            public GameState        state;
            public GameObject[]     gameObjects;
            public Vector2          initialSize;
        }

        public enum GameState
        {
            Game, Pause, Shop, DifficultSelect, Win, Lose, BulletFollow, SmartBullet
        }

        public GameState state;
        public Panel[] panels;

        public static GameManager instance;

        [SerializeField]
        private int adsVerisonStartMoney = 0, amazonVersionStartMoney = 10000;
        [SerializeField]
        private int money; // Just to check!!! not to ship
        /// <summary>
        /// Example: a reward of 100 and two penalties of 50 leave 0, so nothing is banked and the
        /// labels read "0".
        /// </summary>
        private int earnedMoney;
        [SerializeField]
        private Text[] earnedMoneyCountTexts, moneyTexts;

        /// <summary>
        /// Time.time at Awake; WinGame and LoseGame compare against it to pick the "winloselong"
        /// show after more than 150 seconds.
        /// </summary>
        private float startTime;

        private void Awake()
        {
            startTime = Time.time;
            instance = this;
            // With no saved balance the ads-version start amount is used; ClearPrefs deletes the
            // key, so the next load falls back here.
            money = PlayerPrefs.GetInt("money", adsVerisonStartMoney);
            RefreshMoneyTexts();
        }

        /// <summary>
        /// AddMoney and SpentMoney both save at once and refresh every money label.
        /// </summary>
        public void AddMoney(int amount)
        {
            money += amount;
            PlayerPrefs.SetInt("money", money);
            RefreshMoneyTexts();
        }

        public void EarnMoney(int amount)
        {
            earnedMoney += amount;
        }

        public bool CheckMoney(int amount)
        {
            // True when the balance covers the amount.
            return money >= amount;
        }

        public void SpentMoney(int amount)
        {
            // No lower bound is applied here; CheckMoney is the separate test of whether the
            // balance covers an amount.
            money -= amount;
            PlayerPrefs.SetInt("money", money);
            RefreshMoneyTexts();
        }

        private void RefreshMoneyTexts()
        {
            // Null entries are skipped so that empty label slots in the inspector do not throw.
            for (int i = 0; i < moneyTexts.Length; i++)
            {
                if (moneyTexts[i] != null)
                {
                    moneyTexts[i].text = money.ToString();
                }
            }
        }

        private void RefreshEarnedMoneyTexts()
        {
            for (int i = 0; i < earnedMoneyCountTexts.Length; i++)
            {
                if (earnedMoneyCountTexts[i] != null)
                {
                    // Zero and negative totals both display as "0".
                    if (earnedMoney > 0)
                    {
                        earnedMoneyCountTexts[i].text = earnedMoney.ToString();
                    }
                    else
                    {
                        earnedMoneyCountTexts[i].text = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Restart level with initial difficult
        /// </summary>
        public void RestartLevel()
        {
            Time.timeScale = 1;
            LoadingManager.Instance.ReloadScene();
        }

        /// <summary>
        /// Restart level with random difficult
        /// </summary>
        public void GenerateNewMission()
        {
            if (MissionController.instance.isTutorial())
            {
                // Overwrites the stored SelectedDifficult with 1 before reloading.
                PlayerPrefs.SetInt("SelectedDifficult", 1);
            }

            Time.timeScale = 1;
            LoadingManager.Instance.ReloadScene();
        }

        public void MainMenu()
        {
            Time.timeScale = 1;
            LoadingManager.Instance.LoadSceneAsync(0);
            LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu PW");
        }

        public void ResumeGame()
        {
            Time.timeScale = 1;
            SetGameState(GameState.Game);
            LANRIDORFlurry.Instance.pSetEventStr("Tap Resume PW");
        }

        public void LoseGame()
        {
            // HZShows
            if (Time.time - startTime > 150f)
                GBNHZshow.Instance.Show("winloselong");
            else
                GBNHZshow.Instance.Show("winlose");

            // Positive earnings are banked here as well, but the earned-money labels are not
            // refreshed, unlike in WinGame.
            if (earnedMoney > 0)
            {
                AddMoney(earnedMoney);
            }

            Time.timeScale = 0;
            SetGameState(GameState.Lose);
            LANRIDORFlurry.Instance.pSetEventStr("Lose");
        }

        public void OpenShop()
        {
            SetGameState(GameState.Shop);
        }

        public void OpenDifficultPanel()
        {
            SetGameState(GameState.DifficultSelect);
        }

        /// <summary>
        /// Clear PlayerPrefs like Money and Boost count
        /// </summary>
        public void ClearPrefs()
        {
            PlayerPrefs.DeleteAll();

            Time.timeScale = 1;
            LoadingManager.Instance.ReloadScene();
        }

        public void TryReturnToGame()
        {
            // Only BulletFollow and SmartBullet hand control back, by switching to Game and
            // restoring normal time. Every other known state is left as it is, and a value outside
            // the enum throws.
            switch (state)
            {
                case GameState.Game:
                    break;
                case GameState.Pause:
                    break;
                case GameState.Shop:
                    break;
                case GameState.Win:
                    break;
                case GameState.Lose:
                    break;
                case GameState.BulletFollow:
                    SetGameState(GameState.Game);
                    Time.timeScale = 1;
                    break;
                case GameState.SmartBullet:
                    SetGameState(GameState.Game);
                    Time.timeScale = 1;
                    break;
                case GameState.DifficultSelect:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void WinGame()
        {
            // HZShows
            if (Time.time - startTime > 150f)
                GBNHZshow.Instance.Show("winloselong");
            else
                GBNHZshow.Instance.Show("winlose");

            // The labels are refreshed before banking so they show this level's earnings; AddMoney
            // then updates the total balance labels.
            RefreshEarnedMoneyTexts();
            if (earnedMoney > 0)
            {
                AddMoney(earnedMoney);
            }

            Time.timeScale = 0;
            SetGameState(GameState.Win);
        }

        public void SmartBulletScreen()
        {
            SetGameState(GameState.SmartBullet);
        }

        public void BulletFollowScreen()
        {
            SetGameState(GameState.BulletFollow);
        }

        public void PauseGame()
        {
            GBNHZshow.Instance.Show("pause");

            Time.timeScale = 0;
            SetGameState(GameState.Pause);
        }

        /// <summary>
        /// Set Game State to define states of Game
        /// </summary>
        public void SetGameState(GameState _state)
        {
            state = _state;

            // Each object is active only when its panel's state matches. If one object appears in
            // several panels, the last panel in the array decides.
            foreach (Panel item in panels)
            {
                foreach (GameObject obj in item.gameObjects)
                {
                    if (obj != null)
                    {
                        obj.SetActive(item.state == state);
                    }
                }
            }
        }
    }
}
