using System.Collections.Generic;
using coregame;
using coregame.renderer;
using state.items;
using ui.layout.resource;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.core
{
    /// <summary>
    /// The battle's skill bar: five slots, one per team hero's skill with the uses left; a tap
    /// hands the skill to the renderer, which feeds it to the engine on its next wait.
    /// </summary>
    public class CoreFooter
    {
        private readonly UiRenderer _renderer;
        private readonly List<SSkill> _skills;

        public CoreFooter(UiRenderer renderer, List<SSkill> skills)
        {
            _renderer = renderer;
            _skills = skills;
        }

        public XObj GetPane(ICoreEngine engine)
        {
            var slots = X.HDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 22, Anchor.Middle);
            for (var i = 0; i < 5; i++)
            {
                slots.Add(i < _skills.Count ? Slot(_skills[i], engine.Skills[i]) : SkillFrame.Normal(null, null));
            }
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000)[
                X.ImgSlicedFixed("ui.marginal.footer.back", null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 0, 1)[
                    slots
                ]
            ];
        }

        private XObj Slot(SSkill skill, SkillState state)
        {
            return X.Btn("ui.frame.ability", () => _renderer.UseSkillClick(state), z: 2)[
                X.Img(skill.AssetKey()),
                X.ImgFixed("coregame.ability.bar", anchor: Anchor.RightBottom, x: -8, y: -8, z: 3)[
                    Txt.SkillAmount(state.Amount.CastToT())
                ]
            ];
        }
    }
}
