using System;

namespace ui.x.prop
{
    /// <summary>
    /// A function polled on every BaseProp.Tick; its value changes when the result does.
    /// </summary>
    public class AWatch<T> : Prop<T>
    {
        private AWatch(Func<T> watch) : base(watch())
        {
            AddWatcher(() => Change(watch()));
        }

        public static AWatch<T> Watch(Func<T> watch)
        {
            return new AWatch<T>(watch);
        }
    }
}
