// Stand-in for the UniRate rating prompt: no store page opens. The prompt waits for the player's
// answer, which the launcher's answer command gives.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    public delegate void OnUserAttemptToRateDelegate();
    public delegate void OnUserDeclinedToRateDelegate();
    public delegate void OnUserWantReminderToRateDelegate();

    public event OnUserAttemptToRateDelegate OnUserAttemptToRate;
    public event OnUserDeclinedToRateDelegate OnUserDeclinedToRate;
    public event OnUserWantReminderToRateDelegate OnUserWantReminderToRate;

    static UniRate instance;
    bool prompting;

    public static UniRate Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UniRate");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UniRate>();
            }
            return instance;
        }
    }

    public void RateIfNetworkAvailable() => Console.WriteLine("[rate] rating page opened");

    public void PromptIfNetworkAvailable()
    {
        prompting = true;
        Console.WriteLine("[rate] prompt: rate, later or no?");
    }

    /// <summary>The player's answer to the open prompt: rate, later or no.</summary>
    public bool Answer(string answer)
    {
        if (!prompting) return false;
        prompting = false;
        if (answer == "rate")
        {
            RateIfNetworkAvailable();
            OnUserAttemptToRate?.Invoke();
        }
        else if (answer == "later") OnUserWantReminderToRate?.Invoke();
        else OnUserDeclinedToRate?.Invoke();
        return true;
    }
}
