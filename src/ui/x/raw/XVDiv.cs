/*
 * Lays out children as a vertical stack with a fixed gap between them. ProcessHeight first
 * measures block children that have their own size, then settles the stack's height, then splits
 * the remainder equally among children whose height follows the parent. ProcessY then places block
 * children top to bottom according to the alignment and recurses into each one. Fixed-layout
 * children stay out of the flow: they get the stack's full height and are placed from their anchor
 * and Y offset. ProcessY reads the heights set by ProcessHeight, so heights must be processed
 * first.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;

namespace ui.x.raw
{
  public class XVDiv : XObj
  {
    private readonly double _padY;

    public XVDiv
    (
      Prop<bool> show,
      U width,
      U height,
      double padL,
      double padR,
      double padT,
      double padB,
      Layout layout,
      Anchor anchor,
      double x,
      double y,
      double scaleX,
      double scaleY,
      double angle,
      double opacity,
      int z,
      Anchor alignment,
      double padY,
      string id
    ) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false)
    {
      _padY = padY;
    }

    protected override double ProcessHeight(double parentHeight)
    {
      var heightChildrenN = 0;
      var noHeightChildrenN = 0;
      var childrenHeight = 0d;

      for (var i = 0; i < _blockChildren.Count; i++)
      {
        var child = _blockChildren[i];
        // Inactive children are skipped here and in every later loop, adding neither height nor a
        // gap.
        if (!Active(child)) continue;

        if (child.Height.IsParent())
        {
          noHeightChildrenN++;
        }
        else
        {
          heightChildrenN++;
          // Passes 0 as the parent height, since only Parent-height children are handed a share of
          // the space later.
          childrenHeight += ProcessHeightFor(child, 0);
        }
      }

      // One gap sits between each pair of active children: 3 children with padY 5 give 10. With no
      // children the total is 0 rather than -padY.
      var totalPadY = (heightChildrenN + noHeightChildrenN) == 0 ? 0 : _padY*(heightChildrenN + noHeightChildrenN - 1);

      if (Height.IsContent())
      {
        // In Content mode, Parent-height children add nothing to the height, so the share computed
        // for them below comes out as 0.
        _realH = _padT + _padB + childrenHeight + totalPadY;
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

      if (noHeightChildrenN > 0)
      {
        // Example: height 300, padT and padB 10, gap 5, children of 50 and 70 plus one Parent
        // child. The total gap is 10 and the share is (300 - 20 - 10 - 120) / 1 = 150.
        var avHeight = (_realH - _padT - _padB - totalPadY - childrenHeight)/noHeightChildrenN;
        for (var i = 0; i < _blockChildren.Count; i++)
        {
          var child = _blockChildren[i];
          if (Active(child) && child.Height.IsParent())
          {
            ProcessHeightFor(child, avHeight);
          }
        }
      }

      for (var i = 0; i < _fixedChildren.Count; i++)
      {
        var child = _fixedChildren[i];
        if (Active(child))
        {
          // Fixed children take the stack's full height as their parent height.
          ProcessHeightFor(child, _realH);
        }
      }

      return _realH;
    }

    protected override void ProcessY()
    {
      var ch = 0d;
      var chn = 0;

      for (var i = 0; i < _blockChildren.Count; i++)
      {
        var child = _blockChildren[i];
        if (!Active(child)) continue;
        ch += RealH(child);
        chn++;
      }

      var totalPadY = chn == 0 ? 0 : _padY * (chn - 1);

      ch += totalPadY;

      // Free space left after the children and the gaps. It is negative when they overflow.
      var avH = _realH - _padT - _padB - ch;
      
      double startY;

      // Y grows downward from -_realH/2 at the top edge. Example: height 200, no padding, children
      // of 40 and 60 and a gap of 10 leave avH 90. Top alignment centers them at -80 and -20,
      // bottom alignment at 10 and 70, and centered alignment at -35 and 25.
      if (_alignment.IsTop())
      {
        startY = -_realH/2d + _padT;
      }
      else if (_alignment.IsBottom())
      {
        startY = -_realH/2d + _padT + avH;
      }
      else
      {
        startY = -_realH/2d + _padT + avH/2;
      }

      for (var i = 0; i < _blockChildren.Count; i++)
      {
        var child = _blockChildren[i];
        if (!Active(child)) continue;
        var childH = RealH(child);
        // Children are positioned by their centers, so half the child's height is added to the
        // running top edge.
        RealY(child, startY + childH/2d);
        startY += childH + _padY;
      }

      // Recursion into the children runs as a second pass, after every block child has its Y.
      for (var i = 0; i < _blockChildren.Count; i++)
      {
        var child = _blockChildren[i];
        if (Active(child)) ProcessYFor(child);
      }

      for (var i = 0; i < _fixedChildren.Count; i++)
      {
        var child = _fixedChildren[i];
        if (!Active(child)) continue;
        // Top-anchored fixed children measure Y down from the top edge and bottom-anchored ones
        // measure it up from the bottom edge; all others are offset from the center.
        if (child._anchor.IsTop())
        {
          RealY(child, -_realH/2d + RealH(child)/2d + child.Y);
        }
        else if (child._anchor.IsBottom())
        {
          RealY(child, _realH/2d - RealH(child)/2d - child.Y);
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
