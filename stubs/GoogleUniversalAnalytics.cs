// Stand-in for the analytics service: a hit is printed, not sent.
using System;

public class GoogleUniversalAnalytics
{
    public void sendEventHit(string eventCategory, string eventAction, string eventLabel, int eventValue)
    {
        Console.WriteLine("analytics: " + eventCategory + " " + eventAction);
    }
}
