/*
 * Scroll pane that shifts its block children by a per-axis ScrollProcessor, with fixed children
 * placed by anchor as in XObj. Its GameObject gets a fully transparent Image, so UI raycasts hit
 * it, and a MouseHandler that feeds pointer positions into the processors. A drag changes only the
 * delta; a release folds the delta into the stored position, and Calc clamps the result so content
 * can't be pulled past the pane edges.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.x.raw
{
	public class XScroll : XObj
	{
		private readonly ScrollProcessor _x = new ScrollProcessor();
		private readonly ScrollProcessor _y = new ScrollProcessor();

		public XScroll(
			Prop<bool> show,
			U width, U height, double padL, double padR, double padT, double padB,
			Layout layout, Anchor anchor,
			double x, double y, double scaleX, double scaleY, double angle, double opacity,
			int z, Anchor alignment, string id
		) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y,
			scaleX, scaleY, angle, opacity, z, alignment, id, true)
		{
			// -1 for left or top, 1 for right or bottom, 0 for centre; this picks the clamp range
			// and base offset in Calc.
			_x.SetAlignment(alignment.IsLeft() ? -1 : alignment.IsRight() ? 1 : 0);
			_y.SetAlignment(alignment.IsTop() ? -1 : alignment.IsBottom() ? 1 : 0);
		}

		protected override void MakeComponents(GameObject gameObject)
		{
			RegisterScrollable(gameObject);
			var image = gameObject.AddComponent<Image>();
			image.color = new Color(0, 0, 0, 0);
		}
		
		public void RegisterScrollable(GameObject scrollable)
		{
			// Lets other GameObjects forward drags to this pane as well.
			scrollable.AddComponent<MouseHandler>().Sb = this;
		}

		/// <summary>
		/// Block children get the scroll offset from Calc instead of the alignment placement in
		/// XObj.
		/// </summary>
		protected override void ProcessX()
		{
			for (int i = 0; i < _blockChildren.Count; ++i)
			{
				var child = _blockChildren[i];
				if(Active(child))
					RealX(child, _x.Calc(_realW, RealW(child)));
				ProcessXFor(child);
			}
			for (int i = 0; i < _fixedChildren.Count; ++i)
			{
				var child = _fixedChildren[i];
				if(!Active(child)) continue;
                
				if (child._anchor.IsLeft())
					RealX(child, -_realW/2 + RealW(child)/2 + child.X);
				else if (child._anchor.IsRight())
					RealX(child, _realW/2 - RealW(child)/2 - child.X);
				else
					RealX(child, child.X);
                
				ProcessXFor(child);
			}
		}

		protected override void ProcessY()
		{
			for (int i = 0; i < _blockChildren.Count; ++i)
			{
				var child = _blockChildren[i];
				if(Active(child))
					RealY(child, _y.Calc(_realH, RealH(child))); 
				ProcessYFor(child);
			}
			for (int i = 0; i < _fixedChildren.Count; ++i)
			{
				var child = _fixedChildren[i];
				if(!Active(child)) continue;
                
				if (child._anchor.IsTop())
					RealY(child, -_realH/2 + RealH(child)/2 + child.Y);
				else if (child._anchor.IsBottom())
					RealY(child, _realH/2 - RealH(child)/2 - child.Y);
				else
					RealY(child, child.Y);
                
				ProcessYFor(child);
			}
		}
		
		public class MouseHandler : MonoBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler,
			IPointerDownHandler, IPointerUpHandler
		{
			public XScroll Sb;
			public void OnInitializePotentialDrag(PointerEventData eventData)
			{
				Sb._x.OnTouch(eventData.position.x);
				// Y is negated so that drag deltas follow layout space, where Y grows downward.
				Sb._y.OnTouch(-eventData.position.y);
			}

			public void OnDrag(PointerEventData eventData)
			{
				Sb._x.OnMove(eventData.position.x);
				Sb._y.OnMove(-eventData.position.y);
			}

			public void OnBeginDrag(PointerEventData eventData)
			{
			}

			public void OnEndDrag(PointerEventData eventData)
			{
				// OnRelease zeroes the delta, so a second call from OnPointerUp after a drag adds
				// nothing.
				Sb._x.OnRelease();
				Sb._y.OnRelease();
			}

			// A press released without a drag ends the touch too; the down handler makes this
			// object the one the release goes to.
			public void OnPointerDown(PointerEventData eventData)
			{
			}

			public void OnPointerUp(PointerEventData eventData)
			{
				Sb._x.OnRelease();
				Sb._y.OnRelease();
			}
		}

		public void SetDesiredY(double value)
		{
			// Height converts from U to a number here.
			_y.SetDesiredValue(value, Height);
		}

		/// <summary>
		/// Holds one axis of scroll state: a committed position plus the delta of the drag in
		/// progress.
		/// </summary>
		private class ScrollProcessor
		{
			private bool _touched;
			private double _scrollPos;
			private double _touchOrigin;
			private double _dTouch;
			private int _alignment;
            
			public void OnTouch(double value)
			{
				_touched = true;
				_touchOrigin = value;
			}

			public void OnMove(double value)
			{
				_dTouch = value - _touchOrigin;
			}

			public void OnRelease()
			{
				_touched = false;
				_scrollPos += _dTouch;
				_dTouch = 0;
			}
            
			public void SetAlignment(int value)
			{
				_alignment = value;
			}
            
			public void SetDesiredValue(double value, double paneSize)
			{
				// Example: pane 400 and value 100 give position 100; the next Calc clamps it.
				_scrollPos = paneSize/2 - value;
			}

			/// <summary>
			/// Example with top alignment, pane 200 and content 500: maxShift 300, so the scroll is
			/// clamped to -300..0 and the result is 150 + scroll. At 0 the content top sits at 150
			/// - 250 = -100, the pane top; at -300 its bottom meets the pane bottom. Content
			/// smaller than the pane gets maxShift 0 and stays flush with the aligned edge.
			/// </summary>
			public double Calc(double paneSize, double contentSize)
			{
				double maxShift = contentSize - paneSize;
				if (maxShift < 0) maxShift = 0;
				double scroll = _scrollPos + _dTouch;
				double scrollFinal;
				if (_alignment < 0)
				{
					scrollFinal = Clamp(-maxShift, 0, scroll);
				}
				else if (_alignment > 0)
				{
					scrollFinal = Clamp(0, maxShift, scroll);
				}
				else
				{
					scrollFinal = Clamp(-maxShift/2, maxShift/2, scroll);
				}
            
				// While touched the stored position is left alone, so the drag stays relative to
				// where it began; otherwise the clamped value is stored so overscroll does not
				// persist.
				if (!_touched)
				{
					_scrollPos = scrollFinal;
				}
            
				if (_alignment < 0)
					return (contentSize - paneSize)/2 + scrollFinal;
				if (_alignment > 0)
					return (paneSize - contentSize)/2 + scrollFinal;
				return scrollFinal;
			}
			
			private double Clamp(double left, double right, double value)
			{
				return value < left ? left : (value > right ? right : value);
			}
		}
	}
}
