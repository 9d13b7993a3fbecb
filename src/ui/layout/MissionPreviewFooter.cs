/*
 * Builds a footer pane that shows the saved team as a row of five skill frames. Each frame shows
 * the hero's first skill, the count of the consumable that skill uses and the hero's portrait.
 * GetPane pads the stored team ids, and SkillNode turns each id into a frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem.skillData.skillData;
using state;
using state.assetkey;
using state.items;
using system.localization;
using system.storage;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout
{
    public static class MissionPreviewFooter
    {
        private static XObj SkillNode(int heroId)
        {
            // -1 is the padding id added by GetPane and yields the empty locked frame.
            if (heroId == -1)
            {
                return SkillFrame.Normal(null, null);
            }

            var hero = GameState.OfTypeId<SHero>(heroId);
            // Only the first skill is shown, so the hero needs at least one skill. Its skill data
            // must be SkillDataActive, or the cast throws InvalidCastException.
            var skill = hero.Skills[0];
            var sda = (SkillDataActive) skill.LibItem.SkillData;
            var consumable = GameState.OfTypeId(sda.ConsumableId);
           
            // The frame's click handler does nothing. The badge count is capped with Math.Min, so
            // 150 consumables display as 99.
            return SkillFrame
                .Normal(skill, () => { })
                .Add(
                    X.ImgFixed(new Prop<string>("coregame.ability.bar"), null, null, null, 0, 0, 0, 0,
                        Anchor.RightBottom, Anchor.Middle, -8, -8, 1, 1, 0, 3, null).Add(nodes:
                        Txt.SkillAmount((L) Math.Min(consumable.NumValue.Get(), 99))), 
                    X.DivFixed(0, 0, null, Anchor.MiddleTop, 0, 0, 0, 0, 0, 0, 3, 1).Add(nodes:
                        Frame.Small(hero.AssetKey(AssetSize.Small))));
        }
        
        public static XObj GetPane()
        {
            return X
                .Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000).Add(nodes:
                    X.ImgSlicedFixed(new Prop<string>("ui.marginal.footer.back"), null, U.Parent, null, 0, 0, 0, 0,
                            Anchor.MiddleBottom, 0, 0, 1)
                        .Add(nodes:
                            X.HDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 22, Anchor.Middle)[
                                LocalStorage.Team.Map(l =>
                                {
                                    // Copies the stored team and pads it with -1 up to five
                                    // entries, so [4, 7] becomes [4, 7, -1, -1, -1]; a team of
                                    // five or more is left unchanged.
                                    var result = new List<int>();
                                    l.ForEach(e => result.Add(e));
                                    for (var i = result.Count; i < 5; i++)
                                    {
                                        result.Add(-1);
                                    }

                                    return result;
                                }).Repeat(SkillNode)]));
        }
    }
}
