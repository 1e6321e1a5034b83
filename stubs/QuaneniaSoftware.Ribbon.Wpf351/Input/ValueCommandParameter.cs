// Stand-in for the control suite's value command parameters: the value a ribbon value control executes or previews, and the value the handler reports back.
using System;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Input
{
    public enum ValueCommandParameterAction
    {
        Executed,
        Previewed,
        PreviewCanceled
    }

    public class ValueCommandParameter<T>
    {
        public ValueCommandParameterAction Action { get; set; }

        public T Value { get; set; }

        public T PreviewValue { get; set; }

        public T UpdatedValue { get; set; }

        public bool Handled { get; set; }
    }

    public class BrushValueCommandParameter : ValueCommandParameter<Brush>
    {
    }

    public class DoubleValueCommandParameter : ValueCommandParameter<double>
    {
        public Exception ConversionException { get; set; }
    }

    public class FontFamilyValueCommandParameter : ValueCommandParameter<FontFamily>
    {
    }
}
