/*
 * Fades a CanvasGroup from opaque to transparent. FadeMe starts a coroutine that snaps alpha to 1,
 * holds it for two seconds, then lowers it each frame until it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeUICanvas : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public float blackStartTime;

    // Start is called before the first frame update
    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void FadeMe()
    {
        StartCoroutine(DoFade());
    }

    IEnumerator DoFade()
    {
        canvasGroup.alpha = 1;
        
        blackStartTime = Time.time;


        while (canvasGroup.alpha > 0) {
            if (Time.time > blackStartTime + 2f)
            {
                // Subtracting deltaTime removes one unit of alpha per second, so the fade takes
                // about one second after the hold.
                canvasGroup.alpha -= Time.deltaTime;
            }
            yield return null;
        }

        yield return null;
    }
}
