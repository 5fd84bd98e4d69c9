// Stand-in for the Android API (Android.App) that the game's files call; desktop build only.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Marks the activity that Android starts. Metadata only: the desktop launcher (Launcher.cs)
    /// creates Activity1 itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        /// <summary>
        /// Called by Finish(). The game class registers its Exit here
        /// (Android.App.Activity.Finishing = Exit;), so that Finish() ends the game as on Android.
        /// Left null, Finish() only sets IsFinished.
        /// </summary>
        public static Action Finishing { get; set; }

        /// <summary>True once Finish() has been called.</summary>
        public bool IsFinished { get; private set; }

        /// <summary>The view last given to SetContentView; nothing draws it.</summary>
        public View ContentView { get; private set; }

        /// <summary>
        /// Run by SetContentView. Activity1 calls SetContentView after it has built the game (so the
        /// game's window exists) and before Run(): the launcher sets its TouchPanel switches here.
        /// </summary>
        public Action ContentViewSet { get; set; }

        /// <summary>
        /// Lets the launcher do the Android host's part: calls the protected OnCreate.
        /// </summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(View view)
        {
            ContentView = view;
            ContentViewSet?.Invoke();
        }

        public void Finish()
        {
            IsFinished = true;
            Finishing?.Invoke();
        }
    }

    public class Application : Context
    {
        /// <summary>
        /// The application context. StartActivity on it records the intent in StartedActivities.
        /// </summary>
        public static Context Context { get; } = new Application();
    }
}
