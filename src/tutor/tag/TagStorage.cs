using System.Collections.Generic;
using ui.x.raw;

namespace tutor.tag
{
    /// <summary>
    /// Buttons registered under a tag, so the tutorial can find the button it points at. A button
    /// is tagged before it is shown, registers itself when its components are made and leaves when
    /// they are released.
    /// </summary>
    public static class TagStorage
    {
        private static readonly Dictionary<string, XBtn> Tags = new Dictionary<string, XBtn>();

        public static void Create(XBtn btn, string tag)
        {
            Tags[tag] = btn;
        }

        public static void Destroy(string tag)
        {
            Tags.Remove(tag);
        }

        /// <summary>
        /// The button under the tag, or null while none is registered.
        /// </summary>
        public static XBtn Find(string tag)
        {
            return Tags.TryGetValue(tag, out var btn) ? btn : null;
        }

        /// <summary>
        /// Tags the button and returns it; a null tag leaves it untagged.
        /// </summary>
        public static XBtn Tag(this XBtn btn, string tag)
        {
            if (tag != null)
                btn.SetTag(tag);
            return btn;
        }
    }
}
