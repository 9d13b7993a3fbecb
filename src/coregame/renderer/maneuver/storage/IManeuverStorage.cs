namespace coregame.renderer.maneuver.storage
{
    /// <summary>
    /// Where a finished maneuver puts the children that did not finish at once.
    /// </summary>
    public interface IManeuverStorage
    {
        void Add(IExecutable child);
    }
}
