// Stand-in for the CardsView library (PanCardView), which NuGet does not serve here: a plain
// layout holding its items and template. Nothing is drawn.
using System.Collections;
using Xamarin.Forms;

namespace PanCardView
{
    public class CarouselView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselView));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate { get; set; }
    }
}

namespace PanCardView.Controls
{
    public class IndicatorsControl : StackLayout
    {
    }
}
