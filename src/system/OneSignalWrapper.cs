namespace system
{
    /// <summary>
    /// Push notifications through OneSignal.
    /// </summary>
    public static class OneSignalWrapper
    {
        private const string AppId = "game";

        public static void Init()
        {
            OneSignal.StartInit(AppId).EndInit();
        }
    }
}
