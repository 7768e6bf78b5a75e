// Stand-in for the Facebook SDK (Facebook.Unity): initialising and signing in succeed at once as a
// local test user, whose access token names that user (the game-server stand-in keys the account
// by it); graph calls answer with an empty result; an app request is sent at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get { return AccessToken.CurrentAccessToken; } }
        public Texture2D Texture { get { return null; } }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        /// <summary>
        /// The local test user that signs in: the environment's FACEBOOK_TEST_USER, else
        /// "facebook-tester".
        /// </summary>
        public static string TestUser { get { return Environment.GetEnvironmentVariable("FACEBOOK_TEST_USER") ?? "facebook-tester"; } }

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var granted = new List<string>(permissions);
            if (AccessToken.CurrentAccessToken != null) granted.AddRange(AccessToken.CurrentAccessToken.Permissions);
            AccessToken.CurrentAccessToken = new AccessToken { TokenString = "facebook-token-" + TestUser, Permissions = granted };
            if (callback != null) callback(new Result());
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
        {
            if (callback != null) callback(new Result());
        }

        static int g_Requests;

        /// <summary>
        /// The dialog sends at once, to the users named, else to ten friends of the test user
        /// (`<user>-friend-1` to `-10`); each request has an id of its own.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            var recipients = new List<string>(to ?? new string[0]);
            for (int i = 1; to == null && i <= 10; ++i) recipients.Add(TestUser + "-friend-" + i);
            if (callback != null) callback(new Result { RequestID = "request-" + (++g_Requests), To = recipients });
        }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();
        public void AddField(string fieldName, string value) { m_Fields[fieldName] = value; }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { m_Fields[fieldName] = contents; }
    }
}
