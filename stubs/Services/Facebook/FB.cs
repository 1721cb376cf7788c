// Stands in for the Facebook SDK's static entry (Facebook.Unity.FB): init, log in and out, share a link and a
// graph call, each answered at once, as a local player would answer them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    /// <summary>
    /// Init always succeeds. The local player accepts a log-in and completes a share unless a test
    /// sets <see cref="LoginCancelled"/> or <see cref="ShareCancelled"/>. A graph call for
    /// "/me/friends" answers with <see cref="Friends"/> (empty unless a test adds some); any other
    /// query answers with an empty dictionary. Nothing is kept across runs.
    /// </summary>
    public static class FB
    {
        /// <summary>Test switches: true makes the local player cancel the log-in dialog or the share dialog.</summary>
        public static bool LoginCancelled;
        public static bool ShareCancelled;

        /// <summary>The player's Facebook friends, id to name.</summary>
        public static readonly Dictionary<string, string> Friends = new Dictionary<string, string>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            Debug.Log("FB.Init");
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Debug.Log("FB.LogInWithReadPermissions" + (LoginCancelled ? ": cancelled" : ": logged in"));
            if (!LoginCancelled)
                IsLoggedIn = true;
            if (callback != null)
                callback(new Result(LoginCancelled, null));
        }

        public static void LogOut()
        {
            Debug.Log("FB.LogOut");
            IsLoggedIn = false;
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB.ShareLink " + contentURL + (ShareCancelled ? ": cancelled" : ": shared"));
            if (callback != null)
                callback(new Result(ShareCancelled, null));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Debug.Log("FB.API " + method + " " + query);
            var answer = new Dictionary<string, object>();
            if (query.StartsWith("/me/friends") || query.StartsWith("me/friends"))
            {
                var data = new List<object>();
                foreach (KeyValuePair<string, string> friend in Friends)
                    data.Add(new Dictionary<string, object> { { "id", friend.Key }, { "name", friend.Value } });
                answer["data"] = data;
            }
            if (callback != null)
                callback(new Result(false, answer));
        }

        /// <summary>Forgets the log-in, the friends and the switches.</summary>
        public static void Reset()
        {
            IsInitialized = false;
            IsLoggedIn = false;
            LoginCancelled = false;
            ShareCancelled = false;
            Friends.Clear();
        }

        private class Result : ILoginResult, IShareResult, IGraphResult
        {
            public Result(bool cancelled, IDictionary<string, object> resultDictionary)
            {
                Cancelled = cancelled;
                Error = cancelled ? "cancelled" : null;
                ResultDictionary = resultDictionary ?? new Dictionary<string, object>();
            }

            public bool Cancelled { get; private set; }

            public string Error { get; private set; }

            public IDictionary<string, object> ResultDictionary { get; private set; }
        }
    }
}
