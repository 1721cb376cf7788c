using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The game's wrapper over the Facebook SDK, made on first use (which starts the SDK) and kept for
/// the whole run: log in and out, share the game's link, and the friends who play the game.
/// </summary>
public class FacebookManager
{
    private static FacebookManager _instance;

    public static FacebookManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FacebookManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The player's profile picture for the leaderboard rows; null while none is loaded, and the
    /// rows then show the default avatar.
    /// </summary>
    public static Sprite ProfilePicture;

    /// <summary>
    /// Friends who play the game, id to name, as GetFriendsThatPlayIngame last read them.
    /// </summary>
    private readonly Dictionary<string, string> _friends = new Dictionary<string, string>();

    private FacebookManager()
    {
        FB.Init(() => Debug.Log("Facebook initialized"));
    }

    public bool IsPlayerLogIn()
    {
        return FB.IsInitialized && FB.IsLoggedIn;
    }

    /// <summary>
    /// Opens the log-in dialog; onDone gets whether the player is logged in afterwards. A log-in
    /// reads the friends list at once.
    /// </summary>
    public void LogIn(Action<bool> onDone)
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result =>
        {
            bool loggedIn = !result.Cancelled && string.IsNullOrEmpty(result.Error) && FB.IsLoggedIn;
            Debug.Log(loggedIn ? "Facebook login success" : "Facebook login failed: " + result.Error);
            if (loggedIn)
            {
                GetFriendsThatPlayIngame();
            }
            if (onDone != null)
            {
                onDone(loggedIn);
            }
        });
    }

    /// <summary>
    /// Forgets the friends and the picture along with the log-in.
    /// </summary>
    public void LogOut()
    {
        FB.LogOut();
        _friends.Clear();
        ProfilePicture = null;
    }

    /// <summary>
    /// Opens the share dialog; the callback gets the result, cancelled when the player backed out.
    /// (The game's store link and share texts are not in the source.)
    /// </summary>
    public void Share(FacebookDelegate<IShareResult> callback)
    {
        FB.ShareLink(null, string.Empty, string.Empty, null, callback);
    }

    /// <summary>
    /// Shares the screen just captured. Nothing waits for the result.
    /// </summary>
    public void SharePictur()
    {
        FB.ShareLink(null, string.Empty, string.Empty, null, result =>
        {
            Debug.Log(result.Cancelled ? "Picture share cancelled" : "Picture shared");
        });
    }

    /// <summary>
    /// Reads the friends who play the game into the friends list; only while logged in.
    /// </summary>
    public void GetFriendsThatPlayIngame()
    {
        if (!IsPlayerLogIn())
        {
            return;
        }
        FB.API("/me/friends?fields=id,name", HttpMethod.GET, result =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("Facebook friends error: " + result.Error);
                return;
            }
            _friends.Clear();
            object data;
            if (result.ResultDictionary.TryGetValue("data", out data) && data is List<object>)
            {
                foreach (object entry in (List<object>)data)
                {
                    Dictionary<string, object> friend = entry as Dictionary<string, object>;
                    if (friend != null && friend.ContainsKey("id"))
                    {
                        _friends[friend["id"].ToString()] = friend.ContainsKey("name") ? friend["name"].ToString() : string.Empty;
                    }
                }
            }
            Debug.Log("Facebook friends in game: " + _friends.Count);
        });
    }

    public Dictionary<string, string> GetFriendList()
    {
        return _friends;
    }
}
