// Stand-in for the LocalNotification plugin: it keeps the ids scheduled.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public static readonly Dictionary<int, long> Scheduled = new Dictionary<int, long>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, string sound, bool soundOn, bool vibrate, bool lights, string bigIcon)
    {
        Debug.Log("LocalNotification.SendNotification " + id + " " + delay + " " + title);
        Scheduled[id] = delay;
    }

    public static void CancelNotification(int id)
    {
        Debug.Log("LocalNotification.CancelNotification " + id);
        Scheduled.Remove(id);
    }
}
