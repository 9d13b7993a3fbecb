/*
 * Reads one entry of the library's item list into the subclass that its "kind" names. The base
 * constructor keeps the type id and asset key that every kind shares. Of picks the subclass, and
 * each subclass then reads its own fields from the same node.
 */
using System;
using library.item.libraryItem;
using utils.SimpleJSON;

namespace library.item
{
    /// <summary>
    /// An entry of the library's "items". Type ids are unique over all kinds; "kind" names the
    /// subclass. Asset is the base asset key that a size completes: "res.gold" gives
    /// "res.gold.small".
    /// </summary>
    public abstract class LibraryItem
    {
        public readonly int TypeId;
        public readonly string Asset;

        /// <summary>
        /// Runs before each subclass constructor, so TypeId and Asset are already set when the
        /// fields of that kind are read.
        /// </summary>
        protected LibraryItem(JSONNode node)
        {
            TypeId = node["typeId"].AsInt;
            Asset = node["asset"].Value;
        }

        public static LibraryItem Of(JSONNode node)
        {
            // Kind names are case-sensitive, and some differ from the class names: "skill" builds
            // LibraryItemHeroSkill. Any other kind throws, naming the kind and the entry's typeId
            // so the bad entry can be found.
            switch (node["kind"].Value)
            {
                case "resource":
                    return new LibraryItemResource(node);
                case "hero":
                    return new LibraryItemHero(node);
                case "heroLevel":
                    return new LibraryItemHeroLevel(node);
                case "tier":
                    return new LibraryItemTier(node);
                case "skill":
                    return new LibraryItemHeroSkill(node);
                case "mission":
                    return new LibraryItemMission(node);
                case "stage":
                    return new LibraryItemStage(node);
                case "stageSlot":
                    return new LibraryItemStageSlot(node);
                case "collection":
                    return new LibraryItemCollection(node);
                case "quest":
                    return new LibraryItemQuest(node);
                case "shop":
                    return new LibraryItemShop(node);
                default:
                    throw new ArgumentException("Unknown library item kind '" + node["kind"].Value + "' of " +
                                                node["typeId"].Value);
            }
        }
    }
}
