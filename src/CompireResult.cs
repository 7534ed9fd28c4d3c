/// <summary>
/// Three values, Greater, Less and Equal, numbered 0 to 2 in order.
/// </summary>
public enum CompireResult
{
    Greater,
    Less,
    Equal
}
