/*
 * Lays out active block children in a grid of fixed-size cells, _nCols per row, filled row by row
 * in list order. Fixed children are placed against the grid's edges by their anchor. ProcessWidth
 * and ProcessHeight first resolve the grid's size, counting active block children when sized by
 * content, and size each child. ProcessX and ProcessY then give each child a centre relative to
 * the grid's centre and recurse into it. Inactive children are skipped in every pass, so they take
 * no cell.
 */
using System;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using static System.Math;

namespace ui.x.raw
{
    public class XGrid : XObj
    {
        private readonly int _nCols;
        private readonly double _padX, _padY;
        private readonly double _childW, _childH;

        public XGrid(
            Prop<bool> show,
            U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment,
            int nCols, double padX, double padY, double childW, double childH, string id
        ) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false)
        {
            _nCols = nCols;
            _padX = padX;
            _padY = padY;
            _childW = childW;
            _childH = childH;
        }

        protected override double ProcessWidth(double parentWidth)
        {
            if (Width.IsContent())
            {
                var n = 0;
                for (var i = 0; i < _blockChildren.Count; i++)
                {
                    var child = _blockChildren[i];
                    if (Active(child))
                    {
                        n++;
                    }
                }

                // Content width counts only the columns that are actually filled. With 2 active
                // children and _nCols 4, n stays 2.
                if (n > _nCols)
                {
                    n = _nCols;
                }
                
                // Gaps sit only between columns, so n columns have n-1 of them. For example, 2
                // cells 100 wide with _padX 10 and side padding 5 + 5 give 2*100 + 10 + 10 = 220.
                var chPadW = n == 0 ? _padL + _padR : _padL + _padR + (n - 1) * _padX;
                _realW = n * _childW + chPadW;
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

            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    // Block children are measured against the cell width; fixed children below
                    // against the grid width.
                    ProcessWidthFor(child, _childW);
                }
            }

            for (var i = 0; i < _fixedChildren.Count; i++)
            {
                var child = _fixedChildren[i];
                if (Active(child))
                {
                    ProcessWidthFor(child, _realW);
                }
            }

            return _realW;
        }

        protected override double ProcessHeight(double parentHeight)
        {
            if (Height.IsContent())
            {
                var n = 0;
                for (var i = 0; i < _blockChildren.Count; i++)
                {
                    var child = _blockChildren[i];
                    if (Active(child))
                    {
                        n++;
                    }
                }

                // Ceiling division gives the row count: 5 children in 3 columns make (5+2)/3 = 2
                // rows. With _childH 50, _padY 10 and no padding, the height is 2*50 + 10 = 110.
                var nRows = (n + _nCols - 1) / _nCols;
                var chPadH = nRows == 0 ? _padT + _padB : _padT + _padB + (nRows - 1) * _padY;
                _realH = nRows * _childH + chPadH;
            }
            else if (Height.IsParent())
            {
                _realH = parentHeight;
            }
            else if (Height.IsNumeric())
            {
                _realH = Height;
            }
            else if (Height.IsDefault())
            {
                _realH = DefaultHeight();
            }
            
            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    ProcessHeightFor(child, _childH);
                }
            }

            for (var i = 0; i < _fixedChildren.Count; i++)
            {
                var child = _fixedChildren[i];
                if (Active(child))
                {
                    ProcessHeightFor(child, _realH);
                }
            }

            return _realH;
        }

        protected override void ProcessX()
        {
            var n = 0;
            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    n++;
                }
            }

            var cur = 0;
            
            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    // rowStart is the index of the first child in this child's row, and rowN is
                    // how many children share that row, so a short last row is aligned on its own.
                    // For example, 7 children in 3 columns with cur 6 give rowStart 6, rowN 1 and
                    // rowI 0.
                    var rowStart = cur / _nCols * _nCols;
                    var rowN = Min(_nCols, n - rowStart);
                    var rowI = cur - rowStart;
                    
                    var rowPaddingW = (rowN == 0) ? 0 : (rowN - 1) * _padX;
                    // restPaddingW is the row's leftover width. Left alignment leaves it all after
                    // the row, right alignment puts it all before, and any other alignment splits
                    // it evenly.
                    var restPaddingW = _realW - (_padL + _padR) - rowN * _childW - rowPaddingW;

                    // Centre of cell rowI when the row starts at the left padding. With _realW
                    // 400, no padding and _childW 100, the lone child of a row gets -150. Centre
                    // alignment then adds half of 300 and places it at 0.
                    double offset = -_realW / 2 + _padL + _childW / 2 + rowI * (_childW + _padX);
                    if (_alignment.IsLeft())
                    {
                        RealX(child, offset);
                    }
                    else if (_alignment.IsRight())
                    {
                        RealX(child, offset + restPaddingW);
                    }
                    else
                    {
                        RealX(child, offset + restPaddingW / 2);
                    }

                    ProcessXFor(child);
                    cur++;
                }
            }

            for (var i = 0; i < _fixedChildren.Count; i++)
            {
                var child = _fixedChildren[i];
                if (!Active(child))
                {
                    continue;
                }
                
                // X is measured inward from the chosen edge: a left-anchored child sits child.X
                // inside the left edge, and a right-anchored one child.X inside the right edge.
                // Any other anchor uses child.X from the centre.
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

        protected override void ProcessY()
        {
            var n = 0;
            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    n++;
                }
            }

            var cur = 0;
            // Vertical alignment moves the whole block of rows together, so restPaddingH is
            // computed once from the total row count rather than per row.
            var nRows = (n + _nCols - 1) / _nCols;
            var colPaddingH = nRows == 0 ? 0 : (nRows - 1) * _padY;
            var restPaddingH = _realH - (_padT + _padB) - nRows * _childH - colPaddingH;
            
            for (var i = 0; i < _blockChildren.Count; i++)
            {
                var child = _blockChildren[i];
                if (Active(child))
                {
                    var row = cur / _nCols;
                    // Offsets grow from -_realH/2 with the row index, and top alignment uses them
                    // unchanged, so in these coordinates smaller values lie toward the top. Row 1
                    // with _childH 50, _padY 10 and _realH 200 (no padding) is centred at -100 +
                    // 25 + 60 = -15.
                    double offset = -_realH / 2 + _padT + _childH / 2 + row * (_childH + _padY);
                    if (_alignment.IsTop())
                    {
                        RealY(child, offset);
                    }
                    else if (_alignment.IsBottom())
                    {
                        RealY(child, offset + restPaddingH);
                    }
                    else
                    {
                        RealY(child, offset + restPaddingH / 2);
                    }
                    
                    ProcessYFor(child);
                    cur++;
                }
            }

            for (var i = 0; i < _fixedChildren.Count; i++)
            {
                var child = _fixedChildren[i];
                if (!Active(child))
                {
                    continue;
                }
                
                // Top-anchored children are offset child.Y inward from the top (negative) edge,
                // and bottom-anchored ones child.Y inward from the bottom edge.
                if (child._anchor.IsTop())
                {
                    RealY(child, -_realH / 2 + RealH(child) / 2 + child.Y);
                }
                else if(child._anchor.IsBottom())
                {
                    RealY(child, _realH / 2 - RealH(child) / 2 - child.Y);
                }
                else
                {
                    RealY(child, child.Y);
                }
                
                ProcessYFor(child);
            }
        }
    }
}
