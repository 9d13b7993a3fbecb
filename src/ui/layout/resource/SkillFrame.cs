/*
 * Builds skill icons at three sizes. Each size falls back to a locked placeholder with a cap image
 * when no skill is given. A skill's NumValue drives the lock: zero shows the lock overlay, and in
 * Normal a positive value shows a clickable button instead.
 */
using state.assetkey;
using state.items;
using ui.layout.utils;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout.resource
{
    public static class SkillFrame
    {
        /// <summary>
        /// A null skill ignores the handler, so callers may pass null for both, as
        /// MissionPreviewFooter does.
        /// </summary>
        public static XObj Normal(SSkill skill, UnityAction handler)
        {
            if (skill == null)
            {
                return
                    X.Img(new Prop<string>("ui.frame.ability"), null, 2).Add(new XObj[]
                    {
                        X.Img(new Prop<string>("res.skill.cap.normal")),
                        X.Img(new Prop<string>("ui.lock.normal"), null, 2)
                    });
            }

            // For a skill, a button (NumValue > 0) and a locked image (NumValue == 0) are both
            // added with complementary conditions; a negative NumValue satisfies neither.
            return X
                .Div(U.Content, U.Content).Add(X.Btn(new Prop<string>("ui.frame.ability"), handler, skill.NumValue.Map(v => v > 0), null, 0, 0, 0, 0, Anchor.Middle, 1, 2, "[Btn]", false)
                        .Add(nodes: X.Img(new Prop<string>(skill.AssetKey()))),
                    X.Img(new Prop<string>("ui.frame.ability"), skill.NumValue.Map(v => v == 0), 2).Add(
                        X.Img(new Prop<string>(skill.AssetKey())), X.Img(new Prop<string>("ui.lock.normal"), null, 1)));
        }

        /// <summary>
        /// Works like Small but uses the smaller frame and the Smaller asset size. The skill icon
        /// is always shown, and the lock overlay is added only while NumValue is 0.
        /// </summary>
        public static XObj Smaller(SSkill skill)
        {
            if (skill == null)
            {
                return
                    X.Img(new Prop<string>("ui.frame.small"), null, 2).Add(new XObj[]
                    {
                        X.Img(new Prop<string>("res.skill.cap.smaller")),
                        X.Img(new Prop<string>("ui.lock.small"), null, 2)
                    });
            }

            return X.Img(new Prop<string>("ui.frame.small"), null, 2).WithTooltip(skill).Add(
                X.Img(new Prop<string>(skill.AssetKey(AssetSize.Smaller))),
                X.Img(new Prop<string>("ui.lock.small"), skill.NumValue.Map(v => v == 0), 1));
        }
        
        public static XObj Small(SSkill skill)
        {
            if (skill == null)
            {
                return
                    X.Img(new Prop<string>("ui.frame.small2"), null, 2).Add(new XObj[]
                    {
                        X.Img(new Prop<string>("res.skill.cap.small")),
                        X.Img(new Prop<string>("ui.lock.small"), null, 2)
                    });
            }

            // The lock overlay's condition is NumValue == 0, so a skill at 1 shows without it; the
            // tooltip stays attached in both cases.
            return X.Img(new Prop<string>("ui.frame.small2"), null, 2)
                .WithTooltip(skill)
                .Add(X.Img(new Prop<string>(skill.AssetKey(AssetSize.Small))),
                    X.Img(new Prop<string>("ui.lock.small"), skill.NumValue.Map(v => v == 0), 1));
        }
    }
}
