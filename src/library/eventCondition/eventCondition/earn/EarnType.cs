/*
 * Whether the item of an earn condition is a resource or a refillable.
 */
namespace library.eventCondition.eventCondition.earn
{
    public enum EarnType
    {
        Resource,
        Refillable
    }
}
