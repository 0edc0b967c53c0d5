/*
 * Timed progress bar. When enabled with fillInside, it counts up in FixedUpdate. After waitTime
 * seconds it fires the UnityEvent and the Action, hides the bar, and may register an action with
 * the auto-sleep controller. Death, sleep and application pause events deactivate the object, and
 * OnDisable then stops the timer.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ProgressBarController : MonoBehaviour {

    public GameObject progressBar;
    public CanvasGroup group;

    public Image progressBarImage;

    public bool disableOnStart = true;
    public bool fillInside = true;
    public bool isButtonProgressBar = false;

    //in seconds
    public float waitTime = 1f;

    public UnityEvent action;
    public Action onAction;

    public float delayTimeSeconds;

    public bool debug;

    public bool RegisterAction = true;

	void Start ()
	{
	    if (disableOnStart)
	    {
	        SetProgressBarActive(false);
	    }

	    // Scale grows 1.5 times its current value on each Start.
	    transform.localScale = transform.localScale * 1.5f;
	}

    void OnEnable()
    {
        if (fillInside)
        {
            StartCoroutine(Timer());
        }

        DeathContoller.onDeath += OnDeath;
        SleepController.OnSleep += InstanceOnOnSleep;
    }

    void InstanceOnOnSleep()
    {
        gameObject.SetActive(false);
    }

    void OnDeath()
    {
        OnApplicationPause(true);
    }

    public void SetProgressBarActive(bool value)
    {
        if (value && LoadingScreen.IS_LOADING_NOW)
        {
            return;
        }

        if (progressBar != null)
        {
            progressBar.SetActive(value);
        }   

	    // With a delay set, hiding the bar zeroes the group alpha so it starts invisible for the
	    // next fade-in.
	    if (delayTimeSeconds != 0 && group != null)
	    {
	        group.alpha = 0;
	    }
    }

    void OnDisable()
    {
        StopAllCoroutines();
        DeathContoller.onDeath -= OnDeath;
        SleepController.OnSleep -= InstanceOnOnSleep;
    }

    public void SetProgressBarValue(float val, float maxVal = -1)
    {

        // Once progress passes delay/waitTime, alpha moves 0.1% toward 1 per call. For example, a
        // 0.5 s delay with waitTime 1 begins fading after 0.5.
        if (delayTimeSeconds != 0 && val > delayTimeSeconds/waitTime && group.alpha != 1)
        {
            //появляемся с задержкой по времени
            group.alpha = Mathf.Lerp(group.alpha, 1, 0.001f);
        }
        if (maxVal != -1)
        {
            // The fill is shifted back by the delay. For example, delay 0.2, waitTime 1 and
            // progress 0.5 show a fill of 0.3.
            if (delayTimeSeconds != 0)
            {
                val -= delayTimeSeconds / maxVal;
            }
        }

        progressBarImage.fillAmount = val;
    }

    void FixedUpdate()
    {
        if (fillInside)
        {
            currentProgress += Time.deltaTime;
            SetProgressBarValue(currentProgress / waitTime, waitTime);
        }
    }


    protected virtual void InvokeMethod()
    {
        action.Invoke();
        if (onAction != null)
        {
            onAction.Invoke();
        }
    }

    private float currentProgress;

    public IEnumerator Timer()
    {
        currentProgress = 0;
        yield return new WaitForSeconds(waitTime);
        // The action fires only if the object is still active after the wait.
        if (gameObject.activeInHierarchy)
        {

            InvokeMethod();
            SetProgressBarActive(false);

            if (RegisterAction)
            {
                VegetableAutoSleepController.instance.RegisterAction(false);
            }
        }
    }

    /// <summary>
    /// Both pausing and resuming deactivate the object, because the argument is ignored.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        gameObject.SetActive(false);
    }
}
