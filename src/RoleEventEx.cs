/// <summary>
/// Role event that also carries a payload of type T, read by handlers that cast to it.
/// </summary>
public class RoleEventEx<T> : RoleEvent
{
    public T mData;

    public RoleEventEx(RoleEventType varEventType, T varData)
        : base(varEventType)
    {
        this.mData = varData;
    }
}
