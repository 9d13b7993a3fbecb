using System.Collections.Generic;
using System.Linq;
using utils.SimpleJSON;

namespace library.requirements
{
    /// <summary>
    /// What must hold before something opens: each entry an item whose value must be at least Min.
    /// In lib.json an array of {"typeId": 29, "min": 1}; an absent array requires nothing.
    /// </summary>
    public class Requirements
    {
        public readonly List<Requirement> Items;

        public Requirements(JSONNode node)
        {
            Items = node.Children.Select(n => new Requirement(n["typeId"].AsInt, n["min"].AsInt)).ToList();
        }

        public Requirements(List<Requirement> items)
        {
            Items = items;
        }
    }

    public class Requirement
    {
        public readonly int TypeId;
        public readonly int Min;

        public Requirement(int typeId, int min)
        {
            TypeId = typeId;
            Min = min;
        }
    }
}
