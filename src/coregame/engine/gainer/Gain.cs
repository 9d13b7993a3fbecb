namespace coregame.engine.gainer
{
    /// <summary>
    /// What an enemy leaves when it falls: Amount of the library item TypeId, one icon each.
    /// </summary>
    public class Gain
    {
        public readonly int TypeId;
        public readonly int Amount;

        public Gain(int typeId, int amount)
        {
            TypeId = typeId;
            Amount = amount;
        }
    }
}
