/*
 * Counts down to a set time on the attached UILabel as hours:minutes:seconds. It stays disabled
 * until StartShow gives it a caller and an end time.
 */
using UnityEngine;
using System;
public class CountDownLabel : MonoBehaviour
{
    GameObject caller;
    UILabel label;
    DateTime endTick;
    TimeSpan timeSpan;

    void Awake()
    {
        label = GetComponent<UILabel>();
        if (label == null)
        {
            Debug.LogError("Cann't find Label!");
        }
        this.enabled = false;
    }

    public void StartShow(GameObject _caller, DateTime _endTick)
    {
        caller = _caller;
        endTick = _endTick;
        this.enabled = true;
    }

    public void Update()
    {
        if (endTick > System.DateTime.Now)
        {
            timeSpan = endTick - System.DateTime.Now;
            // Uses total hours, so spans longer than a day keep counting; 26 h 5 min 3 s shows
            // "26:05:03".
            label.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        }
        else
        {
            label.text = "00:00:00";
            this.enabled = false;
            // At zero it disables itself and sends FinishCountDown to the caller; callers without
            // that method are ignored.
            caller.SendMessage("FinishCountDown", SendMessageOptions.DontRequireReceiver);
        }
    }
}
