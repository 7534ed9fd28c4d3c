/// <summary>
/// Sent by EngineManager.DispatchEvent; key holds the key of the engine whose data changed.
/// </summary>
public class EngineInfoChangeEvent 
{
    public string key;
}
