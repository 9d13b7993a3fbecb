/*
 * The things a complete condition can name, parsed from "type" ignoring case.
 */
namespace library.eventCondition.eventCondition.complete
{
    public enum CompleteType
    {
        Mission,
        CollectionLevel,
        SkillUpgrade,
        HeroTierUpgrade,
        HeroLevel,
        Level
    }
}
