/*
 * Builds the bottom navigation bar: a row of buttons for team, quests, journal, clans, the stage
 * map and the village, plus a settings gear at the top right. The kind passed in decides which of
 * the map and village buttons gets a true condition. Those two handlers switch the main view, pop
 * the windows and pass the opposite kind to MFooter.Navigation.
 */
using state;
using system.localization;
using tutor.tag;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout
{
    public static class NavigationUi
    {
        /// <summary>
        /// The kind is compared only while building. InVillage makes the map button's condition
        /// true and the village button's false, and InMap reverses them. Any other kind makes both
        /// false.
        /// </summary>
        public static XObj NavPanel(NavigationKind kind)
        {
            // The team and journal buttons show the exclaim image under their marker properties.
            // The quest marker takes its image key from QuestMarker itself and shows it whenever
            // that key is non-null. The team, quests, map and village buttons carry string tags;
            // the journal and clans buttons carry none.
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000).Add(nodes:
            X.ImgSlicedFixed(new Prop<string>("ui.marginal.footer.back"), null, U.Parent, null, 0, 0, 0, 0,
                Anchor.MiddleBottom, 0, 0, 1).Add(nodes:
                X.HDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 22, Anchor.Middle).Add(
                    X.Btn(new Prop<string>("ui.nav.team"), MWindow.Team).Tag("team").Add(
                        X.ImgFixed(new Prop<string>("ui.marker.exclaim"), GameState.MarkerManager.HeroMarker, null,
                                null, 0, 0, 0, 0, Anchor.RightTop, Anchor.Middle, 0, 0, 1, 1),
                        X.ImgFixed(new Prop<string>("ui.area.button"), null, null, null, 0, 0, 0, 0,
                            Anchor.MiddleBottom, Anchor.Middle, 0, -8, 1, 1)
                            .Add(nodes: Txt.CollectionLevel(L.Nav.Team))),
                    X.Btn(new Prop<string>("ui.nav.quests"), MWindow.Quests).Tag("quests").Add(
                        X.ImgFixed(GameState.MarkerManager.QuestMarker,
                                GameState.MarkerManager.QuestMarker.Map(v => v != null), null, null, 0, 0, 0, 0,
                                Anchor.RightTop, Anchor.Middle, 0, 0, 1, 1)
                             , X.ImgFixed(new Prop<string>("ui.area.button"), null, null, null, 0, 0, 0, 0,
                            Anchor.MiddleBottom, Anchor.Middle, 0, -8, 1, 1)
                            .Add(nodes: Txt.CollectionLevel(L.Nav.Quests))
                    ),
                    X.Btn(new Prop<string>("ui.nav.shiplog"), MWindow.Journal).Add(X.ImgFixed(
                            new Prop<string>("ui.marker.exclaim"), GameState.MarkerManager.JournalMarker, null, null, 0,
                            0, 0, 0, Anchor.RightTop, Anchor.Middle, 0, 0, 1, 1),
                        X.ImgFixed(new Prop<string>("ui.area.button"), null, null, null, 0, 0,
                            0, 0, Anchor.MiddleBottom, Anchor.Middle, 0, -8, 1, 1)
                        .Add(nodes: Txt.CollectionLevel(L.Nav.Journal))),
                    X.Btn(new Prop<string>("ui.nav.clan"), () =>
                    {
                        // The clans button opens no view of its own: it pops every window and then
                        // shows the coming-soon notice.
                        MWindow.PopAll();
                        MWindow.Notify(L.Wnd.Title.Soon.Clans, L.Wnd.Soon.Clans);
                    }).Add(nodes: X.ImgFixed(new Prop<string>("ui.area.button"), null, null, null, 0, 0, 0, 0,
                            Anchor.MiddleBottom, Anchor.Middle, 0, -8, 1, 1)
                        .Add(nodes: Txt.CollectionLevel(L.Nav.Clans))),
                    X.Btn(new Prop<string>("ui.nav.map"), () =>
                        {
                            // Switches the main view to the stage map and pops all windows. It
                            // then passes InMap to MFooter.Navigation, the kind under which the
                            // village button's condition is the true one.
                            MMain.StageMap();
                            MWindow.PopAll();
                            MFooter.Navigation(NavigationKind.InMap);
                        }, new Prop<bool>(kind == NavigationKind.InVillage)).Tag("map")
                        .Add(nodes: X.ImgFixed(new Prop<string>("ui.area.button"), null, null, null, 0, 0, 0,
                                0, Anchor.MiddleBottom, Anchor.Middle, 0, -8, 1, 1)
                            .Add(nodes: Txt.CollectionLevel(L.Nav.Map))),
                    X.Btn(new Prop<string>("ui.nav.fort"), () =>
                        {
                            // Mirrors the map handler: it opens the village view, pops the windows
                            // and passes InVillage, the kind under which the map button's
                            // condition is true.
                            MMain.Village();
                            MWindow.PopAll();
                            MFooter.Navigation(NavigationKind.InVillage);
                        }, new Prop<bool>(kind == NavigationKind.InMap)).Tag("village")
                        .Add(nodes: X.ImgFixed(new Prop<string>("ui.area.button"), null, null, null, 0, 0, 0,
                                0, Anchor.MiddleBottom, Anchor.Middle, 0, -8, 1, 1)
                            .Add(nodes: Txt.CollectionLevel(L.Nav.Village)))))
                .Add(nodes: X.BtnFixed(new Prop<string>("ui.settings.gear.small"), MWindow.Config, null, null, null, null,
                    Anchor.RightTop, 12, -20))
            );
        }
    }
}
