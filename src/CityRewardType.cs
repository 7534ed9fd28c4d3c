/// <summary>
/// Five values, None at 0 (the default) through Time at 4.
/// </summary>
public enum CityRewardType
{
    None,
    Capacity,
    CapacityAddSpeed,
    MemoryKey,
    Time
}
