// Stand-in for the Android host that starts the activity marked MainLauncher; desktop build only.
using System;
using Microsoft.Xna.Framework.Input.Touch;

/// <summary>
/// Does the Android host's part and no more: creates Activity1, calls its OnCreate(null) and lets
/// the mouse play the finger. Activity1 builds the game and calls Run(), which returns when the
/// window closes.
/// </summary>
internal static class Launcher
{
    [STAThread]
    private static void Main()
    {
        var activity = new AlsaNor.Activity1();
        activity.ContentViewSet = EnableMouseAsFinger;
        activity.PerformCreate(null);
    }

    /// <summary>
    /// TouchPanel's switches belong to the game's window, which exists only once Activity1 has
    /// built the game, so this runs when Activity1 sets its content view, just before Run().
    /// </summary>
    private static void EnableMouseAsFinger()
    {
        TouchPanel.EnableMouseTouchPoint = true;
        TouchPanel.EnableMouseGestures = true;
    }
}
