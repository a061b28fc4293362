// Stand-in for the Android platform (Mono.Android): Android.Widget, the widgets the app's layouts
// and code use, and the list adapter. Each widget describes itself as text: a TextView its text,
// an EditText "id: [text]", a button "[label]", a DatePicker "id: M/d/yyyy", a horizontal row
// its parts on one line, a ListView the rows its adapter builds. A Toast's text goes to
// Host.Toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Widgets here never measure or draw, unlike Android's; a horizontal LinearLayout or TableRow
    /// puts its children's lines on one line joined by two spaces.
    /// </summary>
    public enum Orientation { Horizontal, Vertical }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public override IEnumerable<string> Describe()
        {
            var lines = base.Describe().ToList();
            return Orientation == Orientation.Vertical || lines.Count == 0 ? lines : new List<string> { string.Join("  ", lines) };
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
    }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public string Text { get => text; set => text = value ?? ""; }
        public float TextSize { get; set; }

        public override IEnumerable<string> Describe() { yield return Text; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }

        public override IEnumerable<string> Describe() { yield return (IdName == null ? "" : IdName + ": ") + "[" + Text + "]"; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }

        public override IEnumerable<string> Describe() { yield return "[" + Text + "]"; }
    }

    public class ImageButton : View
    {
        public ImageButton(Context context) : base(context) { }

        public override IEnumerable<string> Describe() { yield return "[" + (ContentDescription ?? IdName) + "]"; }
    }

    /// <summary>Starts at today; Month is zero-based, as on Android.</summary>
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
            var today = DateTime.Today;
            UpdateDate(today.Year, today.Month - 1, today.Day);
        }

        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var date = new DateTime(year, month + 1, dayOfMonth);
            Year = date.Year; Month = date.Month - 1; DayOfMonth = date.Day;
        }

        public override IEnumerable<string> Describe() { yield return $"{IdName}: {Month + 1}/{DayOfMonth}/{Year}"; }
    }

    /// <summary>
    /// Children added with AddView are kept beside the adapter's rows, whereas Android's ListView
    /// refuses AddView with an UnsupportedOperationException.
    /// </summary>
    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context) { }

        public IListAdapter Adapter { get; set; }

        public override IEnumerable<string> Describe() => Adapter == null ? Enumerable.Empty<string>()
            : Enumerable.Range(0, Adapter.Count).SelectMany(i => Adapter.GetView(i, null, this).Describe());
    }

    public interface IListAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        /// <summary>
        /// Context and duration are ignored and Show only adds the text to Host.Toasts, whereas
        /// Android displays the toast for a short or long time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Android.App.Host.Toasts.Add(text);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }
}
