// Stand-in for the Amplitude analytics SDK: keeps the events and user properties it is given and,
// when logging is on, writes one line a call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Amplitude
{
    internal static Amplitude instance;
    public bool logging;
    public bool sessionEvents;
    public string apiKey;
    public readonly List<(string name, Dictionary<string, object> properties)> events = new List<(string, Dictionary<string, object>)>();
    public readonly Dictionary<string, object> userProperties = new Dictionary<string, object>();
    readonly string deviceId = System.Guid.NewGuid().ToString();

    public static Amplitude Instance => getInstance();

    public static Amplitude getInstance()
    {
        return instance ??= new Amplitude();
    }

    public void init(string apiKey) => this.apiKey = apiKey;
    public void trackSessionEvents(bool track) => sessionEvents = track;
    public string getDeviceId() => deviceId;

    public void logEvent(string name, Dictionary<string, object> properties = null)
    {
        events.Add((name, properties ?? new Dictionary<string, object>()));
        Log(name + " {" + string.Join(", ", events.Last().properties.Select(p => p.Key + ": " + p.Value)) + "}");
    }

    public void setUserProperty(string property, object value)
    {
        userProperties[property] = value;
        Log("set " + property + " = " + value);
    }

    public void addUserProperty(string property, int value)
    {
        userProperties[property] = (userProperties.TryGetValue(property, out object old) ? (int)old : 0) + value;
        Log("add " + property + " = " + userProperties[property]);
    }

    public void logRevenue(string productId, int quantity, double price) => logEvent("revenue", new Dictionary<string, object> { { "productId", productId }, { "quantity", quantity }, { "price", price } });

    void Log(string line)
    {
        if (logging)
        {
            Debug.Log("Amplitude: " + line);
        }
    }
}
