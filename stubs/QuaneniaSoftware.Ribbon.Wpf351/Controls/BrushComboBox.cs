// Stand-in for the control suite's ribbon colour picker: picks a brush from a palette and executes its command with it.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class BrushComboBox : ValueComboBox<Brush>
    {
        public BrushComboBox()
        {
            ItemsSource = new Brush[] { Brushes.Black, Brushes.White, Brushes.Gray, Brushes.Red, Brushes.Orange, Brushes.Yellow, Brushes.Green, Brushes.Blue, Brushes.Purple };
            var swatch = new FrameworkElementFactory(typeof(Rectangle));
            swatch.SetValue(FrameworkElement.WidthProperty, 32.0);
            swatch.SetValue(FrameworkElement.HeightProperty, 12.0);
            swatch.SetBinding(Shape.FillProperty, new System.Windows.Data.Binding());
            ItemTemplate = new DataTemplate { VisualTree = swatch };
        }

        protected override ValueCommandParameter<Brush> CreateParameter()
        {
            return new BrushValueCommandParameter();
        }
    }
}
