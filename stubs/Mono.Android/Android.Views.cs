// Stand-in for the Android platform (Mono.Android): Android.Views. View (id, tag, click, lookup
// by id), ViewGroup and LayoutInflater, which builds views from the app's
// Resources/layout/<Name>.axml files beside the app assembly. Views describe themselves as
// lines of text so the device program can show a screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }

        public event EventHandler Click;

        /// <summary>Raises Click; false when nothing handles it.</summary>
        public bool PerformClick()
        {
            var click = Click;
            click?.Invoke(this, EventArgs.Empty);
            return click != null;
        }

        public View FindViewById(int id) => Tree().FirstOrDefault(v => v.Id == id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>Host: this view and the views inside it, depth first.</summary>
        public virtual IEnumerable<View> Tree() { yield return this; }

        /// <summary>Host: the view as lines of text on the device screen.</summary>
        public virtual IEnumerable<string> Describe() { yield break; }

        /// <summary>Host: the name of Id in the app's Resource.Id, or null.</summary>
        public string IdName => AppResources.Name(Context?.GetType().Assembly, "Id", Id);
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public void AddView(View child) => children.Add(child);

        public void RemoveAllViews() => children.Clear();

        public override IEnumerable<View> Tree() => base.Tree().Concat(children.SelectMany(c => c.Tree()));

        public override IEnumerable<string> Describe() => children.SelectMany(c => c.Describe());

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;

            public LayoutParams(int width, int height) { }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;

        internal LayoutInflater(Context context) { this.context = context; }

        /// <summary>
        /// Builds the layout with this Resource.Layout id: element name = widget class, android:id
        /// "@+id/x" = Resource.Id.x, android:text = Text. With a root, the views are added to it
        /// and the root is returned.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var app = context.GetType().Assembly;
            var name = AppResources.Name(app, "Layout", resource)
                ?? throw new ArgumentException($"no layout with id {resource} in {app.GetName().Name}'s Resource.Layout");
            var path = Path.Combine(Path.GetDirectoryName(app.Location), "Resources", "layout", name + ".axml");
            var view = Build(XDocument.Load(path).Root, name);
            if (root == null) return view;
            root.AddView(view);
            return root;
        }

        View Build(XElement element, string layout)
        {
            var widget = element.Name.LocalName;
            var type = new[] { "Android.Widget.", "Android.Views." }
                .Select(ns => typeof(View).Assembly.GetType(ns + widget))
                .FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t))
                ?? throw new InvalidOperationException($"layout {layout}: unknown view <{widget}>");
            var view = (View)Activator.CreateInstance(type, context);
            foreach (var attribute in element.Attributes().Where(a => a.Name.Namespace == android))
            {
                var value = attribute.Value;
                switch (attribute.Name.LocalName)
                {
                    case "id":
                        var id = value.Substring(value.IndexOf('/') + 1);
                        view.Id = AppResources.Value(context.GetType().Assembly, "Id", id)
                            ?? throw new InvalidOperationException($"layout {layout}: no Resource.Id.{id}");
                        break;
                    case "text" when view is TextView text: text.Text = value; break;
                    case "contentDescription": view.ContentDescription = value; break;
                    case "orientation" when view is LinearLayout linear:
                        linear.Orientation = value == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                        break;
                }
            }
            if (element.HasElements)
            {
                var group = view as ViewGroup ?? throw new InvalidOperationException($"layout {layout}: <{widget}> cannot hold views");
                foreach (var child in element.Elements()) group.AddView(Build(child, layout));
            }
            return view;
        }
    }
}
