/// <summary>
/// Three values, Building, Refresh and Time, numbered 0 to 2.
/// </summary>
public enum DebrisType
{
    Building,
    Refresh,
    Time
}
