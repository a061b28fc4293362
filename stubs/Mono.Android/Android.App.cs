// Stand-in for the Android platform (Mono.Android): Android.App. Activity (content views, start
// and finish) and ActivityAttribute; Host keeps the activity stack and is the hook the device
// program and the tests use to drive the app (not Android API).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
    }

    public class Activity : Context
    {
        readonly FrameLayout content;

        public Activity()
        {
            content = new FrameLayout(this);
            Title = Info?.Label ?? GetType().Name;
        }

        internal ActivityAttribute Info => GetType().GetCustomAttribute<ActivityAttribute>();

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        internal void Create() => OnCreate(null);

        public void SetContentView(int layoutResID)
        {
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, content);
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params) => content.AddView(view);

        public View FindViewById(int id) => content.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public virtual void Finish()
        {
            Host.Remove(this);
        }

        public virtual void OnBackPressed() => Finish();

        /// <summary>Host: every view on the screen, depth first.</summary>
        public IEnumerable<View> Views() => content.Tree();

        /// <summary>Host: the screen as text, the title first.</summary>
        public IEnumerable<string> Describe() => new[] { "== " + Title + " ==" }.Concat(content.Describe());
    }

    /// <summary>
    /// Host hooks, not Android API: the activity stack (bottom to top) and what the device
    /// program and the tests do on the top activity's screen. A view is named by its id name in
    /// the app's Resource.Id, or else by its label (a TextView's Text, another view's
    /// ContentDescription), compared ignoring case, buttons first.
    /// </summary>
    public static class Host
    {
        static readonly List<Activity> stack = new List<Activity>();

        public static Activity Top => stack.LastOrDefault();

        /// <summary>The toasts shown since the device last printed them.</summary>
        public static readonly List<string> Toasts = new List<string>();

        /// <summary>The activities an app shows on the launcher (MainLauncher = true).</summary>
        public static Type[] Launchers(Assembly app) => app.GetTypes()
            .Where(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
            .ToArray();

        public static Activity Launch(Type activity) => Launch(new Intent(null, activity));

        public static Activity Launch(Intent intent) { Start(intent); return Top; }

        /// <summary>Creates the activity, sets its Intent, puts it on top and calls OnCreate.
        /// NoHistory activities leave the stack as soon as another one starts.</summary>
        internal static void Start(Intent intent)
        {
            stack.RemoveAll(a => a.Info?.NoHistory == true);
            var activity = (Activity)Activator.CreateInstance(intent.ActivityType);
            activity.Intent = intent;
            stack.Add(activity);
            activity.Create();
        }

        internal static void Remove(Activity activity) => stack.Remove(activity);

        public static void Reset() { stack.Clear(); Toasts.Clear(); }

        public static void Back() => Top?.OnBackPressed();

        public static IList<string> Screen() => Top?.Describe().ToList() ?? new List<string>();

        public static string Label(View view) => view is TextView text ? text.Text : view.ContentDescription;

        /// <summary>The view on the top screen with this id name or label, or null.</summary>
        public static View Find(string idNameOrLabel)
        {
            var top = Top ?? throw new InvalidOperationException("no activity is open");
            var views = top.Views().ToList();
            var id = AppResources.Value(top.GetType().Assembly, "Id", idNameOrLabel);
            bool labelled(View v) => string.Equals(Label(v), idNameOrLabel, StringComparison.OrdinalIgnoreCase);
            return (id == null ? null : views.FirstOrDefault(v => v.Id == id))
                ?? views.FirstOrDefault(v => (v is Button || v is ImageButton) && labelled(v))
                ?? views.FirstOrDefault(labelled);
        }

        static T Find<T>(string idNameOrLabel) where T : View =>
            Find(idNameOrLabel) as T ?? throw new ArgumentException($"no {typeof(T).Name} '{idNameOrLabel}' on {Top.Title}");

        /// <summary>Taps the view; false when it has no click handler.</summary>
        public static bool Click(string idNameOrLabel) => Find<View>(idNameOrLabel).PerformClick();

        public static void TypeText(string idName, string text) => Find<EditText>(idName).Text = text;

        public static void SetDate(string idName, DateTime date) => Find<DatePicker>(idName).UpdateDate(date.Year, date.Month - 1, date.Day);
    }
}
