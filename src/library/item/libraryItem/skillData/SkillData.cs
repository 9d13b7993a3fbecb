using System;
using library.item.libraryItem.skillData.skillData;
using utils.SimpleJSON;

namespace library.item.libraryItem.skillData
{
    /// <summary>
    /// How a skill works, by "kind": "active" (used in battle, spending a consumable) or "passive".
    /// </summary>
    public abstract class SkillData
    {
        public static SkillData Of(JSONNode node)
        {
            switch (node["kind"].Value)
            {
                case "active":
                    return new SkillDataActive(node);
                case "passive":
                    return new SkillDataPassive();
                default:
                    throw new ArgumentException("Unknown skill data kind '" + node["kind"].Value + "'");
            }
        }
    }
}
