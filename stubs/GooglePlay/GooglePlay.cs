// Stand-in for the Google Play services plugin: no sign-in is rebuilt. The connection is a flag, and
// the leaderboard calls are printed; nothing is kept.
using System;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTED }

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
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public void SubmitScoreById(string leaderboardId, long score) =>
        Console.WriteLine("[leaderboard] " + leaderboardId + " score " + score + " submitted");

    public void ShowLeaderBoardById(string leaderboardId) => Console.WriteLine("[leaderboard] " + leaderboardId + " shown");
}
