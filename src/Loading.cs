/*
 * On enable, starts loading the "GamePlay" scene in the background with activation held back. A
 * fill bar is driven by a once-per-second tick. The sixth tick, about five seconds in, releases
 * activation, and the ticks stop at 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	
	public Loading()
	{
		
	}

    private AsyncOperation async;
    string sceneName = string.Empty;
    private float progress;
    string str = string.Empty;
    public Image bar;

    // Use this for initialization
    void OnEnable()
    {
        sceneName = "GamePlay";
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        if (sceneName == string.Empty)
        {
            yield break;
        }
        load();
        async = Application.LoadLevelAsync(sceneName);
        // Holding activation keeps the new scene from replacing this one until ActivateScene
        // allows it.
        async.allowSceneActivation = false;
        yield return async;
    }

    void SwitchScene()
    {
        Debug.Log("switching");
        if (async != null)
        {
            async.allowSceneActivation = true;
        }
    }

    public void ActivateScene()
    {
        if (async != null)
        {
            async.allowSceneActivation = true;
        }
    }

    void load()
    {
        InvokeRepeating("ProgressBarCount", 0.0f, 1f);
    }

    void ProgressBarCount()
    {
        // The first tick runs at once, so progress reads 10 at 0 s and 60 at 5 s. Steps of 10 stay
        // exact in float, so the equality checks are reached.
        progress = progress + 10;
        if (progress == 60)
        {
            ActivateScene();

        }
        else
            if (progress == 100)
        {
            CancelInvoke("ProgressBarCount");
        }
        // fillAmount takes 0 to 1, so for example progress 60 gives 0.6.
        bar.GetComponent<Image>().fillAmount = progress / 100;
    }
}
