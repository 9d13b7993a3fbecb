// Stand-in for Unity's player loop and scene: the live GameObjects and behaviours, the clock, the
// frame loop (Start, Update, then coroutines), destruction, and the screen geometry of what
// is drawn under a Canvas. Internal; the host drives it through Stubs.Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

namespace Stubs
{
    internal static class Runtime
    {
        public static readonly List<GameObject> GameObjects = new List<GameObject>();
        public static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        public static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        public static readonly HashSet<string> HeldKeys = new HashSet<string>();
        public static int FrameCount;
        public static int ScreenWidth = 1080;
        public static int ScreenHeight = 1920;
        public static bool ThrowOnError;
        public static string LastOpenedUrl;

        private static readonly Dictionary<(System.Type, string), MethodInfo> Messages = new Dictionary<(System.Type, string), MethodInfo>();

        public static void Reset()
        {
            foreach (var gameObject in GameObjects.Where(g => !g.Persistent))
            {
                gameObject.Destroyed = true;
            }
            foreach (var behaviour in Behaviours.Where(b => !b.gameObject.Persistent))
            {
                behaviour.Destroyed = true;
            }
            GameObjects.RemoveAll(g => !g.Persistent);
            Behaviours.RemoveAll(b => !b.gameObject.Persistent);
            Coroutines.Clear();
            HeldKeys.Clear();
            FrameCount = 0;
            ScreenWidth = 1080;
            ScreenHeight = 1920;
            Screen.orientation = ScreenOrientation.Portrait;
            LastOpenedUrl = null;
            TouchScreenKeyboard.Last = null;
            PlayerPrefs.Forget();
            AppMetrica.Reset();
        }

        /// <summary>
        /// One frame: the clock moves 1/60 s; each live behaviour, in creation order, gets Start
        /// once and then Update; then every waiting coroutine is checked and stepped.
        /// </summary>
        public static void Frame()
        {
            FrameCount++;
            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour.Destroyed)
                {
                    continue;
                }
                if (!behaviour.Started)
                {
                    behaviour.Started = true;
                    Send(behaviour, "Start");
                }
                if (!behaviour.Destroyed)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (var coroutine in Coroutines.ToArray())
            {
                coroutine.Tick();
            }
            Coroutines.RemoveAll(c => c.Ended);
            Behaviours.RemoveAll(b => b.Destroyed);
        }

        public static void Destroy(UnityEngine.Object obj)
        {
            if (obj is GameObject gameObject)
            {
                DestroyGameObject(gameObject);
            }
            else if (obj is Component component && !(component is Transform) && !component.Destroyed)
            {
                component.gameObject?.Components.Remove(component);
                DestroyComponent(component);
            }
        }

        /// <summary>
        /// OnDestroy goes to the object's behaviours, then its children are destroyed, then it is
        /// detached from its parent and leaves the scene.
        /// </summary>
        private static void DestroyGameObject(GameObject gameObject)
        {
            if (gameObject.Destroyed)
            {
                return;
            }
            gameObject.Destroyed = true;
            foreach (var component in gameObject.Components.ToArray())
            {
                DestroyComponent(component);
            }
            foreach (var child in gameObject.transform.Children.ToArray())
            {
                DestroyGameObject(child.gameObject);
            }
            gameObject.transform.SetParent(null);
            GameObjects.Remove(gameObject);
        }

        private static void DestroyComponent(Component component)
        {
            component.Destroyed = true;
            if (component is MonoBehaviour behaviour)
            {
                Send(behaviour, "OnDestroy");
            }
        }

