// Stand-in for the control suite's ribbon font size box: picks or types a font size and executes its command with it.
using System;
using System.Globalization;
using System.Windows.Input;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class FontSizeComboBox : ValueComboBox<double>
    {
        public FontSizeComboBox()
        {
            IsEditable = true;
            // A typed size is applied on Enter, not completed to a listed one while typing.
            IsTextSearchEnabled = false;
            ItemsSource = new double[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 };
        }

        protected override ValueCommandParameter<double> CreateParameter()
        {
            return new DoubleValueCommandParameter();
        }

        /// <summary>A typed size is executed on Enter; text that is not a number is passed on as the conversion error.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key != Key.Enter)
                return;
            var parameter = new DoubleValueCommandParameter { Action = ValueCommandParameterAction.Executed };
            try
            {
                parameter.Value = double.Parse(Text, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                parameter.ConversionException = ex;
            }
            Execute(parameter);
            e.Handled = true;
        }
    }
}
