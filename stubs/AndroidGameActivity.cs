// Stand-in for MonoGame's Android-only parts (Microsoft.Xna.Framework.AndroidGameActivity and Game.Activity); desktop build only.
using Android.OS;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Game.Activity = this;
        }
    }
}

/// <summary>
/// Game.Activity as a C# 14 static extension property. It stays in the global namespace, so that
/// files without "using Microsoft.Xna.Framework" (AndroidProgrammaticAd.cs) still see it.
/// </summary>
public static class GameActivityExt
{
    public static Microsoft.Xna.Framework.AndroidGameActivity Activity;

    extension(Microsoft.Xna.Framework.Game)
    {
        public static Microsoft.Xna.Framework.AndroidGameActivity Activity
        {
            get => GameActivityExt.Activity;
            set => GameActivityExt.Activity = value;
        }
    }
}
