using System;
using System.Collections.Generic;
using ui.x.raw;

namespace ui.x.prop
{
    /// <summary>
    /// Children built from a prop's value: on every change the old ones are destroyed and the new
    /// ones are added to the parent.
    /// </summary>
    internal class DynamicNode<T> : IDynamicNode
    {
        private readonly Prop<T> _source;
        private readonly Func<T, List<XObj>> _build;
        private List<XObj> _children = new List<XObj>();
        private bool _destroyed;

        public DynamicNode(Prop<T> source, Func<T, List<XObj>> build)
        {
            _source = source;
            _build = build;
        }

        public void AttachToParent(XObj parent)
        {
            _source.MapAction(v =>
            {
                if (_destroyed)
                    return;
                foreach (var child in _children)
                    child.Destroy();
                _children = _build(v);
                foreach (var child in _children)
                    parent.Add(child);
            });
        }

        public void Destroy()
        {
            _destroyed = true;
        }
    }
}
