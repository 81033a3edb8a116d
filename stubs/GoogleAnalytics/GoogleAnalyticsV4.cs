// Stand-in for Google Analytics v4 for Unity: nothing is sent; each call prints what it would log.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void StartSession() => Console.WriteLine("[analytics] session started");

    public void LogScreen(string title) => Console.WriteLine("[analytics] screen " + title);

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Console.WriteLine("[analytics] event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
}
