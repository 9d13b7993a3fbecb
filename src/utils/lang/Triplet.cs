/*
 * A mutable holder of three values in public fields; the parameterless constructor leaves them at
 * their defaults, to be set afterwards.
 */
namespace utils.lang
{
    public class Triplet<TFirst, TSecond, TThird>
    {
        public TFirst First;
        public TSecond Second;
        public TThird Third;

        public Triplet()
        {
        }

        public Triplet(TFirst first, TSecond second, TThird third)
        {
            First = first;
            Second = second;
            Third = third;
        }
    }
}
