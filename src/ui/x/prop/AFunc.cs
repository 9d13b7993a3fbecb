using System;

namespace ui.x.prop
{
    /// <summary>
    /// A value computed from other props, recomputed whenever one of them changes. The function's
    /// parameters bind to the props in the order they are passed.
    /// </summary>
    public class AFunc<T> : Prop<T>
    {
        private AFunc(Func<T> compute, params BaseProp[] sources) : base(compute())
        {
            foreach (var source in sources)
                source.OnAnyChange(() => Change(compute()));
        }

        public static AFunc<T> Of<TA, TB>(Prop<TA> a, Prop<TB> b, Func<TA, TB, T> f)
        {
            return new AFunc<T>(() => f(a.Get(), b.Get()), a, b);
        }

        public static AFunc<T> Of<TA, TB, TC, TD, TE>(Prop<TA> a, Prop<TB> b, Prop<TC> c, Prop<TD> d, Prop<TE> e,
            Func<TA, TB, TC, TD, TE, T> f)
        {
            return new AFunc<T>(() => f(a.Get(), b.Get(), c.Get(), d.Get(), e.Get()), a, b, c, d, e);
        }
    }
}
