// Stand-in for the Facebook SDK (Facebook.Unity). There is no network: Init and the login succeed
// at once, and FeedShare answers with a RawResult that echoes what would be posted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult
    {
        bool Cancelled { get; }
    }

    public interface IShareResult
    {
        string RawResult { get; }
    }

    public static class FB
    {
        private class Result : ILoginResult, IShareResult
        {
            public bool Cancelled { get; set; }
            public string RawResult { get; set; }
        }

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            // This only writes to the log, while the SDK's ActivateApp logs an app activation
            // event with Facebook.
            Debug.Log("facebook: app activated");
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            Debug.Log("facebook: logged in with " + string.Join(", ", permissions));
            if (callback != null) callback(new Result());
        }

        /// <summary>
        /// toId and mediaSource are ignored here, unlike the SDK, which passes them on with the
        /// feed dialog.
        /// </summary>
        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            string raw = string.Format("{{\"posted\":{{\"link\":\"{0}\",\"name\":\"{1}\",\"caption\":\"{2}\",\"description\":\"{3}\",\"picture\":\"{4}\"}}}}",
                link, linkName, linkCaption, linkDescription, picture);
            if (callback != null) callback(new Result { RawResult = raw });
        }
    }
}
