// Stand-in for the namespaces that the game's files only import (Android, Java, Xamarin, System.Json, XNA GamerServices; no type of theirs is used); desktop build only.
// Each holds one placeholder type, so that its using line compiles. Each name is unique, because
// HandValue.HandNames.cs imports many of these namespaces at once; none takes a name the code uses
// (Color, Point, Rectangle, Game, Uri, String, Math, Exception, Object, Timer, Message, ...).

namespace Android.Util
{
    internal static class UtilPlaceholder
    {
    }
}

namespace Android.Telephony
{
    internal static class TelephonyPlaceholder
    {
    }
}

namespace Java.Security
{
    internal static class SecurityPlaceholder
    {
    }
}

namespace Java.Security.Spec
{
    internal static class SecuritySpecPlaceholder
    {
    }
}

namespace Android.Media
{
    internal static class MediaPlaceholder
    {
    }
}

namespace Android.Provider
{
    internal static class ProviderPlaceholder
    {
    }
}

namespace Java.IO
{
    internal static class JavaIOPlaceholder
    {
    }
}

namespace Android.Graphics
{
    internal static class GraphicsPlaceholder
    {
    }
}

namespace Android.Hardware
{
    internal static class HardwarePlaceholder
    {
    }
}

namespace System.Json
{
    internal static class JsonPlaceholder
    {
    }
}

namespace Android.Graphics.Drawables
{
    internal static class DrawablesPlaceholder
    {
    }
}

namespace Android.Nfc
{
    internal static class NfcPlaceholder
    {
    }
}

namespace Android.Support.V4.App
{
    internal static class SupportV4AppPlaceholder
    {
    }
}

namespace Android.Views.InputMethods
{
    internal static class InputMethodsPlaceholder
    {
    }
}

namespace Android.Preferences
{
    internal static class PreferencesPlaceholder
    {
    }
}

namespace Android.Gms.Ads.Reward
{
    internal static class AdsRewardPlaceholder
    {
    }
}

namespace Xamarin.Android.Game
{
    internal static class XamarinGamePlaceholder
    {
    }
}

namespace Java.Util
{
    internal static class JavaUtilPlaceholder
    {
    }
}

namespace Javax.Microedition.Khronos.Opengles
{
    internal static class OpenglesPlaceholder
    {
    }
}

namespace Java.Lang
{
    internal static class JavaLangPlaceholder
    {
    }
}

namespace Microsoft.Xna.Framework.GamerServices
{
    internal static class GamerServicesPlaceholder
    {
    }
}
