// Stand-in for MahApps.Metro: only the members this program calls. The watermark of a text box
// is drawn over it while the box is empty.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public static class TextboxHelper
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached(
            "Watermark", typeof(string), typeof(TextboxHelper), new PropertyMetadata(null, OnWatermarkChanged));

        public static string GetWatermark(DependencyObject element)
        {
            return (string)element.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject element, string value)
        {
            element.SetValue(WatermarkProperty, value);
        }

        private static void OnWatermarkChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var box = element as TextBox;
            // Any element other than a TextBox gets no watermark in this stub, and here the
            // watermark is a gray adorner drawn while the box is empty; MahApps shows the
            // watermark through its own control styles, including those for password boxes and
            // combo boxes.
            if (box == null)
                return;
            box.TextChanged -= Refresh;
            box.TextChanged += Refresh;
            box.Loaded -= Refresh;
            box.Loaded += Refresh;
            Refresh(box, null);
        }

        private static void Refresh(object sender, RoutedEventArgs e)
        {
            var box = (TextBox)sender;
            var layer = AdornerLayer.GetAdornerLayer(box);
            if (layer == null)
                return;
            foreach (var adorner in layer.GetAdorners(box) ?? new Adorner[0])
            {
                if (adorner is WatermarkAdorner)
                    layer.Remove(adorner);
            }
            if (string.IsNullOrEmpty(box.Text) && !string.IsNullOrEmpty(GetWatermark(box)))
                layer.Add(new WatermarkAdorner(box));
        }

        private sealed class WatermarkAdorner : Adorner
        {
            public WatermarkAdorner(TextBox box) : base(box)
            {
                IsHitTestVisible = false;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                var box = (TextBox)AdornedElement;
                var text = new FormattedText(GetWatermark(box), CultureInfo.CurrentUICulture, box.FlowDirection,
                    new Typeface(box.FontFamily, box.FontStyle, box.FontWeight, box.FontStretch), box.FontSize, Brushes.Gray,
                    VisualTreeHelper.GetDpi(box).PixelsPerDip);
                drawingContext.DrawText(text, new Point(box.Padding.Left + box.BorderThickness.Left + 2, box.Padding.Top + box.BorderThickness.Top));
            }
        }
    }
}
