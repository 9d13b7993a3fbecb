using utils.SimpleJSON;

namespace library.item.libraryItem.skillData.skillData
{
    /// <summary>
    /// A skill used in battle: each use spends one of the consumable ConsumableId. SkillType names
    /// the battle's skill (Kidd, Heal, DetectMines, Napalm).
    /// </summary>
    public class SkillDataActive : SkillData
    {
        public readonly int ConsumableId;
        public readonly string SkillType;

        public SkillDataActive(JSONNode node)
        {
            ConsumableId = node["consumableId"].AsInt;
            SkillType = node["skillType"].Value;
        }
    }
}
