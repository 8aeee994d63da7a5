/*
 * Runs the level-select screen. On enable it selects the highest unlocked level and marks its
 * button. While enabled it listens for the rewarded-ad event and grants one more unlocked level
 * per reward, up to 10.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public LevelSelection()
	{
		
	}

    void OnEnable()
    {
        AdsNetwork.IncentiveAdReward += LevelUnlockReward;
        transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Button>().interactable = true;
        // Defaults to 1 when nothing is saved.
        PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("totallevels", 1));
        // Children 1 to 10 of the first child are level buttons, and child 1 of each is the
        // marker; all markers are cleared before the current one is shown.
        for (int i = 1; i <= 10; i++)
        {
            transform.GetChild(0).GetChild(i).GetChild(1).gameObject.SetActive(false);
        }
        transform.GetChild(0).GetChild(PlayerPrefs.GetInt("levelno", 1)).GetChild(1).gameObject.SetActive(true);

    }
    void OnDisable()
    {
        // Unsubscribing keeps rewards from unlocking levels while this screen is inactive.
        AdsNetwork.IncentiveAdReward -= LevelUnlockReward;
    }
    public void UnlockLevel()
    {
        AdsNetwork.ShowIncentiveAd("chartboost");
    }
    void LevelUnlockReward()
    {
        if (PlayerPrefs.GetInt("totallevels", 1) < 10)
        {
            PlayerPrefs.SetInt("totallevels", PlayerPrefs.GetInt("totallevels", 1) + 1);
        }
    }
}
