using System.Collections.Generic;
using System.Linq;

namespace ui.x.prop
{
    /// <summary>
    /// The list of the items' current values, renewed when any item changes.
    /// </summary>
    public class AList<T> : Prop<List<T>>
    {
        private AList(List<Prop<T>> items) : base(items.Select(i => i.Get()).ToList())
        {
            foreach (var item in items)
                item.OnAnyChange(() => Change(items.Select(i => i.Get()).ToList()));
        }

        public static AList<T> Of(List<Prop<T>> items)
        {
            return new AList<T>(items);
        }
    }
}
