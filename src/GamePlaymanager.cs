/*
 * Decides how a level ends. checkEnemyTotalDeath counts kills in LevelsManager and starts
 * levelComplete when the limit is reached, while levelFail is called from outside. Both stop the
 * Timer's invokes and show a panel through GamePlayUI. Both then reach levelEndDelay, which
 * requests an ad and nearly freezes game time until a GamePlayUI button resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlaymanager : MonoBehaviour
{
    public static GamePlaymanager _instance;
    public GameObject character, DeadEnemy, camera, minimapTarget, target, victimGirl, victimMan;
    public  GameObject boatDriver, boatpickpoint, boatfvp, boatsvp;
    public GameObject firemanSimpleControl, firemanmodified, feCarrying, feAction, bcpos, hbpos, beachwall, jstick;
    public GameObject arrowtext;
    public BoxCollider waterCollider;
    public GameObject[] players;
    public Animator meleeAnim;
    public float atkTime;



    public bool isfirefighting=false;
   
    // Use this for initialization
    void Start () {
        _instance = this;
		
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void levelFail()
    {
        // The active fail panel works as a once-only flag, so repeated failure calls do not replay
        // the sound or schedule another freeze.
        if (GamePlayUI._instance.failPanel.activeSelf == false)
        {
            Debug.Log("fail");
            if (SoundManager.instance != null)
            {
                SoundManager.instance.playLevelFail();
            }
            GamePlayUI._instance.failPanel.SetActive(true);
            // CancelInvoke stops every pending Invoke on the Timer component, which halts the
            // countdown.
            GamePlayUI._instance.timer.GetComponent<Timer>().CancelInvoke();
            Invoke("levelEndDelay", 3);
        }
    }

    IEnumerator levelComplete()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playLevelSuccess();
        }
        yield return new WaitForSeconds(2.5f);

        // Checked before the increment below, so the rating prompt follows completing level 1 or
        // 4.
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 4)
        {
             GamePlayUI._instance.rateUsPanel.SetActive(true);
        }
        if (GamePlayUI._instance.successPanel.activeSelf == false)
        {

            Debug.Log("complete");
            GamePlayUI._instance.successPanel.SetActive(true);
            // Advances the saved level and raises "totallevels" as a high-water mark. Finishing
            // level 3 with a mark of 3 stores 4 and 4, while replaying level 2 stores 3 and leaves
            // the mark at 4.
            int currentLevelNo = PlayerPrefs.GetInt("levelno");
            currentLevelNo += 1;
            PlayerPrefs.SetInt("levelno", currentLevelNo);
            int levelCompleteCount = PlayerPrefs.GetInt("totallevels");
            if (levelCompleteCount < currentLevelNo)
            {
                levelCompleteCount = currentLevelNo;
                PlayerPrefs.SetInt("totallevels", levelCompleteCount);
            }
            GamePlayUI._instance.timer.GetComponent<Timer>().CancelInvoke();
            Invoke("levelEndDelay", 0);
        }
    }
    void levelEndDelay()
    {
        if (GamePlayUI._instance.failPanel.activeSelf)
        {
            AdsNetwork.ShowNonIncentiveAd("unity");
        }
        else
        {
            AdsNetwork.ShowNonIncentiveAd("unity");
        }

        Time.timeScale = 0.000001f;
    }


    public void checkEnemyTotalDeath()
    {
        LevelsManager._instance.enemyDeathCounter++;
        // Uses exact equality, so completion starts once, on the kill that reaches the limit;
        // kills past it do not start it again.
        if (LevelsManager._instance.enemyLimit == LevelsManager._instance.enemyDeathCounter)
        {
            StartCoroutine("levelComplete");
        }
    }

}
