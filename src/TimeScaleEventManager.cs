/*
 * Serves as the single access point for changing Time.timeScale: it notifies subscribers and shows
 * the slow-motion group whenever the scale isn't 1.
 */
using UnityEngine;

public class TimeScaleEventManager : MonoBehaviour
{
    static TimeScaleEventManager Instance;
    public delegate void TimeScaleChanged();

    public event TimeScaleChanged timeScaleChanged;

    public GameObject SlowMotionScopeGroup;

    void Start()
    {
        SlowMotionScopeGroup.SetActive(false);
    }

    void Update()
    {


    }
    public static TimeScaleEventManager instance
    {
        get
        {
            // The instance is found on first use, and found again if the cached one was destroyed.
            if(!Instance)
            {
                Instance = FindObjectOfType(typeof(TimeScaleEventManager)) as TimeScaleEventManager;

            }

            return Instance;
        }
    }

    public void SetTimeScale(float newtimeScale)
    {
        Time.timeScale = newtimeScale;
        // Listeners such as ShootingController use this to match their audio pitch.
        if (timeScaleChanged != null)
            timeScaleChanged();

        if (newtimeScale == 1f)
            SlowMotionScopeGroup.SetActive(false);
        else
            SlowMotionScopeGroup.SetActive(true);
    }
}
