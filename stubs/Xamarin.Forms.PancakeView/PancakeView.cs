// Stand-in for the Xamarin.Forms.PancakeView library, which NuGet does not serve here: plain
// holders for the properties that src/'s XAML sets. Nothing is drawn.
using System.Collections.Generic;

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public Color BackgroundGradientStartColor { get; set; }
        public Color BackgroundGradientEndColor { get; set; }
        public int BackgroundGradientAngle { get; set; }
        public GradientStopCollection BackgroundGradientStops { get; set; }
        public double CornerRadius { get; set; }
        public bool HasShadow { get; set; }
    }

    public class GradientStop
    {
        public Color Color { get; set; }
        public float Offset { get; set; }
    }

    public class GradientStopCollection : List<GradientStop>
    {
    }
}
