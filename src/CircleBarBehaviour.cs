/*
 * Drives a radial fill image toward a value, either at once or over 0.15 seconds, and can pulse
 * the bar's scale. SetValue and AddValue stop all coroutines, clamp the target, start the timed
 * fill and store Value at once, so Value reads the target before the fill ends. The fill coroutine
 * may start the pulse, which plays a low-value sound and, with isScare set, a scare animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CircleBarBehaviour : MonoBehaviour
{
    public Image Circle;

    public GameObject GlowImage;

    public bool invertCircle;

    /// <summary>
    /// The time the last fill began; a fill starting within one second of it skips the pulse.
    /// </summary>
    private float lastAnimTime;


    private const float VALUE_CHANGE_TIME = 0.15f;
    private bool IsScaleNow;
    private const float SCALE_FACTOR = 0.25f;
    private const float SCALE_TIME = 0.1f;

    public float Value
    {
        get; private set;
    }

    public bool isScare;
    public bool canBeOverrided;

    private void Awake()
    {
    }

    private IEnumerator ValueOverTimeCoroutine(float start, float end, bool scale)
    {
        if (Time.time - lastAnimTime < 1f)
        {
            scale = false;
        }

        lastAnimTime = Time.time;

        // The fill is linear. From 0.2 to 0.8 the rate is 0.6 / 0.15 = 4 per second, so after
        // 0.075 s the fill is 0.5.
        float speed = (end - start) / VALUE_CHANGE_TIME;

        float startTime = Time.time;
        float endTime = Time.time + VALUE_CHANGE_TIME;

        if (scale)
        {
            StopCoroutine(ScaleOverTime());
            StartCoroutine(ScaleOverTime());
        }

        while (Time.time < endTime)
        {
            SetAmount(start + speed * (Time.time - startTime));
            yield return null;
        }
        // The loop stops on the first frame past endTime, so the exact end value is set
        // afterwards.
        SetAmount(end);
    }

    private void SetAmount(float value)
    {
        if (invertCircle)
        {
            // An inverted bar shows the unfilled part: a value of 0.25 fills 0.75 of the circle.
            Circle.fillAmount = 1 - value;
        }
        else
        {
            Circle.fillAmount = value;
        }
    }

    public bool log;

    public IEnumerator ScaleOverTime()
    {
        // If a pulse is already running, the new one exits after one frame.
        if (IsScaleNow)
        {
            yield return null;
            yield break;
        }
        if (isScare && StatsController.instance != null) StatsController.instance.ShowScareAnim();

        IsScaleNow = true;

        transform.localScale = Vector3.one;
        int time = 5;
        float startTime = Time.time;
        float endTime = Time.time + SCALE_TIME;
        while (Time.time < endTime)
        {
            // The scale grows at 2.5 per second, from 1 to 1.25 over 0.1 s, then shrinks back at
            // the same rate.
            float scale = 1 + 2.5f * (Time.time - startTime);
            transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }

        startTime = Time.time;
        endTime = Time.time + SCALE_TIME;
        // Value is the stored target here, so a value below 0.03 plays one warning and a value
        // below 0.1 plays another.
        if (Value < 0.03f)
        {
            SoundsController.instance.PlaySoundSecondary(AudioTypes.NEED_ANY_3);
        }
        else if (Value < 0.1f)
        {
            SoundsController.instance.PlaySoundSecondary(AudioTypes.NEED_ANY_10);
        }
        while (Time.time < endTime)
        {
            float scale = 1.25f - 2.5f * (Time.time - startTime);
            transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }
        transform.localScale = Vector3.one;

        IsScaleNow = false;
    }

    public void SetValue(float value, bool instant = false, bool overrideScale = false)
    {
        if (log)
        {
            Debug.LogError(value + ":" + instant);
        }
        // Stopping every coroutine also stops a running pulse, so its flag is cleared for the next.
        StopAllCoroutines();
        IsScaleNow = false;

        // Values above 1 are clamped unless canBeOverrided is set; AddValue always clamps.
        if (!canBeOverrided && value > 1f)
        {
            value = 1f;
        }

        // An inactive bar runs no coroutine, so it takes the value at once.
        if (instant || !gameObject.activeInHierarchy)
        {
            SetAmount(value);
        }
        else
        {
            StartCoroutine(ValueOverTimeCoroutine(Value, value, overrideScale));
        }

        // Resetting the scale clears any size left by a pulse that was stopped above.
        if (!overrideScale)
        {
            transform.localScale = Vector3.one;
        }

        Value = value;
    }

    public void AddValue(float value, bool instant = false, bool overrideScale = false)
    {
        if (log)
        {
            Debug.LogError(value + ":" + instant);
        }
        StopAllCoroutines();
        IsScaleNow = false;

        float newVal = Value + value;
        if (newVal > 1f)
        {
            newVal = 1f;
        }

        if (instant || !gameObject.activeInHierarchy)
        {
            SetAmount(newVal);
        }
        else
        {
            StartCoroutine(ValueOverTimeCoroutine(Value, newVal, overrideScale));
        }

        Value = newVal;
    }

    public void Glow(bool isGlow)
    {
        if (GlowImage)
        {
            GlowImage.SetActive(isGlow);
        }
    }
}
