/*
 * A mutable holder of two values, kept in public fields that can be reassigned.
 */
namespace utils.lang
{
    public class Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
