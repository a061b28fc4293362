// Stand-in for the Android platform (Mono.Android): Android.Graphics.Color, as the chart's
// LegendColor takes it.
namespace Android.Graphics
{
    public struct Color
    {
        public static Color Blue => new Color();
    }
}
