// Stand-in for the AppMetrica SDK's AppMetrica component: it records what it is given in
// AppMetrica.Recorded and sends nothing; the device id is a local one.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppMetrica : MonoBehaviour
{
    public sealed class Entry
    {
        public string Kind;
        public string Name;
        public IDictionary<string, object> Data;
        public string Stack;
    }

    public static readonly List<Entry> Recorded = new List<Entry>();

    private static AppMetrica _instance;

    public AppMetrica()
    {
        _instance = this;
    }

    /// <summary>
    /// The component added last, or one made on first use.
    /// </summary>
    public static AppMetrica Instance => _instance ?? new AppMetrica();

    public bool StatisticsSending { get; private set; } = true;

    public void SetStatisticsSending(bool enabled)
    {
        StatisticsSending = enabled;
    }

    public void RequestAppMetricaDeviceID(Action<string, string> callback)
    {
        callback("local-device", null);
    }

    public void ReportEvent(string name, IDictionary<string, object> data = null)
    {
        Recorded.Add(new Entry { Kind = "event", Name = name, Data = data });
    }

    public void ReportError(string message, string stack)
    {
        Recorded.Add(new Entry { Kind = "error", Name = message, Stack = stack });
    }

    internal static void Reset()
    {
        _instance = null;
        Recorded.Clear();
    }
}
