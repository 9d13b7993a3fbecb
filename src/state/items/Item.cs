using library.item;
using state.assetkey;
using state.reject;
using state.wheretoget;
using system.localization;
using ui.x.prop;

namespace state.items
{
    /// <summary>
    /// The player's state of one library item. NumValue is what the player has of it (an amount, a
    /// level, a flag; each subclass says which), set from the server's userInfo.
    /// </summary>
    public abstract class Item
    {
        public readonly int TypeId;
        private readonly string _asset;
        private readonly AVar<int> _numValue = new AVar<int>(0);

        protected Item(LibraryItem libItem)
        {
            TypeId = libItem.TypeId;
            _asset = libItem.Asset;
            ValueFormatted = _numValue.Map(v => (L) v);
        }

        public Prop<int> NumValue => _numValue;

        public Prop<L> ValueFormatted { get; }

        /// <summary>
        /// The library's base key with the size's suffix; no size means Normal.
        /// </summary>
        public virtual string AssetKey(AssetSize size = null)
        {
            return _asset + "." + (size ?? AssetSize.Normal).Suffix;
        }

        public L Name()
        {
            return L.OfKey("item." + TypeId + ".name");
        }

        public L Description()
        {
            return L.OfKey("item." + TypeId + ".description");
        }

        /// <summary>
        /// Where the player can get more of this item, to meet the reject.
        /// </summary>
        public virtual ItemLocation WhereToGet(RejectEntry reject)
        {
            return ItemLocation.Nowhere;
        }

        /// <summary>
        /// Runs once every item of the library exists, to find the items this one refers to.
        /// </summary>
        internal virtual void Link()
        {
        }

        internal void SetNumValue(int value)
        {
            _numValue.Set(value);
        }
    }
}
