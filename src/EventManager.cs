/*
 * Keeps one lazily created dispatcher per closed type T, mapping integer message ids to lists of
 * handlers. RegisterMessageHandler appends to the list for an id, and NotifyEvent calls that list
 * in registration order with the given payload. UnRegisterMessageHandler removes handlers by
 * delegate target rather than by method.
 */
using System.Collections.Generic;

public class EventManager<T>
{
    /// <summary>
    /// Static fields exist once per generic instantiation, so EventManager&lt;RoleEvent&gt; and
    /// EventManager&lt;int&gt; hold separate instances.
    /// </summary>
    private static EventManager<T> instance;

    private List<EventFuntion<T>> mDeletesHandler = new List<EventFuntion<T>>();
    private Dictionary<int, List<EventFuntion<T>>> mMessageHandlers = new Dictionary<int, List<EventFuntion<T>>>();

    public static EventManager<T> GetInstance()
    {
        if (instance == null)
        {
            instance = new EventManager<T>();
        }
        return instance;
    }

    public void NotifyEvent(int MessageID, T obj)
    {
        List<EventFuntion<T>> list = null;
        if (mMessageHandlers.TryGetValue(MessageID, out list))
        {
            // Null entries are skipped. Count is read on each pass, so a handler added to this id
            // during the call also runs.
            for (int i = 0; i < list.Count; i++)
            {
                EventFuntion<T> del = list[i];
                if (del == null)
                {
                    mDeletesHandler.Add(del);
                    continue;
                }
                del(obj);
            }
        }
        if (mDeletesHandler != null)
        {
            mDeletesHandler.Clear();
        }
    }

    public void RegisterMessageHandler(int command, EventFuntion<T> del)
    {
        List<EventFuntion<T>> list = null;
        if (!mMessageHandlers.TryGetValue(command, out list))
        {
            list = new List<EventFuntion<T>>();
            mMessageHandlers.Add(command, list);
        }

        // Duplicates are not checked, so registering the same delegate twice makes it run twice
        // per notify.
        list.Add(del);
    }

    public void UnRegisterMessageHandler(int command, EventFuntion<T> del)
    {
        List<EventFuntion<T>> list = null;
        if (mMessageHandlers.TryGetValue(command, out list))
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                EventFuntion<T> src = list[i];
                // Entries with a null Target, which includes delegates to static methods, are
                // dropped on every unregister call for this id.
                if ((src == null) || (src.Target == null))
                {
                    list.Remove(src);
                }
                else if ((del != null) && (src.Target == del.Target))
                {
                    // Matching is by Target only. The last-registered handler whose object equals
                    // del's object is removed and the search stops, even if its method differs
                    // from del's.
                    list.Remove(src);
                    return;
                }
            }
        }
    }

    public void UnRegisterAllMessageHandler()
    {
        if (mMessageHandlers != null)
        {
            mMessageHandlers.Clear();
        }
    }
}
