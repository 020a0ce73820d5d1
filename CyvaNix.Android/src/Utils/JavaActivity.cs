using System;
using UnityEngine;

namespace CyvaNix.Android.Utils
{
    /// <summary>
    /// Access to the current Unity activity and helpers to run work on the Android UI thread.
    /// </summary>
    internal static class JavaActivity
    {
        private const string JavaUnityPlayerClassName = "com.unity3d.player.UnityPlayer";

        /// <summary>
        /// Each read returns a new activity reference that the caller must dispose; the class
        /// handle is released before it returns.
        /// </summary>
        public static AndroidJavaObject UnityActivity
        {
            get
            {
                using var unityPlayer = new AndroidJavaClass(JavaUnityPlayerClassName);
                return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        public static AndroidJavaObject UnityRootView
        {
            get
            {
                // Intermediate references are released in reverse order; only the root view
                // reference goes back to the caller.
                using (AndroidJavaObject activityObject = UnityActivity)
                using (AndroidJavaObject window = activityObject.Call<AndroidJavaObject>("getWindow"))
                using (AndroidJavaObject decorView = window.Call<AndroidJavaObject>("getDecorView"))
                {
                    return decorView.Call<AndroidJavaObject>("getRootView");
                }
            }   
        }

        /// <summary>
        /// Posts asynchronously; the action runs later on the UI thread, not before this returns.
        /// </summary>
        public static void RunOnMainThread(Action action)
        {
            if (action is null)
            {
                return;
            }

            using (AndroidJavaObject activityObject = UnityActivity)
            {
                activityObject.Call("runOnUiThread", new AndroidJavaRunnable(action));
            }
        }

        public static void RunOnMainThread(Action<AndroidJavaObject> action)
        {
            if (action is null)
            {
                return;
            }

            // The activity reference is not disposed here; ownership passes to the runnable, which
            // disposes it after the action runs.
            AndroidJavaObject activityObject = UnityActivity;
            activityObject.Call("runOnUiThread", new AndroidJavaRunnable(() => 
            {
                using (activityObject)
                {
                    action.Invoke(activityObject);
                }
            }));
            // !!!
            // At some point of time, after runnable is executed on UI thread, AndroidJavaObject gets Disposed.
            // Therefore, after executing this Action, you can never try using AndroidJavaObject again!
            // !!!
        }
    }
}
