using System.Collections.Generic;
using System.Linq;
using library.item;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A spot on a stage's region map at X, Y where one of Missions is offered at a time. After it
    /// is played it refills in RefillSeconds; AccelerateCost refills it at once.
    /// </summary>
    public class LibraryItemStageSlot : LibraryItem
    {
        public readonly int StageId;
        public readonly double X;
        public readonly double Y;
        public readonly List<int> Missions;
        public readonly int RefillSeconds;
        public readonly List<CostItem> AccelerateCost;

        public LibraryItemStageSlot(JSONNode node) : base(node)
        {
            StageId = node["stageId"].AsInt;
            X = node["x"].AsDouble;
            Y = node["y"].AsDouble;
            Missions = node["missions"].Children.Select(n => n.AsInt).ToList();
            RefillSeconds = node["refillSeconds"].AsInt;
            AccelerateCost = CostItem.ListOf(node["accelerateCost"]);
        }
    }
}
