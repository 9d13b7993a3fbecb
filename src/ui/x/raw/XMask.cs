/*
 * Clips the graphics registered with it by means of a RectMask2D. Clippables may register before
 * the mask component exists: they are kept in a list and attached once MakeComponents runs. Later
 * additions and removals update both the list and the mask directly.
 */
using System.Collections.Generic;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.x.raw
{
    public class XMask : XObj
    {
        private readonly List<IClippable> _clippables = new List<IClippable>();

        private RectMask2D _mask;
        /// <summary>
        /// Becomes true once the RectMask2D exists; until then, AddClippable and RemoveClippable
        /// only change the list.
        /// </summary>
        private bool _active;

        public XMask(
            Prop<bool> show,
            U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment,
            string id, XObj dlg = null
        ) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, true)
        {
            if (dlg != null)
            {
                XDelegate = dlg;
            }
        }

        protected override void MakeComponents(GameObject gameObject)
        {
            _mask = gameObject.AddComponent<RectMask2D>();
            _active = true;

            foreach (var clippable in _clippables)
            {
                _mask.AddClippable(clippable);
            }
        }

        public void AddClippable(IClippable child)
        {
            _clippables.Add(child);
            if (_active)
            {
                _mask.AddClippable(child);
            }
        }

        public void RemoveClippable(IClippable child)
        {
            _clippables.Remove(child);
            if (_active)
            {
                _mask.RemoveClippable(child);
            }
        }
    }
}
