// Stand-in for the cf/x notification package's receiver base: a plain stand-in; in-process publish and subscribe.
using System.Collections.Generic;
using UnityEngine;

public class cfxNotificationIntegratedReceiver : MonoBehaviour
{
    static readonly Dictionary<string, List<cfxNotificationIntegratedReceiver>> subscribers = new Dictionary<string, List<cfxNotificationIntegratedReceiver>>();

    public void subscribeTo(string notificationName)
    {
        List<cfxNotificationIntegratedReceiver> list;
        if (!subscribers.TryGetValue(notificationName, out list)) subscribers[notificationName] = list = new List<cfxNotificationIntegratedReceiver>();
        if (!list.Contains(this)) list.Add(this);
    }

    /// Calls OnNotification at once on every live subscriber of that name; destroyed ones are dropped.
    public void sendNotification(string notificationName)
    {
        List<cfxNotificationIntegratedReceiver> list;
        if (!subscribers.TryGetValue(notificationName, out list)) return;
        list.RemoveAll(r => r == null);
        foreach (cfxNotificationIntegratedReceiver r in list.ToArray())
        {
            if (r != null) r.OnNotification(notificationName);
        }
    }

    public virtual void OnNotification(string notificationName)
    {
    }
}
