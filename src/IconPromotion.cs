/*
 * Shows five promotional game icons on children 1 to 5, chosen at random from ten every five
 * seconds, and opens the clicked icon's store page. LoadIcons draws five distinct IDs through
 * SetIconIds, loads the matching sprites, waits, then starts itself again. OnButtonClick maps the
 * clicked button's sprite name back to a package ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IconPromotion : MonoBehaviour
{
    string iconPath = "GFX/GamesPromotion/Icons/Ad";
    /// <summary>
    /// After SetIconIds returns, it holds five distinct values from 1 to 10; entry i feeds child i
    /// + 1.
    /// </summary>
    int[] iconIds = new int[5];

    void OnEnable()
    {
        StartCoroutine(LoadIcons());

        for (int i = 1; i <= 5; i++)
        {
            // Child 0 is not an icon and is never scaled or filled.
            iTween.PunchScale(transform.GetChild(i).gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1.5f, "loopType", iTween.LoopType.loop));
        }
    }

    IEnumerator LoadIcons()
    {
        // A zero wait pushes the first fill to a later frame.
        yield return new WaitForSeconds(0f);

        SetIconIds();
        for (int i = 1; i <= 5; i++)
        {
            transform.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>(iconPath + iconIds[i - 1]);
        }

        yield return new WaitForSeconds(5f);
        // Each cycle starts a new coroutine while the current one ends, so one chain runs at a
        // time until the object is deactivated.
        StartCoroutine(LoadIcons());
    }

    void SetIconIds()
    {
        for (int i = 0; i < iconIds.Length; i++)
        {
            // The integer Range excludes its maximum, so each draw falls between 1 and 10.
            iconIds[i] = Random.Range(1, 11);
        }

        // Redraws all five values until they are distinct, through a recursive call for each
        // retry.
        if (IsDuplicateEntryFound())
        {
            SetIconIds();
        }
    }

    bool IsDuplicateEntryFound()
    {
        for (int i = 0; i < iconIds.Length; i++)
        {
            // Compares index i with every later index, because j + 1 runs from i + 1 to 4; for
            // example, i = 0 checks 1 to 4 and i = 4 checks nothing.
            for (int j = i; j < iconIds.Length - 1; j++)
            {
                if (iconIds[i] == iconIds[j + 1])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void OnButtonClick(Button _button)
    {
        // Reads the clicked button's own sprite, which the last LoadIcons cycle set.
        string bundlePath = "https://play.google.com/store/apps/details?id=" + SetIconBundleId(_button.GetComponent<Image>().sprite);
        Application.OpenURL(bundlePath);
    }

    string SetIconBundleId(Sprite _sprite)
    {
        switch (_sprite.name)
        {
            case "Ad1":
                return "com.example.counter.terrorist.gun.strike";

            case "Ad2":
                return "com.example.monster.superhero.future.fight.city.battle.game";

            case "Ad3":
                return "com.example.spider.hero.war.robots.superhero.fighting.game";

            case "Ad4":
                return "com.example.ninja.assassin.combat.warrior.war.hero.survival";

            case "Ad5":
                return "com.example.superspider.hero.future.war.strange.hero.battle";

            case "Ad6":
                return "com.example.critical.strike.shoot.target.sniper.death.shooter";

            case "Ad7":
                return "com.example.superhero.battle.justice.city.crime.fighter";

            case "Ad8":
                return "com.example.usarmy.commando.training.courses.special.forces";

            case "Ad9":
                return "com.example.police.horse.criminal.chase.mad.city.street.crime";

            case "Ad10":
                return "com.example.panther.superhero.rescue.mission.crime.city.battle";

            default:
                return string.Empty;
        }
    }
}
