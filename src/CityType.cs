/// <summary>
/// Five values numbered 0 to 4, with Europe first and the default.
/// </summary>
public enum CityType
{
    Europe,
    Asian,
    Africa,
    Oceania,
    America
}
