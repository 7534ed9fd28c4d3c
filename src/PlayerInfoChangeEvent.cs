/// <summary>
/// Empty event type with no fields; the type alone identifies the notification.
/// </summary>
public class PlayerInfoChangeEvent 
{
    
}
