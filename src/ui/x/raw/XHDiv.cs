/*
 * Lays active block children out in one horizontal row, in list order, separated by _padX. Fixed
 * children are placed against the row's edges by their anchor. Children with parent-relative width
 * share, equally, whatever width the other children and the gaps leave. ProcessWidth assigns the
 * widths, and ProcessX uses them to place each child's centre and recurse into it.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;

namespace ui.x.raw
{
    public class XHDiv : XObj
    {
        private readonly double _padX;

        public XHDiv(
            Prop<bool> show,
            U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment,
            double padX, string id
        ) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false)
        {
            _padX = padX;
        }

        protected override double ProcessWidth(double parentWidth)
        {
            var n = 0;
            var parentN = 0;
            var ownWidth = 0d;

            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    if (child.Width.IsParent())
                    {
                        parentN++;
                    }
                    else
                    {
                        n++;
                        // Children without parent width are measured against a parent width of 0,
                        // and only their returned widths are summed into ownWidth.
                        ownWidth += ProcessWidthFor(child, 0);
                    }
                }
            }

            // Parent-width children count toward the gaps too, since each takes a slot in the row.
            var padDivW = n + parentN == 0 ? 0 : _padX * (n + parentN - 1); 
            if (Width.IsContent())
            {
                // Under content width, the share computed below for parent-width children works
                // out to exactly 0.
                _realW = _padL + _padR + ownWidth + padDivW;
            }
            else if (Width.IsParent())
            {
                _realW = parentWidth;
            }
            else if (Width.IsNumeric())
            {
                _realW = Width;
            }
            else if (Width.IsDefault())
            {
                _realW = DefaultWidth();
            }

            if (parentN > 0)
            {
                // Example: _realW 300, padding 10 + 10, _padX 10, one own child 80 wide and two
                // parent-width children. padDivW is 20, so each parent-width child gets (300 - 20
                // - 20 - 80) / 2 = 90.
                var parentW = (_realW - _padL - _padR - padDivW - ownWidth) / parentN;

                for (var i = 0; i < _blockChildren.Count; i++)
                {
                    var child = _blockChildren[i];
                    if (Active(child))
                    {
                        if (child.Width.IsParent())
                        {
                            ProcessWidthFor(child, parentW);
                        }
                    }
                }
            }

            for (var i = 0; i < _fixedChildren.Count; i++)
            {
                var child = _fixedChildren[i];
                ProcessWidthFor(child, _realW);
            }

            return _realW;
        }

        protected override void ProcessX()
        {
            double childrenW = 0;
            var n = 0;
            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    childrenW += RealW(child);
                    n++;
                }
            }
            
            var padDivW = n == 0 ? 0 : _padX * (n - 1);
            childrenW += padDivW;
            // paddingW is the leftover row width after children and gaps. Alignment decides how
            // much of it goes before the first child: none for left, all for right, half
            // otherwise.
            var paddingW = _realW - _padL - _padR - childrenW;

            // curX tracks the left edge of the next child, so each child's centre is curX plus
            // half its width.
            double curX;
            if (_alignment.IsLeft())
            {
                curX = -_realW / 2 + _padL;
            }
            else if (_alignment.IsRight())
            {
                curX = -_realW / 2 + _padL + paddingW;
            }
            else
            {
                curX = -_realW / 2 + _padL + paddingW / 2;
            }
            
            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    var w = RealW(child);
                    RealX(child, curX + w / 2);
                    curX += w + _padX;
                    
                    ProcessXFor(child);
                }
            }

            for (var i = 0; i < _fixedChildren.Count; i++)
            {
                var child = _fixedChildren[i];
                if (!Active(child))
                {
                    continue;
                }
                
                // Fixed children are measured inward from the anchored edge, as in XGrid.
                if (child._anchor.IsLeft())
                {
                    RealX(child, -_realW / 2 + RealW(child) / 2 + child.X);
                }
                else if(child._anchor.IsRight())
                {
                    RealX(child, _realW / 2 - RealW(child) / 2 - child.X);
                }
                else
                {
                    RealX(child, child.X);
                }
                
                ProcessXFor(child);
            }
        }
    }
}
