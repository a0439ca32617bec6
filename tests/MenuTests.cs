/*
 * Drives the menu scene through Play: each test starts from a fresh save, clicks typed lines, then
 * checks which named objects are shown, what texts read, what PlayerPrefs hold and which scene is
 * active. Money figures follow from a starting balance of 1000, which the money test bears out
 * (1000 - 300 + 50 = 750). Links are read from what a click prints to the console. Tests that
 * change Application.companyName do so only after their default-company checks.
 */
using System.Linq;
using Example;
using Managers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Names the three menu panels in a fixed order, so one assertion compares all three and
        /// fails if a panel stays shown beside another.
        /// </summary>
        private static (bool menu, bool shop, bool difficult) Panels() => (Play.Shown("MenuPanel"), Play.Shown("ShopPanel"), Play.Shown("DifficultPanel"));

        /// <summary>
        /// Click returns everything the clicked line wrote to the console. The trim drops the line
        /// ending so a link compares exactly, and a click that prints nothing gives the empty
        /// string.
        /// </summary>
        private static string Url(string click) => Play.Click(click).Trim();

        [Fact]
        public void TheLoadingCanvasWaitsForThePublisherSdkAndEachPanelShowsAlone()
        {
            // With frames: 0 no frame has run yet, so the loading canvas is still up, and one
            // Frame is enough to take it down.
            Play.Start(Play.Menu, frames: 0);
            Assert.True(Play.Shown("LoadingCanvas"));
            Clicks.Frame();
            Assert.False(Play.Shown("LoadingCanvas"));

            Assert.Equal((true, false, false), Panels());
            Play.Click("UI_MenuController.OpenShop");
            Assert.Equal((false, true, false), Panels());
            Play.Click("UI_MenuController.OpenDifficult");
            Assert.Equal((false, false, true), Panels());
            Play.Click("UI_MenuController.OpenMenu");
            Assert.Equal((true, false, false), Panels());
        }

        [Fact]
        public void APlateOpensOnceThePreviousDifficultyIsCompletedEnoughAndPlayingLoadsTheGame()
        {
            Play.Start(Play.Menu);
            // A count of 1 on the first difficulty is one short of what Medium needs, so its plate
            // stays locked and the lock text states the requirement. The Tutorial plate needs
            // nothing and shows no cover.
            PlayerPrefs.SetInt("completeLevelcount1", 1);
            Play.Click("UI_MenuController.OpenDifficult");
            var medium = Play.Named("MediumPlate").GetComponent<Button>();
            Assert.False(medium.interactable);
            Assert.Equal("Complete previos level 1 times", Play.Text("MediumLock"));
            Assert.True(Play.Named("TutorialPlate").GetComponent<Button>().interactable);
            Assert.False(Play.Shown("TutorialCover"));

            PlayerPrefs.SetInt("completeLevelcount1", 2);
            // The plates are set up again only when the difficulty panel opens, so after raising
            // the count to 2 the test leaves the panel and reopens it before checking Medium.
            Play.Click("UI_MenuController.OpenMenu", "UI_MenuController.OpenDifficult");
            Assert.True(medium.interactable);
            Assert.False(Play.Shown("MediumCover"));

            // Playing plate 2 stores 2 as the selected difficulty and loads build index 1, the
            // Game scene.
            Play.Click("DifficultPanel.PlayDifficult 2");
            Assert.Equal(2, PlayerPrefs.GetInt("SelectedDifficult"));
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void TheShopWrapsSelectsOwnedItemsAndSellsTheNextItemOnlyForItsPrice()
        {
            Play.Start(Play.Menu);
            // Previous from the first item wraps round to the last one, and the test then checks
            // its name, its camera position and its missing buy button.
            Play.Click("UI_MenuController.OpenShop", "ShopManager.PreviousItem");
            Assert.Equal("Rifle 6", Play.Text("ItemName"));
            Assert.True(Vector3.Distance(new Vector3(10f, 0f, 1.7f), Play.Named("ItemCamera").transform.position) < 1e-4f);
            Assert.False(Play.Shown("BuyButton"));

            // Next from the last item wraps to item 0, which the fresh save already owns, so
            // stepping onto it selects it.
            Play.Click("ShopManager.NextItem");
            Assert.Equal(0, PlayerPrefs.GetInt("selectedItem", -1));
            Play.Click("ShopManager.NextItem");
            Assert.True(Play.Shown("BuyButton"));
            // Buying item 1 takes 1000 down to 500, marks the item bought and selects it, after
            // which the buy button hides.
            Play.Click("ShopManager.BuyItem");
            Assert.Equal("500", Play.Text("ShopMoney"));
            Assert.Equal(1, PlayerPrefs.GetInt("ItemBuyed1"));
            Assert.Equal(1, PlayerPrefs.GetInt("selectedItem"));
            Assert.False(Play.Shown("BuyButton"));

            // With 500 left, item 2 cannot be bought, so the money, its bought flag and the
            // selection all stay as they were.
            Play.Click("ShopManager.NextItem", "ShopManager.BuyItem");
            Assert.Equal("Rifle 3", Play.Text("ItemName"));
            Assert.Equal("500", Play.Text("ShopMoney"));
            Assert.Equal(0, PlayerPrefs.GetInt("ItemBuyed2"));
            Assert.Equal(1, PlayerPrefs.GetInt("selectedItem"));
        }

        [Fact]
        public void AnUpgradeCostsItsLevelsPriceUntilTheMaximumLevel()
        {
            Play.Start(Play.Menu);
            // Panel 1 holds the upgrades. The first level of upgrade 0 costs 100, taking 1000 to
            // 900 and lighting one segment.
            Play.Click("UI_MenuController.OpenShop", "ShopTopPanelSwitcher.SelectPanel 1", "ShopManager.UpgradeLevelUp 0");
            var slot = Play.Find<UpgradeSlot>();
            Assert.Equal("900", Play.Text("ShopMoney"));
            Assert.Equal(1, PlayerPrefs.GetInt("Upgrade0"));
            Assert.Equal(new[] { "SegmentOn", "SegmentOff" }, slot.segments.Take(2).Select(s => s.sprite.name));
            Assert.Equal("200", Play.Text("UpgradeCost"));

            // The numbers fit a price of 100 times the next level: levels 2, 3 and 4 cost 200 +
            // 300 + 400 = 900, and the fourth click, with 0 left, changes nothing.
            Play.Click("ShopManager.UpgradeLevelUp 0", "ShopManager.UpgradeLevelUp 0", "ShopManager.UpgradeLevelUp 0", "ShopManager.UpgradeLevelUp 0");
            Assert.Equal("0", Play.Text("ShopMoney"));
            Assert.Equal(4, PlayerPrefs.GetInt("Upgrade0"));

            // The level and money are written straight into the save, and the scene is reloaded so
            // the shop reads them as 9 and 1500. Level 10 costs 1000, and the second click finds
            // the maximum reached, with the upgrade button gone.
            PlayerPrefs.SetInt("Upgrade0", 9);
            PlayerPrefs.SetInt("money", 1500);
            Play.Click("LoadingManager.ReloadScene", "UI_MenuController.OpenShop", "ShopTopPanelSwitcher.SelectPanel 1");
            Assert.Equal("1000", Play.Text("UpgradeCost"));
            Play.Click("ShopManager.UpgradeLevelUp 0", "ShopManager.UpgradeLevelUp 0");
            Assert.Equal("500", Play.Text("ShopMoney"));
            Assert.Equal(10, PlayerPrefs.GetInt("Upgrade0"));
            Assert.False(Play.Shown("UpgradeButton"));
        }

        [Fact]
        public void AConsumableIsCountedSavedAndShown()
        {
            Play.Start(Play.Menu);
            // Consumable 0 costs 200 (1000 to 800), and the same click saves its count and updates
            // the counter text.
            Play.Click("UI_MenuController.OpenShop", "ShopTopPanelSwitcher.SelectPanel 2", "ShopManager.BuyConsumable 0");
            Assert.Equal("800", Play.Text("ShopMoney"));
            Assert.Equal(1, PlayerPrefs.GetInt("consumables0"));
            Assert.Equal("1", Play.Text("SmartBulletCount"));
        }

        [Fact]
        public void AShopTabShowsItsPanelAloneAndMarksItsButton()
        {
            Play.Start(Play.Menu);
            Play.Click("UI_MenuController.OpenShop", "ShopTopPanelSwitcher.SelectPanel 2");
            // Panel indices start at 0, so SelectPanel 2 leaves only ShopTab3 shown and puts only
            // the third button on.
            Assert.Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(i => Play.Shown("ShopTab" + i)));
            Assert.Equal(new[] { "TabOff", "TabOff", "TabOn" }, Play.Find<ShopTopPanelSwitcher>().buttonsImages.Select(b => b.sprite.name));
        }

        [Fact]
        public void MoneyShowsOnEveryMoneyTextAndSurvivesAReload()
        {
            Play.Start(Play.Menu);
            // Spending 300 and adding 50 to the starting 1000 gives 750. The reload then shows the
            // balance comes from the save and also reaches the shop's own money text.
            Play.Click("GameManager.SpentMoney 300", "GameManager.AddMoney 50");
            Assert.Equal("750", Play.Text("Money"));
            Play.Click("LoadingManager.ReloadScene", "UI_MenuController.OpenShop");
            Assert.Equal("750", Play.Text("ShopMoney"));
        }

        [Fact]
        public void FewStarsMailTheCompanyManyOpenTheStoreAndTheAmazonCompanyAlwaysGetsAmazon()
        {
            Play.Start(Play.Menu);
            // Three stars give a mail link and light stars 1 to 3 only, while four stars give the
            // store page.
            Assert.Equal("mailto:contact01@mail.example?subject=Sniper Example&body=I rate this game at 3", Url("RateAs.RateAsButton 3"));
            Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => Play.Shown("StarOn" + i)));
            Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(i => Play.Shown("StarOff" + i)));
            Assert.Equal("market://details?id=com.example.sniper", Url("RateAs.RateAsButton 4"));

            // Only the company name changes, yet even a one-star rating then gets a store link
            // instead of mail.
            Application.companyName = "ValnoNix";
            Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.sniper", Url("RateAs.RateAsButton 1"));
        }

        [Fact]
        public void LinksOpenTheCompanysPolicyTheStorePageOrTheDeveloperPage()
        {
            Play.Start(Play.Menu);
            Assert.Equal("https://publisher01.example/privacy-policy", Url("BtnUrl.OpenPolicy"));
            Assert.Equal("market://details?id=com.example.sniper", Url("BtnUrl.OpenGameURL"));
            // The second link button opens a developer page chosen by company name, and an
            // unlisted name prints nothing.
            Assert.Equal("https://play.google.com/store/apps/developer?id=DorsaTix", Url("BtnUrl#2.OpenGameURL"));

            Application.companyName = "Unlisted";
            Assert.Equal("", Url("BtnUrl#2.OpenGameURL"));
        }

        [Fact]
        public void ScenesLoadByNameAndIndexAtNormalTimeReloadAndGoRound()
        {
            Play.Start(Play.Menu, difficulty: 1);
            // Time is stopped first to show that starting a load sets the time scale back to 1 at
            // once, while the scene itself changes only after the next frame.
            Time.timeScale = 0f;
            Play.Find<LoadingManager>().LoadSceneAsync("Game");
            Assert.True(Play.Shown("LoadingPanel"));
            Assert.Equal(1f, Time.timeScale);
            Clicks.Frame();
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

            // Holding on to the old controller shows that the reload builds a new one while the
            // build index stays the same.
            var mission = Play.Find<MissionController>();
            Play.Click("LoadingManager.ReloadScene");
            Assert.NotSame(mission, Play.Find<MissionController>());
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

            Time.timeScale = 0f;
            Play.Click("LoadingManager.LoadSceneAsync 0");
            Assert.Equal((0, 1f), (SceneManager.GetActiveScene().buildIndex, Time.timeScale));
            // Build indices go 0, 1, 2, so two steps from the menu reach 2 and the third step
            // wraps back to 0.
            Play.Click("SceneSwaper.NextScene", "SceneSwaper.NextScene");
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            Play.Click("SceneSwaper.NextScene");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void TheAdsTestScreenTellsTheAdDataDidNotLoadAndGoesBackToTheMenu()
        {
            // Before the first frame the ads screen shows its loading object. After one frame it
            // has hidden that object and written its status text.
            Play.Start(Play.TestAds, frames: 0);
            Assert.True(Play.Shown("AdsLoading"));
            Clicks.Frame();
            Assert.False(Play.Shown("AdsLoading"));
            Assert.Equal("Загрузка данных..\nНе загружены данные по Crosspromo и Youtube\n", Play.Text("CharText"));

            // The ad button replaces the whole text with its own line.
            Play.Click("TestAds.Reward");
            Assert.Equal("Reward\n", Play.Text("CharText"));
            Play.Click("TestAds.Restart");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void CheatGuiRemovesItsObjectAtOnce()
        {
            Play.Start(Play.Menu);
            // Named finds nothing because the cheat object has already removed itself within
            // Start's single frame.
            Assert.Null(Play.Named("CheatGUI"));
        }
    }
}
