// Stand-in for the Google Analytics plugin's component: each event is printed instead of sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        System.Console.WriteLine("Analytics: " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
    }
}