        /// <summary>
        /// Calls the parameterless method of that name, public or not, that the behaviour's class
        /// or one of its bases declares, as Unity does for its messages.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            var type = behaviour.GetType();
            if (!Messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                }
                Messages[(type, message)] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(behaviour, null));
            }
        }

        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        /// <summary>
        /// Unity logs an exception thrown by game code and goes on; with ThrowOnError it is thrown
        /// on to the host instead.
        /// </summary>
        public static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            if (ThrowOnError)
            {
                ExceptionDispatchInfo.Capture(e).Throw();
            }
            Debug.LogError(e);
        }

        /// <summary>
        /// Live canvases, the lowest sortingOrder first (drawn first).
        /// </summary>
        public static List<Canvas> Canvases()
        {
            return GameObjects
                .Where(g => !g.Destroyed)
                .Select(g => g.GetComponent<Canvas>())
                .Where(c => c != null)
                .OrderBy(c => c.sortingOrder)
                .ToList();
        }

        /// <summary>
        /// The graphics under the canvas in draw order (depth first, siblings in order), each with
        /// its screen rectangle (origin top-left, y down), clipped by its RectMask2D; a graphic
        /// clipped away entirely is left out.
        /// </summary>
        public static List<(Graphic, Rect)> Drawn(Canvas canvas)
        {
            var drawn = new List<(Graphic, Rect)>();
            Collect(canvas.transform, canvas.transform, drawn);
            return drawn;
        }

        private static void Collect(Transform node, Transform screen, List<(Graphic, Rect)> drawn)
        {
            if (node.gameObject == null || node.gameObject.Destroyed)
            {
                return;
            }
            foreach (var component in node.gameObject.Components)
            {
                if (component is Graphic graphic && !graphic.Destroyed && ScreenRect(node, screen, out var rect))
                {
                    // A text taller than its rectangle overflows it, as TextMesh Pro draws it.
                    if (graphic is TMPro.TMP_Text text && rect.height < text.preferredHeight)
                    {
                        rect = new Rect(rect.x, rect.y + (rect.height - text.preferredHeight) / 2, rect.width, text.preferredHeight);
                    }
                    var mask = graphic.ClipMask;
                    if (mask != null && !mask.Destroyed && !mask.gameObject.Destroyed && ScreenRect(mask.transform, screen, out var clip))
                    {
                        rect = Intersect(rect, clip);
                        if (rect.width <= 0 || rect.height <= 0)
                        {
                            continue;
                        }
                    }
                    drawn.Add((graphic, rect));
                }
            }
            foreach (var child in node.Children.ToArray())
            {
                Collect(child, screen, drawn);
            }
        }

        /// <summary>
        /// The screen object's centre is the screen's centre and its local units are pixels, y up.
        /// Positions and scales compose down the parent chain; the rectangle is sizeDelta times
        /// the scale, with the pivot at the position.
        /// </summary>
        public static bool ScreenRect(Transform node, Transform screen, out Rect rect)
        {
            rect = default(Rect);
            var chain = new List<Transform>();
            for (var t = node; t != screen; t = t.Parent)
            {
                if (t == null)
                {
                    return false;
                }
                chain.Add(t);
            }
            float x = 0, y = 0, scaleX = 1, scaleY = 1;
            for (var i = chain.Count - 1; i >= 0; i--)
            {
                x += scaleX * chain[i].localPosition.x;
                y += scaleY * chain[i].localPosition.y;
                scaleX *= chain[i].localScale.x;
                scaleY *= chain[i].localScale.y;
            }
            var rectTransform = node as RectTransform;
            var size = rectTransform?.sizeDelta ?? new Vector2(0, 0);
            var pivot = rectTransform?.pivot ?? new Vector2(0.5f, 0.5f);
            var width = size.x * Math.Abs(scaleX);
            var height = size.y * Math.Abs(scaleY);
            var left = x - pivot.x * width;
            var bottom = y - pivot.y * height;
            rect = new Rect(ScreenWidth / 2f + left, ScreenHeight / 2f - (bottom + height), width, height);
            return true;
        }

        private static Rect Intersect(Rect a, Rect b)
        {
            var left = Math.Max(a.x, b.x);
            var top = Math.Max(a.y, b.y);
            var right = Math.Min(a.x + a.width, b.x + b.width);
            var bottom = Math.Min(a.y + a.height, b.y + b.height);
            return new Rect(left, top, right - left, bottom - top);
        }
    }
}
