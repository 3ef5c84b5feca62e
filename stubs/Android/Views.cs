// Stand-in for the Android platform here (Android.Views, Android.Views.InputMethods): a view tree
// with ids, enabled state, visibility and focus, a window's flags, and the keyboard's state.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum WindowManagerFlags { NotTouchable = 16 }

    [Flags]
    public enum GravityFlags { Center = 17 }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }

    public class View
    {
        private static View Focused;

        public View(Context context) => Context = context;

        public Context Context { get; }
        public int Id { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public ViewStates Visibility { get; set; }
        public Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>
        /// This stub gives the context even for a detached view, unlike Android, which returns null
        /// until the view is attached to a window.
        /// </summary>
        public object WindowToken => Context;
        public bool IsFocused => Focused == this;

        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// This always succeeds and moves one focus shared by every view. Android returns false for
        /// a view that is not focusable or not visible.
        /// </summary>
        public bool RequestFocus()
        {
            Focused = this;
            return true;
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public virtual View FindViewById(int id) => Id == id ? this : null;

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
    }

    public class ViewGroup : View
    {
        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }
            public int Height { get; }
        }

        private readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => Children.Count;

        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;

        /// <summary>
        /// A child that already has a parent is added again here, whereas Android throws
        /// IllegalStateException.
        /// </summary>
        public void AddView(View child) => Children.Add(child);

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            Children.Add(child);
        }

        public void RemoveView(View child) => Children.Remove(child);

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (View child in Children)
            {
                View found = child.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager
    {
        internal static readonly InputMethodManager Device = new InputMethodManager();

        public bool KeyboardShown { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            KeyboardShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags)
        {
            KeyboardShown = false;
            return true;
        }
    }
}
