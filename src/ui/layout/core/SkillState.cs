using coregame.engine.skill;
using ui.x.prop;

namespace ui.layout.core
{
    /// <summary>
    /// A skill slot of the battle's footer: the skill and the uses left.
    /// </summary>
    public class SkillState
    {
        public readonly SkillType Type;
        public readonly AVar<int> Amount;

        public SkillState(SkillType type, int amount)
        {
            Type = type;
            Amount = new AVar<int>(amount);
        }
    }
}
