/*
 * Loads the scene at build index 1 asynchronously on start, yielding until done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AsynchLoading : MonoBehaviour
{
    IEnumerator Start()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(1);
        yield return async;
    }
}
