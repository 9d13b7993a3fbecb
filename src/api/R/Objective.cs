namespace api.R
{
    /// <summary>
    /// A mission goal as the server counted it at the end of a battle.
    /// </summary>
    public class Objective
    {
        public string AssetKey;
        public int Progress;
        public int Count;
    }
}
