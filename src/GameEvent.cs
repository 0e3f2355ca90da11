/*
 * Routes events by class name. Listeners register under a string, and dispatchEvent looks them up
 * by the runtime type name of the event object, so a listener for ItemCountChangeEvent must
 * register under exactly "ItemCountChangeEvent". Listeners are called synchronously in
 * registration order.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏事件，按类名派发
/// </summary>
public class GameEvent
{
}

public delegate void OnGameEvent(object sender, GameEvent evt);

/// <summary>
/// 道具数量变化
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public ItemID itemId;
    public int count;

    public ItemCountChangeEvent(ItemID itemIdVal, int countVal)
    {
        itemId = itemIdVal;
        count = countVal;
    }
}

/// <summary>
/// 事件派发：监听者按事件名登记，派发时按事件的类名找到监听者
/// </summary>
public static class GameEventDispatcher
{
    private static Dictionary<string, List<OnGameEvent>> listenerDic = new Dictionary<string, List<OnGameEvent>>();

    public static void addListener(string eventName, OnGameEvent listener)
    {
        List<OnGameEvent> list;
        if (!listenerDic.TryGetValue(eventName, out list))
        {
            list = new List<OnGameEvent>();
            listenerDic[eventName] = list;
        }
        // Duplicates are not checked, so adding the same listener twice calls it twice per event.
        list.Add(listener);
    }

    public static void removeListener(string eventName, OnGameEvent listener)
    {
        List<OnGameEvent> list;
        if (listenerDic.TryGetValue(eventName, out list))
        {
            // List.Remove drops only the first matching entry, so a listener added twice needs two
            // removals; empty lists stay in the dictionary.
            list.Remove(listener);
        }
    }

    public static void dispatchEvent(object sender, GameEvent evt)
    {
        List<OnGameEvent> list;
        if (listenerDic.TryGetValue(evt.GetType().Name, out list))
        {
            // Iterating over a copy lets listeners add or remove listeners during dispatch without
            // breaking the loop; those changes apply from the next dispatch.
            foreach (OnGameEvent listener in list.ToArray())
            {
                listener(sender, evt);
            }
        }
    }
}
