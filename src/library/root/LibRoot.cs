using System.Collections.Generic;
using System.Linq;
using library.item;
using library.tutorialItem;
using utils.SimpleJSON;

namespace library.root
{
    /// <summary>
    /// The game library read from lib.json: {"settings": {...}, "items": [...], "tutorialItems": [...]}.
    /// Items keep the file's order, which is the order the screens list them in.
    /// </summary>
    public class LibRoot
    {
        public readonly List<LibraryItem> Items;
        public readonly settings.Settings Settings;
        public readonly List<TutorialItem> TutorialItems;

        public LibRoot(JSONNode root)
        {
            Items = root["items"].Children.Select(LibraryItem.Of).ToList();
            Settings = new settings.Settings(root["settings"]);
            TutorialItems = root["tutorialItems"].Children.Select(n => new TutorialItem(n)).ToList();
        }
    }
}
