// Stand-in for com.flurry.android.FlurryAgent, the analytics agent. Each call the scripts make
// prints the analytics call and its parameters; nothing is sent anywhere.
using android.app;
using java.util;
using UnityEngine;

namespace com.flurry.android
{
    public class FlurryAgent
    {
        public static void onStartSession(Activity activity, string apiKey)
        {
            Engine.Print("analytics: onStartSession " + apiKey);
        }

        public static void onEndSession(Activity activity)
        {
            Engine.Print("analytics: onEndSession");
        }

        public static void logEvent(string eventId, HashMap parameters)
        {
            Engine.Print("analytics: logEvent " + eventId + " " + (parameters == null ? "{}" : parameters.ToString()));
        }
    }
}
