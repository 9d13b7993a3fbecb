// Stand-in for the Facebook SDK for Unity (Facebook.Unity) as a device where nobody is logged in
// to Facebook would answer: FB.Init is recorded, IsLoggedIn is false, Graph calls answer an
// error, and login and both shares answer cancelled. The last link shared is kept in
// FB.LastSharedLink. Answers arrive synchronously, inside the call; nothing is sent.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public class AccessToken
    {
        public AccessToken(string tokenString)
        {
            TokenString = tokenString;
        }

        public string TokenString { get; }

        public override string ToString()
        {
            return TokenString;
        }
    }

    public static class FB
    {
        /// <summary>
        /// Whether FB.Init has been called.
        /// </summary>
        public static bool InitCalled { get; set; }

        /// <summary>
        /// The link given to the last FeedShare or ShareLink, or null.
        /// </summary>
        public static Uri LastSharedLink { get; set; }

        public static bool IsLoggedIn => false;

        public static void Init()
        {
            InitCalled = true;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            callback?.Invoke(new Result
            {
                Error = "not logged in",
                RawResult = "{\"error\":{\"message\":\"not logged in\"}}"
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            callback?.Invoke(Result.CancelledResult());
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption,
            string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            LastSharedLink = link;
            callback?.Invoke(Result.CancelledResult());
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
            FacebookDelegate<IShareResult> callback)
        {
            LastSharedLink = contentURL;
            callback?.Invoke(Result.CancelledResult());
        }

        private sealed class Result : IGraphResult, ILoginResult, IShareResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string RawResult { get; set; }
            public IList<object> ResultList => null;
            public AccessToken AccessToken => null;
            public string PostId => null;

            public static Result CancelledResult()
            {
                return new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" };
            }
        }
    }
}
