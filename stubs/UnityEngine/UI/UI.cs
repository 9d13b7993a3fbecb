// Stand-in for Unity's UnityEngine.UI: graphics (Image; TMP text derives from MaskableGraphic)
// record what is set on them for the host's dump; Selectable receives pointer events;
// RectMask2D clips the graphics registered with it; GraphicRaycaster finds the graphics under a
// screen point.
using System.Collections.Generic;
using Stubs;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface IClippable
    {
    }

    public abstract class Graphic : UIBehaviour
    {
        /// <summary>
        /// The mask this graphic is clipped by, set by RectMask2D.AddClippable.
        /// </summary>
        internal RectMask2D ClipMask;

        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
    }

    public abstract class MaskableGraphic : Graphic, IClippable
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal
        }

        public Sprite sprite { get; set; }

        public Type type { get; set; }

        public FillMethod fillMethod { get; set; }

        public float fillAmount { get; set; } = 1;
    }

    /// <summary>
    /// interactable is recorded only: as in Unity, pointer events reach the component either way.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition
        {
            None
        }

        public Transition transition { get; set; }

        public bool interactable { get; set; } = true;

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
    }

    public class RectMask2D : UIBehaviour
    {
        private readonly List<IClippable> _clippables = new List<IClippable>();

        public void AddClippable(IClippable clippable)
        {
            if (!_clippables.Contains(clippable))
            {
                _clippables.Add(clippable);
            }
            if (clippable is Graphic graphic)
            {
                graphic.ClipMask = this;
            }
        }

        public void RemoveClippable(IClippable clippable)
        {
            _clippables.Remove(clippable);
            if (clippable is Graphic graphic && graphic.ClipMask == this)
            {
                graphic.ClipMask = null;
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float referencePixelsPerUnit { get; set; } = 100;
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        /// <summary>
        /// Appends a result for every raycast-target graphic under this object's Canvas whose
        /// screen rectangle holds the point, topmost (last drawn) first.
        /// </summary>
        public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var canvas = gameObject.GetComponent<Canvas>();
            if (canvas == null)
            {
                return;
            }
            var x = eventData.position.x;
            var y = Screen.height - eventData.position.y;
            var drawn = Runtime.Drawn(canvas);
            for (var i = drawn.Count - 1; i >= 0; i--)
            {
                var (graphic, rect) = drawn[i];
                if (graphic.raycastTarget && x >= rect.x && x < rect.x + rect.width && y >= rect.y && y < rect.y + rect.height)
                {
                    resultAppendList.Add(new RaycastResult { gameObject = graphic.gameObject });
                }
            }
        }
    }
}
