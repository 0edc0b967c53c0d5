using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The location's light: dims the world around the collection (achievements) window, calling back
/// when the "ShowCollection"/"HideCollection" clip ends, and shows or hides the main shadow.
/// </summary>
public class LightController : Singleton<LightController>
{
    public Animation animation;
    public GameObject mainShadow;

    public LightController()
    {
        instance = this;
    }

    public void ShowCollectionWindow(Action onEnd)
    {
        StartCoroutine(PlayAndCall("ShowCollection", onEnd));
    }

    public void HideCollectionWindow(Action onEnd)
    {
        StartCoroutine(PlayAndCall("HideCollection", onEnd));
    }

    public void VisibleMainShadow(bool visible)
    {
        mainShadow.SetActive(visible);
    }

    private IEnumerator PlayAndCall(string clip, Action onEnd)
    {
        animation.Play(clip);
        yield return new WaitForSecondsRealtime(animation[clip].length);
        onEnd();
    }
}
