// Stand-in for android.app.Activity, the Unity player's activity that the scripts reach through
// UnityPlayer.currentActivity. Only runOnUiThread is called; the player has one thread for the
// game and the "UI", so the runnable runs at once on the calling thread.
using UnityEngine;

namespace android.app
{
    public class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            if (runnable != null)
            {
                runnable();
            }
        }
    }
}
