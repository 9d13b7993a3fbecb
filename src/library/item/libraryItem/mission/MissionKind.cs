namespace library.item.libraryItem.mission
{
    /// <summary>
    /// The marker a mission shows on the region map: mission.marker.story, .quest or .patrol.
    /// </summary>
    public enum MissionKind
    {
        Story,
        Quest,
        Patrol
    }
}
