// Stand-in for the OneSignal SDK for Unity (push notifications): OneSignal.StartInit(appId)
// .EndInit() records the app id in OneSignal.AppId and whether EndInit ran; nothing is sent.
public static class OneSignal
{
    /// <summary>
    /// The app id given to StartInit last, or null.
    /// </summary>
    public static string AppId { get; set; }

    /// <summary>
    /// Whether EndInit has been called.
    /// </summary>
    public static bool InitEnded { get; set; }

    public static Builder StartInit(string appId)
    {
        AppId = appId;
        return new Builder();
    }

    public sealed class Builder
    {
        internal Builder()
        {
        }

        public void EndInit()
        {
            InitEnded = true;
        }
    }
}
