// Stand-in for the Amplitude analytics SDK: sends nothing; records each event and user-property call for the host and tests to read.
using System.Collections.Generic;

public class Amplitude
{
    public class LoggedEvent
    {
        public string Name;
        public Dictionary<string, object> Properties;
    }

    private static Amplitude instance;

    public static Amplitude Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Amplitude();
            }
            return instance;
        }
    }

    // A fresh world (Host.Reset) starts with no events recorded.
    internal static void Reset()
    {
        instance = null;
    }

    // Every logEvent call, in order (Properties is null when none were given).
    public readonly List<LoggedEvent> Events = new List<LoggedEvent>();

    // Every setUserProperties call, in order.
    public readonly List<Dictionary<string, object>> UserProperties = new List<Dictionary<string, object>>();

    public void logEvent(string evt)
    {
        Events.Add(new LoggedEvent { Name = evt });
    }

    public void logEvent(string evt, IDictionary<string, object> properties)
    {
        Dictionary<string, object> copy = properties == null ? null : new Dictionary<string, object>(properties);
        Events.Add(new LoggedEvent { Name = evt, Properties = copy });
    }

    public void setUserProperties(IDictionary<string, object> properties)
    {
        UserProperties.Add(properties == null ? null : new Dictionary<string, object>(properties));
    }
}
