// Stand-in for com.unity3d.player.UnityPlayer, the Java side of the Unity player: it holds the
// current activity and passes UnitySendMessage calls from Java to the game's objects.
using android.app;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static Activity currentActivity = new Activity();

        /// <summary>
        /// Delivered on the next frame as GameObject.Find(gameObjectName).SendMessage(methodName, message).
        /// </summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Engine.SendMessageNextFrame(gameObjectName, methodName, message);
        }
    }
}
