/*
 * Preloads a StartApp ad, and on each Escape release (the Android back button) lets StartApp
 * handle it, quitting only when onBackPressed returns false.
 */
using UnityEngine;
using UnityEngine.UI;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(gameObject.name))
            {
                exit();
            }
        }
    }

    private void exit()
    {
        Application.Quit();
    }
}
