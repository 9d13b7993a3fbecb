/*
 * Turns an image element into a pressable button. When components are built, it adds a nested
 * Button subclass that follows one press at a time and calls back into Handle on release. Handle
 * runs a one-shot interceptor first, then the handler given at construction. Each render copies
 * the enabled property into the button's interactable flag. An optional tag set with SetTag is
 * registered while components are built, and is released on destroy only if this button still
 * holds it.
 */
using System;
using ui.assets;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.x.raw
{
    public class XBtn : XImg
    {
        private readonly UnityAction _handler;
        private readonly Prop<bool> _enabled;
        private readonly bool _animate;
        

        private string _tag = null;
        private BtnEx _btn = null;
        /// <summary>
        /// One-shot callback for the next completed click. Handle clears it after it runs, so later
        /// clicks reach only _handler.
        /// </summary>
        private Action _interceptor = null;

        public XBtn(
            Prop<bool> show,
            U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment,
            string id,
            Prop<string> assetKey, ImageMode mode,
            UnityAction handler, Prop<bool> enabled, bool animate
        ) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, assetKey, mode)
        {
            _handler = handler;
            _enabled = enabled;
            _animate = animate;
        }

        /// <summary>
        /// BtnEx calls this only for a press that ends without being cancelled by a drag. The
        /// interceptor is cleared before _handler runs, so a handler that calls Intercept sets up a
        /// fresh interceptor for the next click. An interceptor that calls Intercept itself has
        /// that new value wiped straight away.
        /// </summary>
        void Handle()
        {
            if (_interceptor != null)
            {
                _interceptor();
                _interceptor = null;
            }
            
            if (_handler != null)
            {
                _handler();
            }
        }

        protected override void MakeComponents(GameObject gameObject)
        {
            base.MakeComponents(gameObject);
            // Every XScroll that WalkHierarchy visits is handed this button's game object through
            // RegisterScrollable.
            WalkHierarchy(x =>
            {
                if (x is XScroll)
                {
                    ((XScroll) x).RegisterScrollable(gameObject);
                }
            });

            _btn = gameObject.AddComponent<BtnEx>();
            _btn.SetXBtn(this, _animate);
            // Built-in colour transitions are turned off, so the only press feedback is the scale
            // animation in BtnEx.
            _btn.transition = Selectable.Transition.None;
            // The tag is registered only here, so SetTag has an effect on registration only if it
            // is called before components are built.
            if (_tag != null)
            {
                tutor.tag.TagStorage.Create(this, _tag);
            }
        }

        /// <summary>
        /// A button leaving the screen gives up its tag, unless a newer button has taken it.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_tag != null && tutor.tag.TagStorage.Find(_tag) == this)
            {
                tutor.tag.TagStorage.Destroy(_tag);
            }
        }

        /// <summary>
        /// Overrides XImg's false so the Image receives raycasts, which the Button needs in order
        /// to get pointer events.
        /// </summary>
        protected override bool RaycastTarget()
        {
            return true;
        }

        protected override void BeforeRender()
        {
            base.BeforeRender();
            // Read on every render, so changing the property takes effect from the next frame.
            // OnPointerDown ignores presses while interactable is false.
            _btn.interactable = _enabled.Get();
        }

        public void SetTag(string tag)
        {
            _tag = tag;
        }

        public void Intercept(Action interceptor)
        {
            _interceptor = interceptor;
        }

        /// <summary>
        /// Replaces Button's click handling with its own press state. _state is 0 when idle, 1
        /// while pressed and 2 when the press was cancelled by dragging.
        /// </summary>
        private class BtnEx : Button, IDragHandler
        {
            private XBtn _xBtn = null;
            private bool _animate;
            private int _state = 0;
            private Vector2 _lastPos;
            /// <summary>
            /// Scales are kept as integer thousandths: 1000 means 1.0, and 1120 (the animated
            /// pressed size) means 1.12.
            /// </summary>
            private int _scale = 1000;
            private int _targetScale = 1000;
            private double _dragDistance = 0;

            public void SetXBtn(XBtn btn, bool animate)
            {
                _xBtn = btn;
                _animate = animate;
                // Removed again in OnDestroy, so while this component lives, each scene tick
                // advances the scale animation.
                scene.Ticker.OnTick += Tick;
            }
            
            void Tick()
            {
                // Moves 60 thousandths per tick toward the target. From 1000 to 1120 it takes two
                // ticks (1060, then 1120) and lands exactly, because every target is 1000 or 1120.
                if (_scale != _targetScale)
                {
                    _scale += _scale < _targetScale ? 60 : -60;
                    _xBtn.ScaleX = _scale * 0.001;
                    _xBtn.ScaleY = _scale * 0.001;
                }
            }
            
            public override void OnPointerDown(PointerEventData eventData)
            {
                // A second pointer going down while already pressed or cancelled is ignored, and so
                // is a press on a disabled button.
                if (_state == 0 && interactable)
                {
                    _state = 1;
                    _lastPos = eventData.position;
                    _dragDistance = 0;
               
                    if (_animate)
                    {
                        _targetScale = 1120;
                    }
                }
            }

            public void OnDrag(PointerEventData eventData)
            {
                if (_state == 1)
                {
                    // Sums path length rather than net offset, so moving back and forth also
                    // counts. Once the total passes 50 units the press is cancelled and the scale
                    // heads back to 1.0, and the later release will not click.
                    _dragDistance += Vector2.Distance(_lastPos, eventData.position);
                    _lastPos = eventData.position;

                    if (_dragDistance > 50)
                    {
                        _state = 2;
                        _targetScale = 1000;
                    }
                }
            }

            public override void OnPointerUp(PointerEventData eventData)
            {
                // A press cancelled by dragging (state 2) only returns to idle here. Its scale was
                // already reset in OnDrag.
                if (_state == 1)
                {
                    _xBtn.Handle();
                    _targetScale = 1000;
                }

                _state = 0;
            }

            protected override void OnDestroy()
            {
                scene.Ticker.OnTick -= Tick;
            }
        }
    }
}
