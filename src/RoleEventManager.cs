/// <summary>
/// Lazily created front for EventManager&lt;RoleEvent&gt; that lets callers use RoleEventType
/// instead of raw ids; each method casts the type to int and forwards. Handlers receive the base
/// RoleEvent and must cast to RoleEventEx&lt;T&gt; to read data.
/// </summary>
public class RoleEventManager
{
    private static RoleEventManager instance;

    public static RoleEventManager GetRoleEventInstance()
    {
        if (instance == null)
        {
            instance = new RoleEventManager();
        }
        return instance;
    }

    public void NotifyEvent(RoleEvent roleEvent)
    {
        // Logs through UnityEngine.Debug directly, so this line prints regardless of
        // GamePlayerConfig.MyDebug.
        UnityEngine.Debug.Log("Noti" + EventManager<RoleEvent>.GetInstance());
        EventManager<RoleEvent>.GetInstance().NotifyEvent((int) roleEvent.pEventType, roleEvent);
    }

    public void RegisterMessageHandler(RoleEventType eventType, EventFuntion<RoleEvent> del)
    {
        UnityEngine.Debug.Log("Res" + EventManager<RoleEvent>.GetInstance());
        EventManager<RoleEvent>.GetInstance().RegisterMessageHandler((int) eventType, del);
    }

    public void UnRegisterMessageHandler(RoleEventType eventType, EventFuntion<RoleEvent> del)
    {
        // As in EventManager, removal matches by the handler's target object.
        EventManager<RoleEvent>.GetInstance().UnRegisterMessageHandler((int) eventType, del);
    }

    public void UnRegisterAllMessageHandler()
    {
        EventManager<RoleEvent>.GetInstance().UnRegisterAllMessageHandler();
    }
}
