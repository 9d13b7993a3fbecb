using System.Collections.Generic;
using library.item;
using library.root;
using library.support;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A stage (region) on the stage map at X, Y. A locked one is restored with UnlockCost, whose
    /// first entry is its map fragments. BackBtnCoords place the region map's way back.
    /// </summary>
    public class LibraryItemStage : LibraryItem
    {
        public readonly double X;
        public readonly double Y;
        public readonly Position BackBtnCoords;
        public readonly List<CostItem> UnlockCost;

        public LibraryItemStage(JSONNode node) : base(node)
        {
            X = node["x"].AsDouble;
            Y = node["y"].AsDouble;
            BackBtnCoords = new Position(node["backBtnCoords"]);
            UnlockCost = CostItem.ListOf(node["unlockCost"]);
        }
    }
}
