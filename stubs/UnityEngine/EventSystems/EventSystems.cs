// Stand-in for Unity's UnityEngine.EventSystems: the pointer event data and handler interfaces the
// host's Tap and Drag deliver to (Stubs.Host), and the UIBehaviour and BaseRaycaster bases.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnDestroy()
        {
        }
    }

    public class BaseRaycaster : UIBehaviour
    {
    }

    /// <summary>
    /// position is in screen pixels, origin bottom-left, y up.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IInitializePotentialDragHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
