// Stand-in for the Android platform here (Android.OS): the main looper runs what is posted at once.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public object Get(string key) => Values.TryGetValue(key, out object value) ? value : null;

        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
    }

    public class Looper
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler
    {
        public Handler(Looper looper) { }

        /// <summary>
        /// Runs the action at once; Android queues it on the looper's thread instead.
        /// </summary>
        public bool Post(Action action)
        {
            action();
            return true;
        }
    }

    public enum BuildVersionCodes { Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}
