/*
 * Rotates five promotional banner sprites on this object's Image, moving on every five seconds or
 * when an arrow button is clicked, and opens the store page of the shown game when TryNow is
 * clicked. adId, from 1 to 5, is the shared state: LoadAd turns it into a sprite path and lights
 * the matching indicator. The sixth child pulses in a loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerPromotion : MonoBehaviour
{
    string adPath = "GFX/GamesPromotion/Banners/Ad";
    int adId;
    IEnumerator adLoop;

    /// <summary>
    /// Each enable restarts at banner 1 and starts a fresh loop, since Unity stops coroutines when
    /// the GameObject is deactivated.
    /// </summary>
    void OnEnable()
    {
        adId = 1;
        LoadAd();
        adLoop = AdLoop();
        StartCoroutine(adLoop);
        iTween.PunchScale(transform.GetChild(5).gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1.5f, "loopType", iTween.LoopType.loop));
    }

    IEnumerator AdLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);

            // Wraps from 5 back to 1, as RightArrow does.
            if (adId == 5)
            {
                adId = 1;
            }
            else
            {
                adId++;
            }
            LoadAd();
        }
    }

    void LoadAd()
    {
        // Example: adId 3 loads the Resources sprite "GFX/GamesPromotion/Banners/Ad3".
        gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(adPath + adId);

        // Children 0 to 4 each hold an indicator as their first child; all five are hidden, then
        // the one at adId - 1 is shown, so adId 3 lights child 2.
        for (int i = 0; i < 5; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
        transform.GetChild(adId - 1).GetChild(0).gameObject.SetActive(true);
    }

    public void OnButtonClick(Button _button)
    {
        switch (_button.name)
        {
            case "TryNow":
                // The package ID comes from the sprite currently on the button's parent Image, so
                // it follows the rotation.
                string bundlePath = "https://play.google.com/store/apps/details?id=" + SetAdBundleId(_button.transform.parent.GetComponent<Image>().sprite);
                Application.OpenURL(bundlePath);
                break;

            case "RightArrow":
                if (adId == 5)
                {
                    adId = 1;
                }
                else
                {
                    adId++;
                }
                LoadAd();
                break;

            case "LeftArrow":
                if (adId == 1)
                {
                    adId = 5;
                }
                else
                {
                    adId--;
                }
                LoadAd();
                break;
        }
    }

    /// <summary>
    /// An unknown sprite name returns an empty string, and the URL then ends right after "id=".
    /// </summary>
    string SetAdBundleId(Sprite _sprite)
    {
        switch (_sprite.name)
        {
            case "Ad1":
                return "com.example.panther.superhero.rescue.mission.crime.city.battle";

            case "Ad2":
                return "com.example.usarmy.commando.training.courses.special.forces";

            case "Ad3":
                return "com.example.monster.superhero.future.fight.city.battle.game";

            case "Ad4":
                return "com.example.ninja.assassin.combat.warrior.war.hero.survival";

            case "Ad5":
                return "com.example.horse.carriage.transport.simulator.horse.riding";

            default:
                return string.Empty;
        }
    }
}
