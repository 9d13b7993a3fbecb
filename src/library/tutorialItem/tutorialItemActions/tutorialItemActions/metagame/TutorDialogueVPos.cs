namespace library.tutorialItem.tutorialItemActions.tutorialItemActions.metagame
{
    /// <summary>
    /// Where a tutorial dialogue goes beside its button; None (0) lets the button's place decide.
    /// </summary>
    public enum TutorDialogueVPos
    {
        None = 0,
        Top,
        Bottom
    }
}
