/*
 * Builds the level named by the saved "levelno" when the scene starts. Start runs loadLevel, which
 * turns on one level object, places and activates a player and points LookingTarget at that
 * level's goal. For some levels it also sets the Timer's minutes. It reads the singletons of
 * GamePlaymanager, GamePlayUI and LookingTarget, so they must already be set. GamePlaymanager
 * increments enemyDeathCounter and compares it with enemyLimit to finish the level.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelsManager : MonoBehaviour
{
    public static LevelsManager _instance;
    public GameObject[] levels,characterSpawnPoint;
    /// <summary>
    /// enemyLimit and enemyDeathCounter drive completion in GamePlaymanager.checkEnemyTotalDeath,
    /// and none of the four counters is reset here.
    /// </summary>
    public int enemyLimit, companionLimit, enemyDeathCounter, companionDeathCounter;
    bl_MiniMapItem[] mmi;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        loadLevel();
    }
    void disableArrow()
    {
        // Called five seconds after level 1 starts, to hide the hint shown there.
        GamePlaymanager._instance.arrowtext.SetActive(false);
    }
    void loadLevel()
    {
        // Level n uses levels[n - 1] and, where a spawn is set, characterSpawnPoint[n - 1]. Any
        // value outside 1 to 10, including the 0 returned when the key is missing, matches no case
        // and loads nothing.
        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
                levels[0].SetActive(true);
                
                GamePlaymanager._instance.arrowtext.SetActive(true);
                Invoke("disableArrow", 5f);
                
                GamePlaymanager._instance.players[0].SetActive(true);
                // The target is a fixed grandchild of the level root, so changing the child order
                // in that hierarchy moves the pointer.
                LookingTarget._instance.target = levels[0].transform.GetChild(0).transform.GetChild(2).gameObject;

                // Only levels 1, 2 and 3 set minutes; the others keep the Timer's own value.
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 1;
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[0].transform.position;
                GamePlaymanager._instance.players[0].transform.rotation = characterSpawnPoint[0].transform.rotation;
                break;
            case 2:
                GamePlaymanager._instance.players[0].SetActive(true);
                GamePlaymanager._instance.players[2].SetActive(true);

                LookingTarget._instance.target = levels[1].transform.GetChild(0).transform.GetChild(0).gameObject;

                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 3;

                
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[1].transform.position;
                GamePlaymanager._instance.players[0].transform.rotation = characterSpawnPoint[1].transform.rotation;
                levels[1].SetActive(true);
                break;
            // Levels 3, 5, 6, 8 and 9 use players[1], showing the extinguisher control and hiding
            // su and sd. Levels 1, 2, 4, 7 and 10 use players[0], and levels 2, 4 and 10 add
            // players[2].
            case 3:
                // Only position is set here, so players[1] keeps its scene rotation.
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[2].transform.position;
				GamePlaymanager._instance.players[1].SetActive (true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);

                LookingTarget._instance.target = levels[2].transform.GetChild(0).transform.GetChild(1).gameObject;

                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 2;

                levels[2].SetActive(true);
                break;
            case 4:
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[3].transform.position;
                GamePlaymanager._instance.players[0].SetActive(true);
                GamePlaymanager._instance.players[2].SetActive(true);

                LookingTarget._instance.target = levels[3].transform.GetChild(0).transform.GetChild(0).gameObject;

                levels[3].SetActive(true);
                break;
            case 5:
                // The level is activated before the tag search below because FindGameObjectWithTag
                // only returns active objects. If several objects carry the tag, any one of them
                // may be returned.
                levels[4].SetActive(true);

                
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[4].transform.position;
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("fire");
                break;
            case 6: GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[5].transform.position;
                levels[5].SetActive(true);
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("fire");
                break;
            case 7:
                levels[6].SetActive(true);
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[6].transform.position;
                GamePlaymanager._instance.players[0].SetActive(true);
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("victim");
                break;
            case 8:
                levels[7].SetActive(true);
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("fire");
                // In this level the player is placed after the tag search rather than before, and
                // its rotation is not set.
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[7].transform.position;
                break;
            case 9:
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[8].transform.position;
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                levels[8].SetActive(true);
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("fire");
                break;
            case 10:
                GamePlaymanager._instance.players[0].SetActive(true);
                GamePlaymanager._instance.players[2].SetActive(true);

                levels[9].SetActive(true);
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("pickpoint");

                // Level 10 moves the player but leaves its rotation as set in the scene.
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[9].transform.position;
               
                break;
        }
    }

}
