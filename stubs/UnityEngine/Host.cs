// Stand-in for what the Unity player does for the game, driven by the host (the example, tests):
// frames, input (taps, drags, keys, the device keyboard) and the renderer's stand-in, a text dump
// of what is on the canvas. Screen points are in pixels, origin top-left, y down.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace Stubs
{
    public static class Host
    {
        /// <summary>
        /// One drawn graphic: Kind is img, btn (an image whose object has a Selectable) or txt;
        /// Text is the text, or the sprite's name ("-" when none); Rect is on the screen, origin
        /// top-left, y down.
        /// </summary>
        public sealed record Element(string Kind, string Text, float Alpha, Rect Rect, GameObject GameObject, bool IsButton)
        {
            public float CenterX => Rect.x + Rect.width / 2;

            public float CenterY => Rect.y + Rect.height / 2;
        }

        /// <summary>
        /// When true, an exception thrown by game code that Unity would log (in Start, Update, a
        /// coroutine, OnDestroy or an event handler) is thrown on to the host. Default false.
        /// </summary>
        public static bool ThrowOnError
        {
            get => Runtime.ThrowOnError;
            set => Runtime.ThrowOnError = value;
        }

        /// <summary>
        /// The device keyboard opened last, or null.
        /// </summary>
        public static TouchScreenKeyboard Keyboard => TouchScreenKeyboard.Last;

        /// <summary>
        /// The URL last passed to Application.OpenURL, or null.
        /// </summary>
        public static string LastOpenedUrl => Runtime.LastOpenedUrl;

        /// <summary>
        /// Loads the scene anew: forgets every GameObject and behaviour (but those kept by
        /// DontDestroyOnLoad), every coroutine, held keys, the keyboard, the clock, the screen
        /// size, cached PlayerPrefs, AppMetrica's records and the last opened URL.
        /// </summary>
        public static void Reset()
        {
            Runtime.Reset();
        }

        public static void SetScreen(int width, int height)
        {
            Runtime.ScreenWidth = width;
            Runtime.ScreenHeight = height;
        }

        public static void Frame()
        {
            Runtime.Frame();
        }

        public static void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                Runtime.Frame();
            }
        }

        /// <summary>
        /// Input.GetKey(name) is true during the next frames, which run inside this call.
        /// </summary>
        public static void HoldKey(string name, int frames = 1)
        {
            Runtime.HeldKeys.Add(name);
            try
            {
                Frames(frames);
            }
            finally
            {
                Runtime.HeldKeys.Remove(name);
            }
        }

        /// <summary>
        /// Answers the keyboard opened last: its text, and status Done.
        /// </summary>
        public static void Type(string text)
        {
            var keyboard = TouchScreenKeyboard.Last;
            if (keyboard == null)
            {
                throw new InvalidOperationException("No device keyboard is open");
            }
            keyboard.text = text;
            keyboard.status = TouchScreenKeyboard.Status.Done;
            keyboard.active = false;
        }

        /// <summary>
        /// Presses and releases at a screen point: the topmost raycast hit gets
        /// OnInitializePotentialDrag, OnPointerDown and OnPointerUp. Answers the object hit, or
        /// null.
        /// </summary>
        public static GameObject Tap(float x, float y)
        {
            var data = new PointerEventData { position = ToUnity(x, y) };
            var target = Hit(data);
            if (target != null)
            {
                Deliver<IInitializePotentialDragHandler>(target, h => h.OnInitializePotentialDrag(data));
                Deliver<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                Deliver<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            }
            return target;
        }

        /// <summary>
        /// Presses at the first point and moves to the second in steps, one frame before each
        /// step, then releases. The object hit at the first point gets every event. Answers that
        /// object, or null (the frames run either way).
        /// </summary>
        public static GameObject Drag(float x1, float y1, float x2, float y2, int steps = 10)
        {
            var data = new PointerEventData { position = ToUnity(x1, y1) };
            var target = Hit(data);
            if (target != null)
            {
                Deliver<IInitializePotentialDragHandler>(target, h => h.OnInitializePotentialDrag(data));
                Deliver<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                Deliver<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            }
            for (var i = 1; i <= steps; i++)
            {
                Runtime.Frame();
                var t = (float) i / steps;
                data.position = ToUnity(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t);
                if (target != null)
                {
                    Deliver<IDragHandler>(target, h => h.OnDrag(data));
                }
            }
            if (target != null)
            {
                Deliver<IEndDragHandler>(target, h => h.OnEndDrag(data));
                Deliver<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            }
            return target;
        }

        /// <summary>
        /// What is drawn on the canvases, in draw order (later elements on top).
        /// </summary>
        public static List<Element> Elements()
        {
            var elements = new List<Element>();
            foreach (var canvas in Runtime.Canvases())
            {
                foreach (var (graphic, rect) in Runtime.Drawn(canvas))
                {
                    var isButton = graphic.gameObject.GetComponent<Selectable>() != null;
                    string kind;
                    string text;
                    if (graphic is TMP_Text tmp)
                    {
                        kind = "txt";
                        text = tmp.text ?? "";
                    }
                    else
                    {
                        kind = isButton ? "btn" : "img";
                        text = (graphic as Image)?.sprite?.name ?? "-";
                    }
                    elements.Add(new Element(kind, text, graphic.color.a, rect, graphic.gameObject, isButton));
                }
            }
            return elements;
        }

        /// <summary>
        /// The renderer's stand-in: one line per drawn element, e.g.
        /// <c>btn splash.btn.green 390,1500,300,120</c> or <c>txt "Play" a=0.50 400,1520,280,80</c>.
        /// </summary>
        public static string Dump()
        {
            var text = new StringBuilder();
            foreach (var e in Elements())
            {
                text.Append(e.Kind).Append(' ');
                text.Append(e.Kind == "txt" ? "\"" + e.Text.Replace("\n", "\\n") + "\"" : e.Text);
                if (e.Alpha < 1)
                {
                    text.Append(" a=").Append(e.Alpha.ToString("0.00", CultureInfo.InvariantCulture));
                }
                text.Append(' ').Append(Round(e.Rect.x)).Append(',').Append(Round(e.Rect.y))
                    .Append(',').Append(Round(e.Rect.width)).Append(',').Append(Round(e.Rect.height));
                text.Append('\n');
            }
            return text.ToString();
        }

        private static Vector2 ToUnity(float x, float y)
        {
            return new Vector2(x, Runtime.ScreenHeight - y);
        }

        /// <summary>
        /// Asks each canvas's GraphicRaycaster, the topmost canvas first; the first hit wins.
        /// </summary>
        private static GameObject Hit(PointerEventData data)
        {
            var canvases = Runtime.Canvases();
            for (var i = canvases.Count - 1; i >= 0; i--)
            {
                var results = new List<RaycastResult>();
                foreach (var raycaster in canvases[i].gameObject.Components.OfType<GraphicRaycaster>().ToArray())
                {
                    Runtime.Guard(() => raycaster.Raycast(data, results));
                }
                if (results.Count > 0)
                {
                    return results[0].gameObject;
                }
            }
            return null;
        }

        private static void Deliver<T>(GameObject target, Action<T> send) where T : class
        {
            foreach (var component in target.Components.ToArray())
            {
                if (component is T handler && !component.Destroyed && !target.Destroyed)
                {
                    Runtime.Guard(() => send(handler));
                }
            }
        }

        private static long Round(float value)
        {
            return (long) Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }
}
