/*
 * Builds the two map screens as element trees. Stage lays out one button per stage on a shared
 * background. Region lays out the missions and refillable slots of one stage. Positions come from
 * each item's library X and Y. The buttons hand control to MMain or MWindow: an unlocked stage
 * opens its Region, and the Region's back button returns to the stage map. Both methods read
 * GameState while building, so the items shown are those present at build time.
 */
using System.Linq;
using state;
using state.items;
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
    public static class MapUi
    {
        public static XObj Stage()
        {
            // Every stage is listed, locked or not; the lock is checked only when the button is
            // clicked.
            var stages = GameState.ListAll<SStage>();
            XObj back;
            // The background image is captured through an assignment inside the call, so the stage
            // buttons below are attached to that image rather than to the container or the frame.
            var container = X.Div(U.Parent, U.Parent, null, 0, 0, 96, 160, Anchor.Middle).Add(
                back = X.Img(new Prop<string>("mission.map.back.stage")),
                X.ImgSliced(new Prop<string>("mission.map.frame"), null, U.Parent, U.Parent));
            
            stages.ForEach(s =>
            {
                // The stage's library X and Y are passed as the button's column and row.
                var column = s.LibItem.X;
                var row = s.LibItem.Y;
                
                back.Add(
                    X.BtnFixed(new Prop<string>(s.AssetKey()), () =>
                        {
                            // An unlocked stage opens its region map by type id; a locked one
                            // passes the stage itself to the restore window instead.
                            if (s.IsUnlocked())
                            {
                                MMain.RegionMap(s.TypeId);
                            }
                            else
                            {
                                MWindow.RestoreMap(s);
                            }
                        }, null, null, null, null, Anchor.Middle, column, row, 1, 1, null, true)
                    .Tag("stage_" + s.TypeId)
                    .Add(nodes: X.DivFixed(200, 40, null, Anchor.MiddleBottom, 0, -40, 0, 0, 0, 0, 1, 1).Add(nodes:
                        Txt.MapText(s.Name()))));
            });

            return container;
        }

        public static XObj Region(int stageId)
        {
            // Only missions of this stage that report IsAvailable get an icon, and a mission whose
            // NumValue is 1 also gets the check marker image.
            var list = GameState.ListAll<SMission>()
                .Where(m => m.LibItem.StageId == stageId && m.IsAvailable()).ToList();

            // Slots are kept only when their difficulty exceeds 1, so a slot at difficulty 1 gets
            // no node and one at 2 does.
            var slots = GameState.ListAll<SStageSlot>()
                .Where(m => m.LibItem.StageId == stageId && m.Difficulty.Get() > 1).ToList();

            // The stage supplies the region background key and the back button coordinates.
            var stage = GameState.OfTypeId<SStage>(stageId);

            var back = X.Div(U.Parent, U.Parent, null, 0, 0, 96, 160, Anchor.Middle).Add(nodes:
                X.Img(new Prop<string>(stage.GetRegionBack())).Add(
                X.Div(null, null, null, 0, 0, 0, 0, Anchor.Middle).Add(
                    list.Select(m =>
                        X.BtnFixed(new Prop<string>(m.AssetKey()), () => { MWindow.MissionPreview(m); }, null, null,
                                null, null, Anchor.Middle, m.LibItem.X, m.LibItem.Y, 1, 1, null, true)
                            .Tag("mission_icon_" + m.TypeId)
                            .Add(X.DivFixed(200, 40, null, Anchor.Middle, 0, -60, 0, 0, 0, 0, 1, 1).Add(nodes:
                                Txt.MapText(m.Name())), X.ImgFixed(new Prop<string>("mission.marker.check"),
                                new Prop<bool>(m.NumValue.Get() == 1), null, null, 0, 0, 0, 0, Anchor.RightBottom,
                                Anchor.Middle, 0, 0, 1, 1, 0, 1, null))
                    ).ToArray()),
                X.Div(null, null, null, 0, 0, 0, 0, Anchor.Middle).Add(
                    slots.Select(s =>
                    {
                        // Each slot gets two buttons with the same art and handler, chosen by the
                        // sign of SecondsToRefill. At -1 only the first condition holds. At 30
                        // only the second holds, together with the timer image showing
                        // TimeFormat.Format(30). Only the second button passes 0.5f, and the name
                        // label is added under both.
                        return X.DivFixed(null, null, null, Anchor.Middle, s.LibItem.X, s.LibItem.Y, 0, 0, 0, 0, 1, 1)
                            .Add(
                                X.Btn(new Prop<string>(s.AssetKey()),
                                    () => { MWindow.SlotPreview(s); }, s.SecondsToRefill.Map(v => v < 0)),
                                X.Btn(
                                    new Prop<string>(s.AssetKey()), () => { MWindow.SlotPreview(s); },
                                    s.SecondsToRefill.Map(v => v >= 0), null, 0, 0, 0, 0, Anchor.Middle, 0.5f),
                                X.ImgSliced(new Prop<string>("mission.slot.timer"), s.SecondsToRefill.Map(v => v >= 0),
                                    148,
                                    null, 30, 0, 0, 4).Add(nodes: Txt.AhoyAccent(
                                    s.SecondsToRefill.Map(v => L.Fixed(global::utils.lang.TimeFormat.Format(v))))),
                                X.DivFixed(200, 40, null, Anchor.Middle, 0, -60, 0, 0, 0, 0, 1, 1).Add(nodes:
                                    Txt.MapText(s.Name())));
                    }).ToArray())
                )).Add(
                    X.ImgSliced(new Prop<string>("mission.map.frame"), null, U.Parent, U.Parent), X.BtnFixed(new Prop<string>("ui.nav.map"),
                        MMain.StageMap, null, null, null, null, Anchor.Middle, stage.LibItem.BackBtnCoords.X,
                        stage.LibItem.BackBtnCoords.Y, 1, 2, null, true));

            return back;
        }
    }
}
