// Stand-in for the Android API (Android.Views, Android.Widget) that the game's files call; desktop build only.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Views
{
    /// <summary>
    /// A view that draws nothing. HandValue.HandNames.cs has "using static Android.Views.View", so this
    /// class keeps no nested types and no static members.
    /// </summary>
    public class View
    {
        public View(Context context)
        {
        }

        public ViewStates Visibility { get; set; } = ViewStates.Visible;
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        /// <summary>The views added so far.</summary>
        public IReadOnlyList<View> Children => children;

        /// <summary>
        /// Adds the view. A null view is ignored: on the desktop the game registers no View
        /// service, so Activity1 passes null here.
        /// </summary>
        public void AddView(View child)
        {
            if (child != null)
            {
                children.Add(child);
            }
        }
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 0x01,
        Bottom = 0x50
    }
}

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context)
            : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity)
        {
            Gravity = gravity;
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }
}
