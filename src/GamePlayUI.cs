/*
 * Gameplay screen buttons are handled here. Each handler plays the shared button sound when a
 * SoundManager exists. It then toggles panels, changes the time scale, requests an ad through
 * AdsNetwork, edits saved level keys or loads a scene. GamePlaymanager and LevelsManager reach the
 * panels and the timer through the static _instance, so the public fields must be assigned in the
 * scene. Restart handlers load scene index 1 and menu exits load index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from Start onward; it points at whichever instance
    /// woke last.
    /// </summary>
    public static GamePlayUI _instance;

    public GameObject pauseBtn,timer,successPanel,failPanel,timesUpPanel,pausePanel,playercarPanel,playerCharacterPanel,objectivPanel,rateUsPanel;
    public GameObject vehiclePanel,characterPanel,mc,fireExting,su,sd,infoscreen;
    // Use this for initialization
    void Awake () {
        _instance = this;
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void pause()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Game time is cut to a millionth rather than zero; resume and every scene-leaving handler
        // set it back to 1.
        Time.timeScale = 0.000001f;
        AdsNetwork.ShowNonIncentiveAd("unity");
        pausePanel.SetActive(true);

    }
    public void ActiveInfo()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        infoscreen.SetActive(true);

    }

    public void deActiveInfo()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        infoscreen.SetActive(false);

    }
    public void resume()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Restores the normal speed that pause lowered.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }
    public void pauseRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Time.timeScale is global and survives scene loads, so it is reset before loading or the
        // reloaded scene would run nearly frozen.
        Time.timeScale = 1f;
        AdsNetwork.ShowNonIncentiveAd("startapp");
        SceneManager.LoadScene(1);
    }
    public void pauseMainMenu()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        AdsNetwork.ShowNonIncentiveAd("unity");
        SceneManager.LoadScene(0);

    }

    public void levelEndMainMenu() //when leven is completed
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        AdsNetwork.ShowNonIncentiveAd("chartboost");
        SceneManager.LoadScene(0);
    }

    public void levelCompRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        // GamePlaymanager.levelComplete already advanced "levelno", so it is stepped back to
        // replay the level just finished. For example, finishing level 3 leaves 4, and this writes
        // 3 again before scene 1 loads.
        int tempLevelNo = PlayerPrefs.GetInt("levelno");
        tempLevelNo -= 1;
        PlayerPrefs.SetInt("levelno", tempLevelNo);
        AdsNetwork.ShowNonIncentiveAd("chartboost");
        SceneManager.LoadScene(1);
    }
    public void levelFailRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Unlike levelCompRestart, "levelno" is left alone because a failed level never advanced
        // it.
        Time.timeScale = 1f;
        AdsNetwork.ShowNonIncentiveAd("chartboost");
        SceneManager.LoadScene(1);
    }
    public void next()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Stores a flag for the menu scene to read; this handler requests no ad.
        PlayerPrefs.SetInt("levelselection", 1);
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
    }

    public void skipObjective()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Hides the objective briefing and reveals the timer object.
        objectivPanel.SetActive(false);
        timer.SetActive(true);
    }


    public void rateUS()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Opens the store page, then closes the rating prompt that levelComplete raised.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.main");
        rateUsPanel.SetActive(false);
    }

    public void no()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Closes the rating prompt without opening anything.
        rateUsPanel.SetActive(false);
    }

    public void promotionImpossibleTracks()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // The promotion handlers differ only in the store page they open, and none of them closes
        // a panel.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.one");
        
    }

    public void promotionUSTruck()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.two");
    }

    public void promotionPoliceHorse()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.three");
    }

    public void promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.four");
    }

    public void promotionWaterSurfer()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.five");
    }

    public void promotionMonsterHero()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.six");
    }

    public void promotionSuperSpider()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.seven");
    }

    public void promotionCrimeFighter()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.eight");
    }


}
