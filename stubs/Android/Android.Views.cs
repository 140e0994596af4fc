// Stand-in for Mono.Android's Android.Views, Android.Widget, Android.Graphics.Point and Android.Net.Uri.
using System;
using Android.Content;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Fullscreen = 0x400
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 0x1,
        HideNavigation = 0x2,
        Fullscreen = 0x4,
        LayoutHideNavigation = 0x200,
        LayoutFullscreen = 0x400,
        ImmersiveSticky = 0x1000
    }

    public enum StatusBarVisibility
    {
        Visible = 0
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
        CenterHorizontal = 0x1,
        Bottom = 0x50
    }

    public class View
    {
        StatusBarVisibility _systemUiVisibility;
        ViewStates _visibility;

        public View(Context context) : this(context, null) { }

        internal View(Context context, string label) { Label = label ?? GetType().Name; }

        internal string Label { get; }

        public StatusBarVisibility SystemUiVisibility
        {
            get => _systemUiVisibility;
            set
            {
                // Unlike Android, where this call changes the system bars and the layout, the stub
                // only stores the flags and prints them when they change.
                if (value != _systemUiVisibility)
                    StandIn.Print("[android] " + Label + " system ui " + (SystemUiFlags)value);
                _systemUiVisibility = value;
            }
        }

        public ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (value != _visibility)
                    StandIn.Print("[android] " + Label + " " + value.ToString().ToLowerInvariant());
                _visibility = value;
            }
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }

        public System.Collections.Generic.List<View> Children { get; } = new System.Collections.Generic.List<View>();

        /// <summary>
        /// There is no layout and no parent check: Android throws when the child already has a
        /// parent, but this list takes the same view twice.
        /// </summary>
        public void AddView(View child) => Children.Add(child);

        public class LayoutParams
        {
            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }
            public int Height { get; }
        }
    }

    public class Window
    {
        readonly string _owner;

        internal Window(string owner)
        {
            _owner = owner;
            DecorView = new View(null, owner);
        }

        public View DecorView { get; }
        public WindowManagerFlags Flags { get; private set; }
        internal int BackgroundResource { get; private set; }

        public void AddFlags(WindowManagerFlags flags)
        {
            // The flags are only recorded and printed; nothing on screen changes as it would on
            // Android.
            if ((Flags | flags) != Flags)
                StandIn.Print("[android] " + _owner + " window flags " + (Flags | flags));
            Flags |= flags;
        }

        /// <summary>
        /// Only the id is kept; no drawable is loaded.
        /// </summary>
        public void SetBackgroundDrawableResource(int resId) => BackgroundResource = resId;
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display
    {
        public void GetRealSize(Android.Graphics.Point outSize)
        {
            outSize.X = StandIn.ScreenWidth;
            outSize.Y = StandIn.ScreenHeight;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}

namespace Android.Graphics
{
    public class Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string _text;

        Uri(string text) { _text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _text;
    }
}
