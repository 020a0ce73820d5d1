// Stand-in for the Android device the player runs on: the Unity activity, its window and views.
using UnityEngine;

namespace android.app
{
    public sealed class Activity
    {
        private readonly view.Window _window = new view.Window();

        /// <summary>This device has one thread, so the UI thread runs the action at once.</summary>
        public void runOnUiThread(AndroidJavaRunnable runnable) => runnable();

        public view.Window getWindow() => _window;
    }
}

namespace android.view
{
    public sealed class Window
    {
        private readonly View _decorView = new View();
        public View getDecorView() => _decorView;
    }

    public sealed class View
    {
        public View getRootView() => this;
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}
