// Stand-in for the Google Play services plugin: no sign-in is rebuilt. The connection is a flag, and
// leaderboards keep the best score submitted to each board on this machine.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTED, STATE_DISCONNECTED }

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    static T instance;

    /// <summary>Made on first use, on its own object kept across scenes.</summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_UNCONFIGURED;

    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        Console.WriteLine("[google play] connected");
    }

    public void Disconnect()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        Console.WriteLine("[google play] disconnected");
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    static readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public void SubmitScoreById(string leaderboardId, long score)
    {
        if (!best.ContainsKey(leaderboardId) || score > best[leaderboardId]) best[leaderboardId] = score;
        Console.WriteLine("[leaderboard] " + leaderboardId + " score " + score + " submitted");
    }

    public void ShowLeaderBoardById(string leaderboardId) =>
        Console.WriteLine("[leaderboard] " + leaderboardId + " shown, best " + (best.TryGetValue(leaderboardId, out long s) ? s.ToString() : "none"));
}
