using System;
using coregame.engine.input;
using coregame.renderer;
using ui.q.types;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.layout.core
{
    /// <summary>
    /// The on-screen stick: a drag that starts on it is a direction. While the finger is more than
    /// Threshold from where it pressed, CurrentInput is the drag's main direction (Unity's screen y
    /// grows upward, so a drag up is Up); it is null when idle. Stop ends it for the mission.
    /// </summary>
    public static class TestJostick
    {
        private const double Threshold = 30;
        private static Stick _stick;
        private static Vector2 _origin;

        public static PlayerInput CurrentInput { get; private set; }

        public static void Start(Stick stick)
        {
            _stick = stick;
            stick.GetRoot().Add(new Pad());
        }

        public static void Stop()
        {
            _stick = null;
            CurrentInput = null;
        }

        private static void Press(Vector2 position)
        {
            _origin = position;
            _stick?.Show();
        }

        private static void Move(Vector2 position)
        {
            if (_stick == null) return;
            double dx = position.x - _origin.x;
            double dy = position.y - _origin.y;
            _stick.SetPos(dx, dy);
            CurrentInput = Vector2.Distance(position, _origin) < Threshold ? null
                : Math.Abs(dx) > Math.Abs(dy) ? (dx > 0 ? PlayerInput.Right : PlayerInput.Left)
                : dy > 0 ? PlayerInput.Up : PlayerInput.Down;
        }

        private static void Release()
        {
            CurrentInput = null;
            _stick?.Hide();
        }

        /// <summary>
        /// A clear area over the stick that takes its touches; a button, since UiRoot's raycaster
        /// lets only buttons and scroll areas be hit.
        /// </summary>
        private class Pad : XObj
        {
            public Pad() : base(true, U.Parent, U.Parent, 0, 0, 0, 0, Layout.Fixed, Anchor.Middle, 0, 0, 1, 1, 0, 1, 3,
                Anchor.Middle, "[StickPad]", true)
            {
            }

            protected override void MakeComponents(GameObject gameObject)
            {
                gameObject.AddComponent<Image>().color = new Color(1, 1, 1, 0);
                gameObject.AddComponent<Handler>();
            }
        }

        private class Handler : Button, IDragHandler
        {
            public override void OnPointerDown(PointerEventData eventData)
            {
                base.OnPointerDown(eventData);
                Press(eventData.position);
            }

            public void OnDrag(PointerEventData eventData)
            {
                Move(eventData.position);
            }

            public override void OnPointerUp(PointerEventData eventData)
            {
                base.OnPointerUp(eventData);
                Release();
            }
        }
    }
}
