// Stand-in for the Android API (Android.Content, .PM, .Res, Android.Net, Android.OS, Android.Runtime) that the game's files call; desktop build only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>
        /// Every intent given to StartActivity, in order. Nothing is opened and nothing leaves
        /// this machine.
        /// </summary>
        public List<Intent> StartedActivities { get; } = new List<Intent>();

        public void StartActivity(Intent intent)
        {
            StartedActivities.Add(intent);
        }
    }

    public class Intent
    {
        public Intent(string action, global::Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }
        public global::Android.Net.Uri Data { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        SingleInstance = 3
    }

    public enum ScreenOrientation
    {
        SensorLandscape = 6
    }

    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        /// <summary>
        /// The bare file names in the folder under the output directory (the asset root), sorted;
        /// an empty array if the folder is missing.
        /// </summary>
        public string[] List(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, path ?? string.Empty);
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            return Directory.GetFiles(folder)
                .Select(Path.GetFileName)
                .OrderBy(name => name, StringComparer.Ordinal)
                .ToArray();
        }
    }
}

namespace Android.Net
{
    public sealed class Uri
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
