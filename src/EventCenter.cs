/*
 * Keeps one multicast callback per game event: AddListener combines a handler into the event's
 * delegate, RemoveListener takes it back out, and Broadcast calls every handler held there, in the
 * order they were added.
 */
using System.Collections.Generic;

public delegate void CallBack();

public enum EGameEvent
{
    UIMAIN_GETMONRY,
    UIMAIN_TAB_NOSELECT
}

public static class EventCenter
{
    private static Dictionary<EGameEvent, CallBack> m_eventTable = new Dictionary<EGameEvent, CallBack>();

    public static void AddListener(EGameEvent eventType, CallBack handler)
    {
        CallBack callBack;
        m_eventTable.TryGetValue(eventType, out callBack);
        m_eventTable[eventType] = callBack + handler;
    }

    public static void RemoveListener(EGameEvent eventType, CallBack handler)
    {
        CallBack callBack;
        m_eventTable.TryGetValue(eventType, out callBack);
        // Removing the last handler leaves a null entry, which Broadcast skips; removing one never
        // added changes nothing.
        m_eventTable[eventType] = callBack - handler;
    }

    public static void Broadcast(EGameEvent eventType)
    {
        CallBack callBack;
        if (m_eventTable.TryGetValue(eventType, out callBack) && callBack != null)
        {
            callBack();
        }
    }
}
