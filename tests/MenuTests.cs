/*
 * Exercises the main menu in scene 0 by calling MainMenuManager's button methods and pressing
 * Escape, with PlayerPrefs keys totallevels, levelselection, charno and levelno as input and
 * output. Ads, banner loads and store links are counted from the lines the game writes to standard
 * output. Load(0, true) picks Android, where the menu also sets up ads. Scene changes are read
 * from Engine.LoadedScene, and Scenes.Get finds the current scene's components.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, scene 0.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Looked up on every access instead of cached, because several tests load scene 0 more than
    /// once.
    /// </summary>
    static MainMenuManager Menu
    {
        get { return Scenes.Get<MainMenuManager>(); }
    }

    [Fact]
    public void MenuStartShowsUnlockedLevelsLevelSelectionOnceAndSavedCharacter()
    {
        // Three unlocked levels hide the first three lock images and show the fourth. A
        // levelselection of 1 opens the level selection panel straight away and is reset to 0. A
        // charno of 2 shows the third character.
        PlayerPrefs.SetInt("totallevels", 3);
        PlayerPrefs.SetInt("levelselection", 1);
        PlayerPrefs.SetInt("charno", 2);
        Load(0);
        Assert.Equal(new[] { false, false, false, true }, Menu.lockImgs.Take(4).Select(l => l.activeSelf));
        Assert.True(Menu.levelSelectionPanel.activeSelf);
        Assert.False(Menu.mainMenuPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("levelselection"));
        Assert.Equal(0f, Menu.scrollValue.GetComponent<Scrollbar>().value);
        Assert.Equal(new[] { false, false, true }, Menu.players.Select(p => p.activeSelf));

        // Because levelselection was cleared, loading the menu a second time opens the main menu.
        Load(0);
        Assert.False(Menu.levelSelectionPanel.activeSelf);
    }

    [Fact]
    public void MenuCapsUnlockedLevelsAtTen()
    {
        // A saved total above 10 is cut to 10 and written back, so no level shows a lock.
        PlayerPrefs.SetInt("totallevels", 12);
        Load(0);
        Assert.Equal(10, PlayerPrefs.GetInt("totallevels"));
        Assert.All(Menu.lockImgs, l => Assert.False(l.activeSelf));
    }

    [Fact]
    public void MenuPanelsSwitchAndTheExitPanelShowsOneAd()
    {
        Load(0, true);
        // On Android, opening level selection shows the first ad.
        Menu.play();
        Assert.True(Menu.levelSelectionPanel.activeSelf);
        Assert.False(Menu.mainMenuPanel.activeSelf);
        Assert.Equal(1, Count("Advertisement.Show"));
        Menu.backLevelSelection();
        Assert.True(Menu.mainMenuPanel.activeSelf);
        Assert.False(Menu.levelSelectionPanel.activeSelf);
        Menu.goToItems();
        Assert.True(Menu.garagePanel.activeSelf);
        Assert.False(Menu.mainMenuPanel.activeSelf);
        Menu.backItemSelection();
        Assert.False(Menu.garagePanel.activeSelf);
        Assert.True(Menu.mainMenuPanel.activeSelf);

        // Two Escape presses, each followed by a step, open the exit panel and show a second ad.
        // Calling exitGame later shows a third ad, and only yes requests quitting.
        Engine.PressKey(KeyCode.Escape);
        Engine.Step(0.1f);
        Engine.PressKey(KeyCode.Escape);
        Engine.Step(0.1f);
        Assert.True(Menu.exitPanel.activeSelf);
        Assert.Equal(2, Count("Advertisement.Show"));
        Menu.no();
        Assert.False(Menu.exitPanel.activeSelf);
        Menu.exitGame();
        Assert.True(Menu.exitPanel.activeSelf);
        Assert.Equal(3, Count("Advertisement.Show"));
        Assert.False(Engine.QuitRequested);
        Menu.yes();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CharacterChoiceStaysWithinThreeAndIsSaved()
    {
        Load(0);
        Menu.goToItems();
        // Three nextItem calls stop at the third character and three previousItem calls stop at
        // the first, so the choice never leaves 0..2. One nextItem plus selectItem saves 1 and
        // moves on to level selection.
        for (int i = 0; i < 3; i++)
        {
            Menu.nextItem();
        }
        Assert.Equal(new[] { false, false, true }, Menu.players.Select(p => p.activeSelf));
        for (int i = 0; i < 3; i++)
        {
            Menu.previousItem();
        }
        Assert.Equal(new[] { true, false, false }, Menu.players.Select(p => p.activeSelf));
        Menu.nextItem();
        Menu.selectItem();
        Assert.Equal(1, PlayerPrefs.GetInt("charno"));
        Assert.False(Menu.garagePanel.activeSelf);
        Assert.True(Menu.levelSelectionPanel.activeSelf);
    }

    [Fact]
    public void LevelChoiceSelectsAnUnlockedLevelAndRefusesALockedOne()
    {
        PlayerPrefs.SetInt("totallevels", 3);
        Load(0);
        Menu.play();
        var play = GameObject.Find("Play").GetComponent<Button>();
        // The level number comes from the button object's name, here "2". Only selector index 1 is
        // highlighted and Play can be pressed.
        Menu.currentLevelNo(GameObject.Find("2"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i == 1), Menu.levelSelectors.Select(s => s.activeSelf));
        Assert.True(play.interactable);

        // Level 4 is locked with three levels unlocked, so levelno stays 2, Play is disabled and
        // selector 3 stays off.
        Menu.currentLevelNo(GameObject.Find("4"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
        Assert.False(play.interactable);
        Assert.False(Menu.levelSelectors[3].activeSelf);
    }

    [Fact]
    public void NextShowsLoadingThatActivatesGamePlayAtSixtyPercent()
    {
        Load(0);
        // With nothing saved, Next picks level 1, hides level selection and shows the loading
        // screen.
        Menu.Next();
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.False(Menu.levelSelectionPanel.activeSelf);
        Assert.True(Menu.loading.activeSelf);
        var bar = Scenes.Get<Loading>().bar;
        // After 4.5 s the bar is at 0.5 and scene 0 is still loaded. If the fill grows linearly
        // (about 0.111 per second), 0.6 is reached 0.9 s later, inside the next Run(1f), which is
        // when scene 1 must have loaded.
        Engine.Run(4.5f);
        Assert.Equal(0.5f, bar.fillAmount, 3);
        Assert.Equal(0, Engine.LoadedScene);
        Engine.Run(1f);
        Assert.Equal(1, Engine.LoadedScene);
        // One more step lets the gameplay scene activate level 1.
        Engine.Step(0.1f);
        Assert.True(LevelsManager._instance.levels[0].activeSelf);
    }

    [Fact]
    public void AsynchLoadingLoadsGamePlay()
    {
        Load(0);
        // AsynchLoading needs only a single step to have scene 1 loaded.
        new GameObject("Loader").AddComponent<AsynchLoading>();
        Engine.Step(0.1f);
        Assert.Equal(1, Engine.LoadedScene);
    }

    [Fact]
    public void LevelSelectionSelectsTheLastUnlockedLevelAndUnlocksOneMoreForAReward()
    {
        // With four levels unlocked, opening level selection preselects level 4, the last unlocked
        // one, and highlights selector 3.
        PlayerPrefs.SetInt("totallevels", 4);
        Load(0, true);
        Menu.play();
        Assert.Equal(4, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i == 3), Menu.levelSelectors.Select(s => s.activeSelf));
        var selection = Scenes.Get<LevelSelection>();
        // A reward while level selection is open unlocks one more level, taking the total from 4
        // to 5.
        selection.UnlockLevel();
        Assert.Equal(5, PlayerPrefs.GetInt("totallevels"));

        // Once back on the main menu, the same reward call leaves the total at 5.
        Menu.backLevelSelection();
        selection.UnlockLevel();
        Assert.Equal(5, PlayerPrefs.GetInt("totallevels"));
    }

    [Fact]
    public void LevelSelectionStartsAtLevelOneAndRewardsStopAtTen()
    {
        Load(0, true);
        Menu.play();
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.True(Menu.levelSelectors[0].activeSelf);
        // At the cap of 10 a reward unlocks nothing.
        PlayerPrefs.SetInt("totallevels", 10);
        Scenes.Get<LevelSelection>().UnlockLevel();
        Assert.Equal(10, PlayerPrefs.GetInt("totallevels"));
    }

    [Fact]
    public void ARewardUnlocksOneLevelAfterTheMenuIsLoadedAgain()
    {
        PlayerPrefs.SetInt("totallevels", 2);
        // The menu is loaded twice before the reward, and one reward must still add exactly one
        // level (2 to 3).
        Load(0, true);
        Load(0, true);
        Menu.play();
        Scenes.Get<LevelSelection>().UnlockLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("totallevels"));
    }

    [Fact]
    public void BoughtRemoveAdsHidesBlockAdsBannerAndInterstitials()
    {
        Load(0, true);
        // Makes the purchase succeed. After it, the BlockAds object is gone and the banner has
        // been loaded once.
        UnityPurchasing.paysForTests = true;
        Scenes.Get<Purchaser>().BuyNonConsumable(Purchaser.removeAdsProductId);
        Engine.Step(0.1f);
        Assert.Null(GameObject.Find("BlockAds"));
        Assert.Equal(1, Count("BannerView.LoadAd"));

        // Ads() counts every "show" in the output regardless of case. After reloading the menu,
        // opening level selection, opening the exit panel and asking for an interstitial directly,
        // neither that count nor the banner count may grow.
        int ads = Ads();
        Load(0, true);
        Menu.play();
        Menu.exitGame();
        AdsNetwork.ShowNonIncentiveAd("admob");
        Assert.Equal(1, Count("BannerView.LoadAd"));
        Assert.Equal(ads, Ads());
    }

    [Fact]
    public void LinksOpenStoreAddressesInMenuAndGame()
    {
        Load(0);
        int links = 0;
        // Reflection calls every public menu method named promotion…, rateUS or moreAps with no
        // arguments, and each call must add exactly one store link to the output.
        foreach (var m in typeof(MainMenuManager).GetMethods().Where(m => m.Name.StartsWith("promotion") || m.Name == "rateUS" || m.Name == "moreAps"))
        {
            m.Invoke(Menu, null);
            Assert.Equal(++links, Count("OpenURL https://play.google.com/store/apps/"));
        }
        // The gameplay UI's promotion methods are checked the same way, then its rateUS, which
        // also closes the rate-us panel.
        Load(1);
        var ui = GamePlayUI._instance;
        foreach (var m in typeof(GamePlayUI).GetMethods().Where(m => m.Name.StartsWith("promotion")))
        {
            m.Invoke(ui, null);
            Assert.Equal(++links, Count("OpenURL https://play.google.com/store/apps/"));
        }
        ui.rateUsPanel.SetActive(true);
        ui.rateUS();
        Assert.Equal(++links, Count("OpenURL https://play.google.com/store/apps/"));
        Assert.False(ui.rateUsPanel.activeSelf);
    }
}
