using System.Collections.Generic;
using library.root;
using library.settings.allianceInputValidate;
using utils.SimpleJSON;

namespace library.settings
{
    /// <summary>
    /// Game-wide values of the library: what founding a clan costs and what its name and motto may
    /// hold, and the food the food window sells with its price per unit.
    /// </summary>
    public class Settings
    {
        public readonly List<CostItem> AllianceCreateCost;
        public readonly AllianceInputValidate AllianceInputValidate;
        public readonly int FoodTypeId;
        public readonly CostItem FoodPrice;

        public Settings(JSONNode node)
        {
            AllianceCreateCost = CostItem.ListOf(node["allianceCreateCost"]);
            AllianceInputValidate = new AllianceInputValidate(node["allianceInputValidate"]);
            FoodTypeId = node["foodTypeId"].AsInt;
            FoodPrice = new CostItem(node["foodPrice"]);
        }
    }
}
