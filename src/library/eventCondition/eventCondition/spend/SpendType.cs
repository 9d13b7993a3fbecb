namespace library.eventCondition.eventCondition.spend
{
    /// <summary>
    /// Refillable is an item that refills by itself (food); Resource is any other.
    /// </summary>
    public enum SpendType
    {
        Resource,
        Refillable
    }
}
