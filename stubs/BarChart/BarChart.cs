// Stand-in for the third-party BarChart control (BarChart.BarChartView and BarModel): instead of
// drawing, the chart describes itself on the device screen, one line per bar: the legend, a bar
// of '#' scaled from MinimumValue to the largest value, and the caption unless it is hidden.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace BarChart
{
    public class BarModel
    {
        public float Value { get; set; }
        public string Legend { get; set; }
        public bool ValueCaptionHidden { get; set; }
        public string ValueCaption { get; set; }
    }

    public class BarChartView : View
    {
        const int Width = 40;

        public BarChartView(Context context) : base(context) { }

        public IEnumerable<BarModel> ItemsSource { get; set; }

        /// <summary>Where the bars start; when null, at 0 or at the smallest value if that is lower.</summary>
        public float? MinimumValue { get; set; }

        public Color LegendColor { get; set; }

        public override IEnumerable<string> Describe()
        {
            var bars = (ItemsSource ?? Enumerable.Empty<BarModel>()).Where(b => b != null).ToList();
            if (bars.Count == 0) yield break;
            var min = MinimumValue ?? Math.Min(0, bars.Min(b => b.Value));
            var span = bars.Max(b => b.Value) - min;
            var legend = bars.Max(b => (b.Legend ?? "").Length);
            foreach (var bar in bars)
            {
                var length = span <= 0 ? 0 : (int)Math.Round(Width * (bar.Value - min) / span);
                var line = (bar.Legend ?? "").PadRight(legend) + " " + new string('#', Math.Max(0, Math.Min(Width, length))).PadRight(Width);
                yield return (bar.ValueCaptionHidden ? line : line + " " + bar.ValueCaption).TrimEnd();
            }
        }
    }
}
