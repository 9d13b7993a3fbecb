namespace state.utils
{
    /// <summary>
    /// Tells whether the player level rose between two calls: call it before an action to note the
    /// level and after it to learn whether the action raised it.
    /// </summary>
    public static class PlayerLevelsInfo
    {
        private static int _level;

        /// <summary>
        /// Notes the current player level (item 6) and returns true when it is above the one noted
        /// before.
        /// </summary>
        public static bool SetAndCheckPlayerLevel()
        {
            var level = GameState.OfTypeId(6).NumValue.Get();
            var raised = level > _level;
            _level = level;
            return raised;
        }
    }
}
