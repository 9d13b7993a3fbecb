using System;
using System.Collections.Generic;

namespace ui.x.prop
{
    /// <summary>
    /// Root of the reactive values. Changes are pushed to subscribers when a value is set; Tick,
    /// once a frame, polls the watched functions.
    /// </summary>
    public abstract class BaseProp
    {
        private static readonly List<Action> Watchers = new List<Action>();

        public static void Tick()
        {
            for (int i = 0; i < Watchers.Count; ++i)
                Watchers[i]();
        }

        internal static void AddWatcher(Action poll)
        {
            Watchers.Add(poll);
        }

        /// <summary>
        /// Calls the handler after every change of the value.
        /// </summary>
        internal abstract void OnAnyChange(Action handler);
    }
}
