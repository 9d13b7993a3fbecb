using System;
using Stubs;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    /// <summary>
    /// The layout rules, read off the renderer stand-in. A 1080 pixel wide screen is 720 layout
    /// units wide, so every unit is 1.5 pixels and the root's centre is at 540, 960.
    /// </summary>
    [Collection("Game")]
    public class LayoutTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with an empty root, a
        /// new device folder and a main camera.
        /// </summary>
        public LayoutTests()
        {
            New();
        }

        [Fact]
        public void ContentParentAndNumericSizesWithPadding()
        {
            // Worked: the content box is as wide as b, its widest numeric child, plus 5+5 padding:
            // 70 units or 105 px. It is as tall as 10 plus 10: 20 units or 30 px. So child sizes
            // are taken as the largest, not summed, and fill gets the inner 60 by 10 units, 90 by
            // 15 px.
            UiRoot.Add(new Box("content", U.Content, U.Content, pad: 5)
            [
                new Box("a", 40, 10),
                new Box("b", 60, 10),
                new Box("fill", U.Parent, U.Parent)
            ]);
            // inner takes the 100 by 50 parent less 10 of padding each way: 90 by 40 units, or 135
            // by 60 px.
            UiRoot.Add(new Box("numeric", 100, 50, pad: 5)[new Box("inner", U.Parent, U.Parent)]);
            // A content-sized box with no children measures 0 by 0.
            UiRoot.Add(new Box("empty", U.Content, U.Content));
            UiRoot.Update();

            Assert.Equal(105, RectOf("content").width);
            Assert.Equal(30, RectOf("content").height);
            Assert.Equal(90, RectOf("fill").width);
            Assert.Equal(15, RectOf("fill").height);
            Assert.Equal(150, RectOf("numeric").width);
            Assert.Equal(135, RectOf("inner").width);
            Assert.Equal(60, RectOf("inner").height);
            Assert.Equal(new[] {0f, 0f}, new[] {RectOf("empty").width, RectOf("empty").height});
        }

        [Fact]
        public void RowsAndColumnsShareOutLeftoverSpace()
        {
            // 300 wide, 100 taken and two gaps of 10: each filler gets 90.
            UiRoot.Add(new XHDiv(true, 300, 20, 0, 0, 0, 0, Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                Anchor.Middle, 10, "[HDiv]")
            [
                new Box("h1", 100, 20),
                new Box("h2", U.Parent, 20),
                new Box("h3", U.Parent, 20)
            ]);
            // Worked in pixels: the 450 px row is centred on 540, so h1 starts at 315 and is 150
            // wide. Each gap is 15 px, so h2 starts at 315+150+15 = 480 and h3 at 480+135+15 =
            // 630.
            UiRoot.Update();

            Assert.Equal(new[] {315f, 150f}, new[] {RectOf("h1").x, RectOf("h1").width});
            Assert.Equal(new[] {480f, 135f}, new[] {RectOf("h2").x, RectOf("h2").width});
            Assert.Equal(new[] {630f, 135f}, new[] {RectOf("h3").x, RectOf("h3").width});

            // Clearing the root removes the row's boxes, so RectOf, which expects exactly one node
            // per id, sees only the column's.
            New();
            // 300 high with padding 10 and 10, gaps of 4, 200 measured: each filler gets 36.
            UiRoot.Add(new XVDiv(true, 20, 300, 0, 0, 10, 10, Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                Anchor.Middle, 4, "[VDiv]")
            [
                new Box("v1", 20, 200),
                new Box("v2", 20, U.Parent),
                new Box("v3", 20, U.Parent)
            ]);
            // Worked: the 450 px column is centred on 960, so its top is 735, and padding moves v1
            // down 15 px to 750. v1 is 300 px tall and gaps are 6 px, so v2 starts at 1056 and v3
            // at 1056+54+6 = 1116.
            UiRoot.Update();

            Assert.Equal(new[] {750f, 300f}, new[] {RectOf("v1").y, RectOf("v1").height});
            Assert.Equal(new[] {1056f, 54f}, new[] {RectOf("v2").y, RectOf("v2").height});
            Assert.Equal(new[] {1116f, 54f}, new[] {RectOf("v3").y, RectOf("v3").height});
        }

        [Theory]
        [InlineData(Anchor.Middle, 435f)]
        [InlineData(Anchor.LeftMiddle, 375f)]
        public void GridFillsRowsAndAlignsTheShortLastRow(Anchor alignment, float lastRowLeft)
        {
            // Five cells of 60 x 40 in three columns with gaps 20 and 4: two rows, 220 x 84.
            var grid = new XGrid(true, U.Content, U.Content, 0, 0, 0, 0, Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                alignment, 3, 20, 4, 60, 40, "[Grid]");
            // Each cell fills its 60 by 40 slot, so five cells need two rows of three.
            for (var i = 0; i < 5; i++)
                grid.Add(new Box("cell" + i, U.Parent, U.Parent));
            // This fixed child is not counted as a cell: if it were a sixth, the last row would be
            // full and the Middle case would not move cell3 to 435.
            grid.Add(new Box("back", U.Parent, U.Parent, Layout.Fixed));
            UiRoot.Add(grid);
            UiRoot.Update();

            // Worked: 220 by 84 units is 330 by 126 px centred on 540, 960, so cell0 sits at 375,
            // 897. cell1 is 90+30 px further right at 495, and row two starts 60+6 px lower at
            // 963.
            Assert.Equal(375, RectOf("cell0").x);
            Assert.Equal(495, RectOf("cell1").x);
            Assert.Equal(897, RectOf("cell0").y);
            Assert.Equal(90, RectOf("cell0").width);
            // The last row holds cell3 and cell4, 140 units or 210 px wide. Centred in 330 px it
            // starts 60 px in, at 435; with LeftMiddle it starts at the grid's left edge, 375.
            Assert.Equal(lastRowLeft, RectOf("cell3").x);
            Assert.Equal(963, RectOf("cell3").y);
            // A fixed child takes the grid's size, not a cell's.
            Assert.Equal(new[] {330f, 126f}, new[] {RectOf("back").width, RectOf("back").height});
        }

        [Fact]
        public void FixedChildrenArePlacedByTheirAnchor()
        {
            // Each box is 90 by 60 px, offset 15 px horizontally and 30 px vertically from its
            // anchor.
            UiRoot.Add(new Box("rightTop", 60, 40, Layout.Fixed, Anchor.RightTop, x: 10, y: 20));
            UiRoot.Add(new Box("leftBottom", 60, 40, Layout.Fixed, Anchor.LeftBottom, x: 10, y: 20));
            UiRoot.Add(new Box("middle", 60, 40, Layout.Fixed, Anchor.Middle, x: 10, y: 20));
            UiRoot.Update();

            // Worked: offsets count inward from the anchored edges, so rightTop's left is
            // 1080-15-90 = 975 and its top is 30, and leftBottom's top is 1920-30-60 = 1830.
            // middle is centred at 495, 930, then moved 15 right and 30 down, to 510, 960.
            Assert.Equal(new[] {975f, 30f, 90f, 60f}, Edges(RectOf("rightTop")));
            Assert.Equal(new[] {15f, 1830f, 90f, 60f}, Edges(RectOf("leftBottom")));
            Assert.Equal(new[] {510f, 960f, 90f, 60f}, Edges(RectOf("middle")));
        }

        [Fact]
        public void ScrollStopsAtTheEdgeOfItsContent()
        {
            // A 200 x 100 pane over content 300 high, aligned to the top.
            UiRoot.Add(new XScroll(true, 200, 100, 0, 0, 0, 0, Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                Anchor.MiddleTop, "[Sb]")[new Box("content", 200, 300)]);
            UiRoot.Update();
            var pane = RectOf("[Sb]");
            Assert.Equal(pane.y, RectOf("content").y);

            // The pane spans 885 to 1035 px vertically, so both drags start inside it. This drag
            // goes up 800 px, well past the 300 px (200 units) of overflow, so the content must
            // stop with its bottom on the pane's bottom.
            Host.Drag(540, 1000, 540, 200);
            UiRoot.Update();
            var content = RectOf("content");
            Assert.Equal(pane.y + pane.height, content.y + content.height);

            // Dragging down 600 px, more than the 300 px scrolled, must stop with the content's
            // top back on the pane's top.
            Host.Drag(540, 900, 540, 1500);
            UiRoot.Update();
            Assert.Equal(pane.y, RectOf("content").y);
        }

        [Fact]
        public void RootKeepsDepthOrderAsDepthsChange()
        {
            var a = new Box("a", 10, 10, Layout.Fixed, z: 5);
            UiRoot.Add(a);
            UiRoot.Add(new Box("b", 10, 10, Layout.Fixed, z: 3));
            UiRoot.Add(new Box("c", 10, 10, Layout.Fixed, z: 5));
            UiRoot.Update();
            // b, with depth 3, draws first; a and c share depth 5 and keep the order they were
            // added in.
            Assert.Equal(new[] {"b", "a", "c"}, DrawOrder());

            // The depth is changed on a node already in the tree, and the order is checked only
            // after the next Update.
            a.Z = 1;
            UiRoot.Update();
            Assert.Equal(new[] {"a", "b", "c"}, DrawOrder());

            a.Z = 9;
            UiRoot.Update();
            Assert.Equal(new[] {"b", "c", "a"}, DrawOrder());
        }

        [Fact]
        public void VisibilityFollowsItsProp()
        {
            var show = new AVar<bool>(true);
            var box = new Box("outer", 10, 10, show: show)[new Box("inner", 5, 5)];
            UiRoot.Add(box);
            UiRoot.Update();
            Assert.Equal(new[] {"outer", "inner"}, DrawOrder());

            // Hiding the outer box also drops its child from the draw list, and showing it again
            // brings both back.
            show.Set(false);
            UiRoot.Update();
            Assert.Empty(DrawOrder());

            show.Set(true);
            UiRoot.Update();
            Assert.Equal(new[] {"outer", "inner"}, DrawOrder());

            // After Destroy the node stays gone even though show is still true.
            box.Destroy();
            UiRoot.Update();
            Assert.Empty(DrawOrder());
        }

        /// <summary>
        /// Lists a rectangle as x, y, width, height, the order the expected arrays in
        /// FixedChildrenArePlacedByTheirAnchor use.
        /// </summary>
        private static float[] Edges(UnityEngine.Rect rect)
        {
            return new[] {rect.x, rect.y, rect.width, rect.height};
        }
    }
}
