/*
 * Shows a countdown as hours:minutes:seconds in a UI Text, refreshed every frame from the
 * special-actions controller. The value is either the time left until its timer time, measured
 * against UnbiasedTime, or its week timer value, each plus one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionTimer : MonoBehaviour {

    public Text text;
    public bool welcomeActionTimer;
    public bool fullgameActionTimer;
    public bool weekActionTimer;

    void Awake()
    {
        
        text = GetComponent<Text>();
    }

    void OnEnable()
    {
        // Fills the text at once instead of waiting a frame.
        Update();
    }

    void Update()
    {
        if (welcomeActionTimer)
        {
            if (Singleton<SpecialActionsController>.Instance.GetTimerTime() != null)
            {
                SetTimer((((System.DateTime)Singleton<SpecialActionsController>.Instance.GetTimerTime()) - UnbiasedTime.Now()).TotalSeconds + 1);
            }
        }
        if (weekActionTimer)
        {
            SetTimer(Singleton<SpecialActionsController>.Instance.GetWeekTimerTime() + 1);
        }
    }

    private void SetTimer(double sec)
    {
        if (sec < 0)
            sec = 0;
        // Fractions round up, so 3725.4 becomes 3726. That splits into 62 minutes and 6 seconds,
        // and the minutes into 1 hour and 2, giving "1:02:06". Hours are not padded.
        if (sec % 1f != 0)
        {
            sec = sec - sec % 1f + 1;
        }
        int minutes = (int)sec / 60;
        if (minutes != 0)
        {
            sec = sec % 60;
        }
        int hours = minutes / 60;
        if (hours != 0)
        {
            minutes = minutes % 60;
        }
        string seconds = sec.ToString();
        string minute = minutes.ToString();
        if (seconds.Length < 2)
            seconds = "0" + seconds;
        if (minute.Length < 2)
            minute = "0" + minutes;
        text.text = hours + ":" + minute + ":" + seconds;
    }
}
