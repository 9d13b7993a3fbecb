using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.collectionLevels;
using state.assetkey;
using state.reject;
using state.utils;
using state.wheretoget;
using ui.x.prop;
using utils.lang;

namespace state.items
{
    /// <summary>
    /// A village building; NumValue is its level, 0 (not built) to 5. Its art shows the level:
    /// village.col._29._3.normal and .large.
    /// </summary>
    public class SCollection : Item
    {
        public readonly LibraryItemCollection LibItem;

        public SCollection(LibraryItemCollection libItem) : base(libItem)
        {
            LibItem = libItem;
            AssetKeyLarge = NumValue.Map(level => LevelAsset(level) + ".large");
        }

        public Prop<string> AssetKeyLarge { get; }
        public Upgradable<CollectionLevels> LevelInfo { get; private set; }

        /// <summary>
        /// The bonuses the next level gives, each the bonus item and its amount; none at the top
        /// level.
        /// </summary>
        public Prop<List<Pair<Item, int>>> NextLevelBonuses { get; private set; }

        /// <summary>
        /// The building at its level; the art has the normal and large sizes only, so every size
        /// gives normal.
        /// </summary>
        public override string AssetKey(AssetSize size = null)
        {
            return LevelAsset(NumValue.Get()) + "." + AssetSize.Normal.Suffix;
        }

        public override ItemLocation WhereToGet(RejectEntry reject)
        {
            return new InCollection(this, reject.Needed.GetSingleValue());
        }

        internal override void Link()
        {
            LevelInfo = new Upgradable<CollectionLevels>(LibItem.Levels, l => l.Level, NumValue, l => l.Requirements,
                l => l.Cost);
            NextLevelBonuses = LevelInfo.NextLevelInfo.Map(next => next == null
                ? new List<Pair<Item, int>>()
                : next.Bonuses.Select(b => new Pair<Item, int>(GameState.OfTypeId(b.TypeId), b.Amount)).ToList());
        }

        private string LevelAsset(int level)
        {
            return LibItem.Asset + "._" + level;
        }
    }
}
