namespace coregame.engine.support
{
    /// <summary>
    /// One blow: the health it takes.
    /// </summary>
    public class Damage
    {
        public readonly int Value;

        public Damage(int value)
        {
            Value = value;
        }
    }
}
