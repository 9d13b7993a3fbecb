using utils.SimpleJSON;

namespace library.support
{
    /// <summary>
    /// A point on a map or on the village rock, in screen units from the anchor the screen uses.
    /// </summary>
    public class Position
    {
        public readonly double X;
        public readonly double Y;

        public Position(JSONNode node)
        {
            X = node["x"].AsDouble;
            Y = node["y"].AsDouble;
        }
    }
}
