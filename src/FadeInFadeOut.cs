/*
 * Fade sets the alpha to elapsed time over duration each frame, then pins it at 1. The callback is
 * cleared before it runs, so a callback set before a FadeIn fires once. For example, with duration
 * 1 and 0.1 s frames, the alpha steps through 0, 0.1, 0.2 and so on, then ends at 1.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image in over duration seconds, then calls OnFadeInComplete once.
/// </summary>
public class FadeInFadeOut : MonoBehaviour
{
    public Image fadeImage;
    public float duration = 1f;
    public Action OnFadeInComplete;

    public void FadeIn()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        fadeImage.gameObject.SetActive(true);
        Color color = fadeImage.color;

        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            color.a = time / duration;
            fadeImage.color = color;
            yield return null;
        }

        color.a = 1f;
        fadeImage.color = color;

        if (OnFadeInComplete != null)
        {
            Action onComplete = OnFadeInComplete;
            OnFadeInComplete = null;
            onComplete();
        }
    }
}
