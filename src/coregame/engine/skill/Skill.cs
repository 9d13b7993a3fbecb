using ui.x.prop;

namespace coregame.engine.skill
{
    /// <summary>
    /// A skill the hero brings into the mission, with the uses left (the footer's count).
    /// </summary>
    public class Skill
    {
        public readonly SkillType Type;
        public readonly AVar<int> Amount;

        public Skill(SkillType type, AVar<int> amount)
        {
            Type = type;
            Amount = amount;
        }
    }
}
