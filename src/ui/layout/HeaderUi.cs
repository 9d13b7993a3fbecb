using System.Collections.Generic;
using System.Linq;
using coregame.engine.mission;
using library.item.libraryItem.missionGoals;
using state;
using system.localization;
using ui.layout.utils;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout
{
    /// <summary>
    /// The band over the main pane: the player's level and resources outside a battle, the
    /// mission's goals before and during one.
    /// </summary>
    public static class HeaderUi
    {
        public static XObj Default()
        {
            // Each entry opens the window where more of it is had: the level the player's info,
            // gold the shop, rubies the ruby shop, food its purchase.
            var level = GameState.OfTypeId(6);
            return Band(
                X.Btn(new Prop<string>("res.playerlevel.header"), MWindow.PlayerInfo)
                    [Txt.HeaderPlayerLvl(level.NumValue.CastToT())],
                Resource(3, "res.gold.header", MWindow.Lawka),
                Resource(2, "res.gem.header", MWindow.RubyLawka),
                Resource(GameState.LibSettings.FoodTypeId, "res.food.header", () => MWindow.BuyFood()));
        }

        public static XObj MissionPreview(List<MissionGoal> goals)
        {
            return Band(goals.Select(g => Goal(g.AssetKey, (L) g.Count)).ToArray());
        }

        public static XObj CoregameHeader(List<MissionEntry> entries)
        {
            // Progress is live, so each goal counts up as the battle advances, e.g. "2/5".
            return Band(entries.Select(e => Goal(e.AssetKey, e.Progress.Map(p => L.Fixed(p + "/" + e.Count)))).ToArray());
        }

        /// <summary>
        /// A 96 high band at the top of the screen, the height the main panes leave free, at the
        /// footer's depth so that windows stay under both.
        /// </summary>
        private static XObj Band(params XObj[] cells)
        {
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000)[
                X.ImgSlicedFixed(new Prop<string>("ui.marginal.header.back"), null, U.Parent, 96, 0, 0, 0, 0,
                    Anchor.MiddleTop, 0, 0, 1)[
                    X.HDiv(U.Parent, U.Parent, null, 24, 24, 0, 0, 24, Anchor.Middle)[cells]]];
        }

        /// <summary>
        /// The icon opens the window; the amount counts towards a new value instead of jumping.
        /// </summary>
        private static XObj Resource(int typeId, string assetKey, UnityAction handler)
        {
            var shown = new AVar<int>(0);
            new Smoother(GameState.OfTypeId(typeId).NumValue, shown);
            return X.HDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 8, Anchor.LeftMiddle)[
                X.Btn(new Prop<string>(assetKey), handler),
                Txt.Header(shown.CastToT())];
        }

        private static XObj Goal(string assetKey, Prop<L> text)
        {
            return X.HDiv(null, U.Parent, null, 0, 0, 0, 0, 8, Anchor.Middle)[
                X.Img(new Prop<string>(assetKey)),
                Txt.HeaderMissionGoal(text)];
        }
    }
}
