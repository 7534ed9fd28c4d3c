/// <summary>
/// Three values, Success, NotEnough and Lock, numbered 0 to 2.
/// </summary>
public enum BuildResult
{
    Success,
    NotEnough,
    Lock
}
