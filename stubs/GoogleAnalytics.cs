// Stand-in for Google Analytics: records and prints each event instead of sending it.
using System;
using System.Collections.Generic;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics instance = new GoogleAnalytics();
    public readonly List<string> events = new List<string>();

    public void LogEvent(string category, string action)
    {
        events.Add(category + " " + action);
        Console.WriteLine("analytics: " + category + " " + action);
    }
}
