// Stand-in for the Android platform (Mono.Android): Android.Content. Context starts activities
// (through the activity stack kept by Android.App.Host); Intent names the activity to start and
// carries string extras.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public virtual void StartActivity(Intent intent) => Host.Start(intent);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent(Context packageContext, Type type) { ActivityType = type; }

        /// <summary>The activity class this intent starts.</summary>
        public Type ActivityType { get; }

        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
    }
}
