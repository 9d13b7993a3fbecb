namespace ui.q.gui
{
    /// <summary>
    /// One entry of a PropEditor.
    /// </summary>
    public class EditEntry
    {
    }
}
