/*
 * Drives the main menu by switching four panels (main menu, garage for picking a character, level
 * list, exit prompt) from button handlers. Progress lives in PlayerPrefs: totallevels counts
 * unlocked levels, levelno holds the chosen level, charno the chosen character, and levelselection
 * asks for the menu to open on the level list. The usual path is play, then currentLevelNo from a
 * level button, then Next, which shows the loading object. AdsNetwork shows an interstitial on
 * play, exit and Next. Most handlers play a click through SoundManager.instance, but only when it
 * exists.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public GameObject[] items;
    public GameObject[] lockImgs;
    public GameObject[] levelSelectors;
    public GameObject garagePanel;
    public GameObject mainMenuPanel;
    public GameObject levelSelectionPanel;
    public GameObject exitPanel;
    public int vCounter;
    public int totalVehicles;
    public GameObject scrollValue;
    public GameObject loading;
    public GameObject[] players;


    private int characterIndex;
    
    // Use this for initialization
    void Start() {
        // Caps the unlocked count at 10, so unlockLevels never indexes past lockImgs[9]; a stored
        // 12 becomes 10.
        if (PlayerPrefs.GetInt("totallevels", 0) >= 10)
        {
            PlayerPrefs.SetInt("totallevels", 10);
        }
        // A stored 1 opens the level list instead of the main menu. It is reset to 0, so it
        // applies to this one start only.
        if (PlayerPrefs.GetInt("levelselection") == 1)
        {
            levelSelectionPanel.SetActive(true);
            mainMenuPanel.SetActive(false);
            PlayerPrefs.SetInt("levelselection", 0);
        }


        scrollValue.GetComponent<Scrollbar>().value = 0;

        unlockLevels();
        // charno defaults to 0 when unset and must be a valid index into players.
        characterIndex = PlayerPrefs.GetInt("charno");
        players[characterIndex].SetActive(true);


    }


    private void Update()
    {
        // Polled every frame, so the ad blocker hides as soon as RemoveAds is bought.
        if (!PlayerPrefs.GetString("RemoveAds", "No").Equals("No"))
        {
            if(GameObject.Find ("BlockAds")){
            GameObject.Find("BlockAds").SetActive(false);
            }

        }
        // Escape is also the Android back key in Unity. The activeSelf check means repeated
        // presses while the prompt is open show no further ads.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!exitPanel.activeSelf)
            {
                exitPanel.SetActive(true);
                AdsNetwork.ShowNonIncentiveAd("unity");

            }
        }
    }

    public void play()
    {

        mainMenuPanel.SetActive(false);
        levelSelectionPanel.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AdsNetwork.ShowNonIncentiveAd("unity");

    }
    public void exitGame()
    {
        exitPanel.SetActive(true);
        AdsNetwork.ShowNonIncentiveAd("unity");
    }
    public void moreAps()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
    }

    public void restore()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

    }

    public void removeAds()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
    }

    public void rateUS()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.Coast.Lifeguard.Beach.Rescue.Training");
    }

    public void goToItems()
    {
        garagePanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

    }
    public void backItemSelection()
    {
        mainMenuPanel.SetActive(true);

        garagePanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

    }

    /// <summary>
    /// Saving characterIndex as charno lets Start show the same character on the next visit.
    /// </summary>
    public void selectItem()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }


        garagePanel.SetActive(false);
        levelSelectionPanel.SetActive(true);

        PlayerPrefs.SetInt("charno", characterIndex);

    }

    /// <summary>
    /// Hides the first totallevels lock images. For example, totallevels 3 unlocks lockImgs[0] to
    /// [2], and 0 unlocks none.
    /// </summary>
    void unlockLevels()
    {
        int totalLevels = PlayerPrefs.GetInt("totallevels", 0);
        for (int i = 0; i < totalLevels; i++)
        {
            lockImgs[i].SetActive(false);
        }
    }

    /// <summary>
    /// A button's child 0 is treated as its lock image, so only buttons with that child inactive
    /// can be picked. The name "1" to "10" becomes levelno, and any other name leaves levelno as it
    /// was.
    /// </summary>
    public void currentLevelNo(GameObject button)
    {
        if (!button.transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager.instance != null)
            {
                SoundManager.instance.playGenralButtonSound();
            }
            switch (button.name)
            {
                case "1":
                    PlayerPrefs.SetInt("levelno", 1);
                    break;
                case "2":

                    PlayerPrefs.SetInt("levelno", 2);
                    break;
                case "3":
                    PlayerPrefs.SetInt("levelno", 3);
                    break;
                case "4":
                    PlayerPrefs.SetInt("levelno", 4);
                    break;
                case "5":

                    PlayerPrefs.SetInt("levelno", 5);
                    break;
                case "6":

                    PlayerPrefs.SetInt("levelno", 6);
                    break;
                case "7":

                    PlayerPrefs.SetInt("levelno", 7);
                    break;
                case "8":

                    PlayerPrefs.SetInt("levelno", 8);
                    break;
                case "9":

                    PlayerPrefs.SetInt("levelno", 9);
                    break;
                case "10":

                    PlayerPrefs.SetInt("levelno", 10);
                    break;
            }

            // Clears every entry in levelSelectors before showing this button's child 1, so only
            // the latest pick stays marked.
            for (int i = 0; i < levelSelectors.Length; i++)
            {
                levelSelectors[i].SetActive(false);
            }

            button.transform.GetChild(1).gameObject.SetActive(true);
            // The same button under the level panel is enabled for an unlocked pick and disabled
            // for a locked one.
            levelSelectionPanel.transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = true;
        }
        else
        {
            levelSelectionPanel.transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = false;
        }
    }


    public void Next()
    {
        AdsNetwork.ShowNonIncentiveAd("admob");
        // A level that was never picked reads as 0 and becomes level 1. The else branch writes
        // back the value already stored.
        if (PlayerPrefs.GetInt("levelno") == 0)
        {
            PlayerPrefs.SetInt("levelno", 1);
        }
        else
        {
            PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("levelno"));
        }

        levelSelectionPanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // The scene change is not done here; it is left to whatever the loading object does.
        loading.SetActive(true);
    }

    public void backLevelSelection()
    {
        mainMenuPanel.SetActive(true);
        levelSelectionPanel.SetActive(false);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

    }

    /// <summary>
    /// Stops at index 2, so three characters (0 to 2) can be browsed. The loop leaves only
    /// players[characterIndex] active.
    /// </summary>
    public void nextItem()
    {
        if (characterIndex < 2)
        {

            if (SoundManager.instance != null)
            {
                SoundManager.instance.playGenralButtonSound();
            }

            characterIndex++;
            for (int i = 0; i < players.Length; i++)
            {

                if (characterIndex == i)
                {
                    players[i].SetActive(true);
                }
                else
                {
                    players[i].SetActive(false);
                }

            }
        }


    }
    /// <summary>
    /// Mirror of nextItem. It stops at index 0 and only acts while characterIndex is within 1 to 2.
    /// </summary>
    public void previousItem()
    {
        if (characterIndex > 0 && characterIndex <= 2)
        {
            if (SoundManager.instance != null)
            {
                SoundManager.instance.playGenralButtonSound();
            }

            characterIndex--;



            for (int i = 0; i < players.Length; i++)
            {

                if (characterIndex == i)
                {
                    players[i].SetActive(true);
                }
                else
                {
                    players[i].SetActive(false);
                }

            }
        }


    }

    public void yes()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void no()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        exitPanel.SetActive(false);
    }

    /// <summary>
    /// Each promotion handler from here down plays the click sound and opens a store page in the
    /// browser.
    /// </summary>
    public void promotionImpossibleTracks()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.demoworks.impossible.tracks.car.stunts");
    }

    public void promotionUSTruck()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.demoworks.usa.truck.driver.simulator3d");
    }

    public void promotionPoliceHorse()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.demoworks.mounted.police.horse.chase.crime.city");
    }

    public void promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.demoworks.Coast.Lifeguard.Beach.Rescue");
    }

    public void promotionWaterSurfer()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.trialapps.water.surfer.car.race");
    }

    public void promotionStormRacing()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.demoworks.city.street.stormracing");
    }

    public void promotionMonsterHero()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.trialapps.Incredible.Monster.Hero.Future.War");
    }

    public void promotionSuperSpider()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.trialapps.Super.Spider.Strange.Hero");
    }

    public void promotionCrimeFighter()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.trialapps.superhero.crime.battle.city.heroes");
    }

    public void promotionCoastGaurd()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.demoworks.Coast.Lifeguard.Beach.Rescue.Duty");
    }

}
