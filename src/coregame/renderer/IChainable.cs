namespace coregame.renderer
{
    /// <summary>
    /// A step of an animation chain. Then appends after the chain's current tail, Fork starts
    /// beside it, WhenAll waits for all the given chains; each returns the chain it was called on.
    /// </summary>
    public interface IChainable
    {
        IChainable Then(IChainable other);

        IChainable Fork(params IChainable[] others);

        IChainable WhenAll(params IChainable[] others);
    }
}
