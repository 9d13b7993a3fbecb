/*
 * Classifies an Anchor by the edge it names and converts an offset from that edge into a
 * coordinate relative to the parent's center, with the left and top sides mapping to negative
 * values.
 */
namespace ui.q.types
{
    public static class AnchorExtensions
    {
        public static bool IsTop(this Anchor anchor)
        {
            return anchor == Anchor.LeftTop || anchor == Anchor.MiddleTop || anchor == Anchor.RightTop;
        }

        public static bool IsBottom(this Anchor anchor)
        {
            return anchor == Anchor.LeftBottom || anchor == Anchor.MiddleBottom || anchor == Anchor.RightBottom;
        }

        public static bool IsLeft(this Anchor anchor)
        {
            return anchor == Anchor.LeftBottom || anchor == Anchor.LeftMiddle || anchor == Anchor.LeftTop;
        }

        public static bool IsRight(this Anchor anchor)
        {
            return anchor == Anchor.RightBottom || anchor == Anchor.RightMiddle || anchor == Anchor.RightTop;
        }

        public static double CalcXCenterFixed(this Anchor anchor, double parentW, double childW, double x)
        {
            if (IsLeft(anchor))
            {
                // Example: parentW 720, childW 100, x 20 gives -360+20+50 = -290, which puts the
                // child's left edge 20 units inside the parent's left edge. A right anchor gives
                // 290, and middle anchors return x unchanged.
                return -parentW / 2 + x + childW / 2;
            }

            return IsRight(anchor) ? parentW / 2 - x - childW / 2 : x;
        }

        public static double CalcYCenterFixed(this Anchor anchor, double parentH, double childH, double y)
        {
            if (IsTop(anchor))
            {
                return -parentH / 2 + y + childH / 2;
            }

            return IsBottom(anchor) ? parentH / 2 - y - childH / 2 : y;
        }
    }
}
