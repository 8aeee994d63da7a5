/*
 * Handles the full-screen promotion's buttons by GameObject name: DownloadNow opens a store page
 * and closes the panel, and TryLater only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenPromotion : MonoBehaviour
{
    public void OnButtonClick(Button _button)
    {
        switch (_button.name)
        {
            case "DownloadNow":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gas.station.car.highway.parking.game");
                gameObject.SetActive(false);
                break;

            case "TryLater":
                gameObject.SetActive(false);
                break;
        }
    }
}
