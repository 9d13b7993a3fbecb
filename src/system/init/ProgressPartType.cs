namespace system.init
{
    /// <summary>
    /// The stages of start-up, in the order they run; FullIndexer has no weight of its own.
    /// </summary>
    public enum ProgressPartType
    {
        Null,
        GetIndexer,
        DownloadIndexer,
        DownloadAssets,
        InitLib,
        SetLanguage,
        LoadAssets,
        UserInit,
        FullIndexer
    }
}
