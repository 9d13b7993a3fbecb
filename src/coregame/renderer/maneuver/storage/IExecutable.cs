namespace coregame.renderer.maneuver.storage
{
    /// <summary>
    /// Something the storage ticks every frame until it answers true (done).
    /// </summary>
    public interface IExecutable
    {
        bool Tick(double time, IManeuverStorage storage);
    }
}
