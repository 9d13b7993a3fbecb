namespace library.item.libraryItem.skillData.skillData
{
    /// <summary>
    /// A skill that always works once learned; its parameters say how much.
    /// </summary>
    public class SkillDataPassive : SkillData
    {
    }
}
