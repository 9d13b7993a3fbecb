namespace coregame.renderer.maneuver
{
    /// <summary>
    /// A maneuver finished from outside.
    /// </summary>
    public interface ICompletable
    {
        void Complete();
    }
}
