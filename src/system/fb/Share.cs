/*
 * Opens Facebook link-share dialogs and reports how they ended to the stats module. Each public
 * entry point picks a share URL. The private CommonShare appends the user id and language as query
 * parameters, logs a show event and maps the dialog result to a cancelled or success event. Feed
 * posts a fixed sample link and only logs the post id.
 */
using Facebook.Unity;
using UnityEngine;

namespace system.fb
{
    public static class Share
    {
        private static FacebookDelegate<IShareResult> _delegate;

        private static void Feed()
        {
            FB.FeedShare(
                string.Empty,
                new System.Uri("http://static.adventure.example/og/test-og.html"),
                linkName: "Test Title",
                linkCaption: "Test caption",
                linkDescription: "Test Description",
                picture: new System.Uri("https://piratebay.ltd/wp-content/uploads/2017/02/pirate-bay-back.jpg"),
                mediaSource: "",
                callback: result => { Debug.Log("FeedShare.Complete|" + result.PostId); }
            );
        }

        public static void CommonShare(string fromWindow)
        {
            // Uses the same URL as Posting.MissionWin.
            CommonShare(fromWindow, "https://fb.game.example/?pId=1");
        }

        private static void CommonShare(string fromWindow, string url)
        {
            system.stat.StatEvents.Social.ShareFbShow(fromWindow);
            
            // Parameters are joined with '&', so the incoming url must already carry a query
            // string, e.g. ...?pId=3 becomes ...?pId=3&u=<user id>&lang=<language>.
            url += "&u=" + system.storage.LocalStorage.UserId +
                   "&lang=" + system.storage.LocalStorage.Language.Get();
            
            Debug.Log("Url: " + url);
            FB.ShareLink(
                new System.Uri(url),
                "Hm",
                "hmmmm",
                new System.Uri("http://static.game.example/fb_post.png"),
                result =>
                {
                    // An error is reported with the same cancelled event as a user cancel. A
                    // result with no error, no cancel and an empty raw result sends no event.
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        system.stat.StatEvents.Social.ShareFbCancelled(fromWindow);
                    }
                    else if (result.Cancelled)
                    {
                        system.stat.StatEvents.Social.ShareFbCancelled(fromWindow);
                    }
                    else if (!string.IsNullOrEmpty(result.RawResult))
                    {
                        system.stat.StatEvents.Social.ShareFbSuccess(fromWindow);
                    }
                }
            );
        }

        /// <summary>
        /// Share shortcuts for game events, each passing a fixed pId. HeroLevel and TeamLevel both
        /// use pId 8.
        /// </summary>
        public static class Posting
        {
            public static void MissionWin(string windowName)
            {
                CommonShare(windowName, "https://fb.game.example/?pId=1");
            }
            
            public static void QuestComplete(string windowName)
            {
                CommonShare(windowName, "https://fb.game.example/?pId=3");
            }
            
            public static void CollectionUpgraded(string windowName)
            {
                CommonShare(windowName, "https://fb.game.example/?pId=4");
            }
            
            public static void HeroMastery(string windowName)
            {
                CommonShare(windowName, "https://fb.game.example/?pId=6");
            }
            
            public static void HeroLevel(string windowName)
            {
                CommonShare(windowName, "https://fb.game.example/?pId=8");
            }
            
            public static void TeamLevel(string windowName)
            {
                CommonShare(windowName, "https://fb.game.example/?pId=8");
            }
        }
    }
}
