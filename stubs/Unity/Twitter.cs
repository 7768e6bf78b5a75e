// Stand-in for the Twitter kit (Fabric.Twitter) and the TwitterAPI helper the game calls: signing in
// succeeds at once as a local test user whose token names that user (the game-server stand-in keys
// the account by it); a tweet from a signed-in session is posted at once: its text and the picture's
// size go to the output.
using System;
using System.Collections;
using UnityEngine;

namespace Fabric.Twitter
{
    public class TwitterAuthToken
    {
        public string token { get; internal set; }
        public string secret { get; internal set; }
    }

    public class TwitterSession
    {
        public TwitterAuthToken authToken { get; internal set; }
    }

    public class ApiError
    {
        public int code { get; internal set; }
        public string message { get; internal set; }
    }

    public static class Twitter
    {
        /// <summary>
        /// The local test user that signs in: the environment's TWITTER_TEST_USER, else
        /// "twitter-tester".
        /// </summary>
        public static string TestUser { get { return Environment.GetEnvironmentVariable("TWITTER_TEST_USER") ?? "twitter-tester"; } }

        public static TwitterSession Session { get; private set; }
        public static void Init() { }

        public static void LogIn(Action<TwitterSession> successCallback, Action<ApiError> failureCallback)
        {
            Session = new TwitterSession
            {
                authToken = new TwitterAuthToken { token = "twitter-token-" + TestUser, secret = "twitter-secret-" + TestUser },
            };
            successCallback(Session);
        }

        public static void LogOut() { Session = null; }
    }
}

public class TwitterAPI
{
    public static TwitterAPI API { get; } = new TwitterAPI();

    /// <summary>
    /// Posted when a session is signed in, else refused.
    /// </summary>
    public IEnumerator PostTweet(Texture2D picture, string text, Action<bool> callback)
    {
        bool posted = Fabric.Twitter.Twitter.Session != null;
        if (posted)
            Debug.Log("Tweet posted: " + text + " (picture " + picture.width + "x" + picture.height + ")");
        callback(posted);
        yield break;
    }
}
