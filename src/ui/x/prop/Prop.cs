using System;
using System.Collections.Generic;
using ui.x.raw;

namespace ui.x.prop
{
    /// <summary>
    /// A value that can be read at any time and followed: OnChange and MapAction subscribe, Map,
    /// MapAuto and MapNode derive from it. A plain Prop never changes; AVar and the derived props
    /// do.
    /// </summary>
    public class Prop<T> : BaseProp
    {
        private T _value;
        private List<Action<T, T>> _handlers;

        public Prop(T value)
        {
            _value = value;
        }

        public static implicit operator Prop<T>(T value)
        {
            return new Prop<T>(value);
        }

        public static Prop<T> Of(T value)
        {
            return new Prop<T>(value);
        }

        public static Prop<bool> True => new Prop<bool>(true);

        public T Get()
        {
            return _value;
        }

        /// <summary>
        /// Stores the value and, when it differs from the old one, tells the subscribers with
        /// (old, new).
        /// </summary>
        protected void Change(T value)
        {
            if (EqualityComparer<T>.Default.Equals(_value, value))
                return;
            var old = _value;
            _value = value;
            if (_handlers == null)
                return;
            foreach (var handler in _handlers.ToArray())
                handler(old, value);
        }

        /// <summary>
        /// Later changes only; the current value is not reported.
        /// </summary>
        public void OnChange(Action<T, T> handler)
        {
            if (_handlers == null)
                _handlers = new List<Action<T, T>>();
            _handlers.Add(handler);
        }

        internal override void OnAnyChange(Action handler)
        {
            OnChange((o, n) => handler());
        }

        /// <summary>
        /// Runs the action with the current value at once and again on every change.
        /// </summary>
        public void MapAction(Action<T> action)
        {
            action(_value);
            OnChange((o, n) => action(n));
        }

        public Prop<TR> Map<TR>(Func<T, TR> mapper)
        {
            var result = new AVar<TR>(mapper(_value));
            OnChange((o, n) => result.Set(mapper(n)));
            return result;
        }

        /// <summary>
        /// Follows the prop that the mapper gives for the current value, switching to a new one
        /// when this value changes; a null prop gives the default value.
        /// </summary>
        public Prop<TR> MapAuto<TR>(Func<T, Prop<TR>> mapper)
        {
            var result = new AVar<TR>(default(TR));
            Prop<TR> current = null;
            Action<T> follow = v =>
            {
                var inner = mapper(v);
                current = inner;
                result.Set(inner == null ? default(TR) : inner.Get());
                inner?.OnChange((o, n) =>
                {
                    if (current == inner)
                        result.Set(n);
                });
            };
            MapAction(follow);
            return result;
        }

        /// <summary>
        /// A child node built from the value, rebuilt on every change.
        /// </summary>
        public IDynamicNode MapNode(Func<T, XObj> build)
        {
            return new DynamicNode<T>(this, v => new List<XObj> {build(v)});
        }
    }
}
