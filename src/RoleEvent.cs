/// <summary>
/// Base event carrying only its RoleEventType, which RoleEventManager uses as the message id.
/// </summary>
public class RoleEvent
{
    public RoleEventType pEventType;

    public RoleEvent(RoleEventType varEventType)
    {
        pEventType = varEventType;
    }
}
