// Stand-in for the chart control's annotation layer: elements pinned to axis values over the plot area.
using System.Collections.ObjectModel;
using System.Windows;

namespace ChartFX.WPF.Annotation
{
    public class Annotations
    {
        public static readonly DependencyProperty AttachXProperty = DependencyProperty.RegisterAttached(
            "AttachX", typeof(double), typeof(Annotations), new FrameworkPropertyMetadata(0d, OnAttachChanged));

        public static readonly DependencyProperty AttachYProperty = DependencyProperty.RegisterAttached(
            "AttachY", typeof(double), typeof(Annotations), new FrameworkPropertyMetadata(0d, OnAttachChanged));

        public Annotations()
        {
            Children = new ObservableCollection<UIElement>();
        }

        public ObservableCollection<UIElement> Children { get; private set; }

        public static void SetAttachX(UIElement element, double value)
        {
            element.SetValue(AttachXProperty, value);
        }

        public static double GetAttachX(UIElement element)
        {
            return (double)element.GetValue(AttachXProperty);
        }

        public static void SetAttachY(UIElement element, double value)
        {
            element.SetValue(AttachYProperty, value);
        }

        public static double GetAttachY(UIElement element)
        {
            return (double)element.GetValue(AttachYProperty);
        }

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The plot area places its annotation children during arrange.
            var element = d as UIElement;
            if (element != null && VisualTreeParent(element) != null)
                VisualTreeParent(element).InvalidateArrange();
        }

        private static UIElement VisualTreeParent(UIElement element)
        {
            return System.Windows.Media.VisualTreeHelper.GetParent(element) as UIElement;
        }
    }
}
