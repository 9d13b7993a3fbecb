using library.item.libraryItem;

namespace state.items
{
    /// <summary>
    /// A shop offer; its icon is that of what it sells.
    /// </summary>
    public class SShopItem : Item
    {
        public readonly LibraryItemShop LibItem;

        public SShopItem(LibraryItemShop libItem) : base(libItem)
        {
            LibItem = libItem;
        }
    }
}
