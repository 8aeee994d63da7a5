using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown timer that ticks once per second and fails the level at 0:00.
/// </summary>
public class Timer : MonoBehaviour {
    public float minutes;
    public float seconds;
    public Text timerTxt;
	// Use this for initialization
	void Start () {
        InvokeRepeating("timerFunction", 0f, 1f);
    }

    void timerFunction()
    {
        // Seconds drop before display, so 1:1 shows as 1:0; the next tick rolls over to 0:60 first
        // and shows 0:59, as a whole number of minutes (1:0) does on its first tick.
        if(seconds == 0 && minutes > 0)
        {
            minutes--;
            seconds = 60;
        }
        seconds--;
        timerTxt.text = minutes.ToString()+":"+seconds.ToString();
        if(minutes == 0 && seconds == 0)
        {
            GamePlaymanager._instance.levelFail();
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
