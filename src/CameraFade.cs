/*
 * Fades a full-screen Image from transparent to opaque, holds it half a second, then hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraFade : MonoBehaviour
{
    public Image screenFade;
    // Start is called before the first frame update
    void Start()
    {
        
    }

   public IEnumerator ScreenFadeInOut(float speed)
    {
    
        screenFade.enabled = true;
        Color col = screenFade.color;
        col.a = 0;
        screenFade.color = col;
        // At speed 0.5, alpha rises 0.5 per second, reaching 1 after about two seconds.
        while (col.a < 1)
        {
            col.a += Time.deltaTime * speed;
            screenFade.color = col;
            yield return null;
        }
        yield return new WaitForSeconds(.5f);

        screenFade.enabled = false;
    }
}
