/// <summary>
/// Five values in declared order, from Bronze at 0 to Stars at 4.
/// </summary>
public enum DebrisQuality
{
    Bronze,
    Silver,
    Gold,
    Diamond,
    Stars
}
