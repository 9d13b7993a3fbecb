/*
 * Checks the reactive property types. Values derived with Map, AFunc, AList and MapAuto follow
 * their sources at once, and OnChange and MapAction callbacks fire exactly as recorded. An AWatch
 * only picks up its function's value on a BaseProp.Tick, and Repeat and MapNode rebuild UI
 * children when their prop changes. Most tests never touch the UI root; the last one calls
 * Scene.New itself before building nodes.
 */
using System.Collections.Generic;
using System.Linq;
using ui.x;
using ui.x.prop;
using ui.x.support;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    /// <summary>
    /// In the Game collection so it never runs in parallel with tests that use UiRoot and the
    /// static prop tick.
    /// </summary>
    [Collection("Game")]
    public class PropTests
    {
        [Fact]
        public void MapFollowsItsSourceAndMapActionFiresAtOnce()
        {
            var source = new AVar<int>(2);
            var doubled = source.Map(v => v * 2);
            var seen = new List<int>();
            // MapAction calls its action with the current value straight away, so seen gets 4
            // before any Set, then 10 after source becomes 5.
            doubled.MapAction(seen.Add);

            source.Set(5);

            Assert.Equal(10, doubled.Get());
            Assert.Equal(new[] {4, 10}, seen);
        }

        [Fact]
        public void OnChangeFiresOnlyOnAChange()
        {
            var value = new AVar<string>("a");
            var changes = new List<string>();
            value.OnChange((o, n) => changes.Add(o + ">" + n));

            // Setting an equal value fires nothing, so only the move from a to b is recorded, as
            // old and new value.
            value.Set("a");
            value.Set("b");
            value.Set("b");

            Assert.Equal(new[] {"a>b"}, changes);
        }

        [Fact]
        public void FunctionsAndListsRecomputeFromTheirProps()
        {
            var a = new AVar<int>(1);
            var b = new AVar<int>(10);
            var sum = AFunc<int>.Of(a, b, (x, y) => x + y);
            var all = AList<int>.Of(new List<Prop<int>> {a, b});
            // One empty string makes notEmpty false, and Not gives its inverse, true.
            var notEmpty = AFunc<bool>.Of(new AVar<string>("x"), new AVar<string>(""), (x, y) => x != "" && y != "");

            a.Set(2);
            b.Set(20);

            Assert.Equal(22, sum.Get());
            Assert.Equal(new[] {2, 20}, all.Get());
            Assert.False(notEmpty.Get());
            Assert.True(notEmpty.Not().Get());
        }

        [Fact]
        public void MapAutoSwitchesToTheNewInnerProp()
        {
            var first = new AVar<int>(1);
            var second = new AVar<int>(2);
            var pick = new AVar<int>(1);
            var picked = pick.MapAuto(p => p == 1 ? first : p == 2 ? second : null);

            // Once pick moves to 2, changes to first are no longer followed: picked shows second's
            // 2, then its 3.
            pick.Set(2);
            first.Set(100);
            Assert.Equal(2, picked.Get());
            second.Set(3);
            Assert.Equal(3, picked.Get());

            // 0 maps to null, and picked then reads the int default, 0.
            pick.Set(0);
            Assert.Equal(0, picked.Get());
        }

        [Fact]
        public void WatchIsPolledOnTick()
        {
            var counter = 0;
            // watched starts with 0, the counter's value when Watch is called.
            var watched = AWatch<int>.Watch(() => counter);

            counter = 7;
            Assert.Equal(0, watched.Get());
            // Only the tick reads the function again, so 7 shows after it and not before.
            BaseProp.Tick();
            Assert.Equal(7, watched.Get());
        }

        [Fact]
        public void RepeatAndMapNodeRebuildTheirChildren()
        {
            New();
            var rows = new AVar<List<string>>(null);
            var title = new AVar<string>("t1");
            // rows starts null, so the list box has no children yet, while title maps at once to a
            // t1 box.
            UiRoot.Add(new Box("list", U.Content, U.Content)[rows.Repeat(r => new Box(r, 10, 10))]);
            UiRoot.Add(new Box("title", U.Content, U.Content)[title.MapNode(t => new Box(t, 10, 10))]);
            UiRoot.Update();
            Assert.Equal(new[] {"list", "title", "t1"}, DrawOrder());

            rows.Set(new List<string> {"r1", "r2"});
            title.Set("t2");
            UiRoot.Update();
            // Where rebuilt children fall in the draw list is not what is checked here, so names
            // are sorted before comparing.
            Assert.Equal(new[] {"list", "r1", "r2", "t2", "title"}, DrawOrder().OrderBy(n => n).ToArray());

            // The new list replaces the old children: r1 and r2 are gone and only r3 remains.
            rows.Set(new List<string> {"r3"});
            UiRoot.Update();
            Assert.Equal(new[] {"list", "r3", "t2", "title"}, DrawOrder().OrderBy(n => n).ToArray());
        }
    }
}
