// Stand-in for the control suite's ColorEditBox: a text box that edits a color as a name or #AARRGGBB.
using System;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Editors
{
    public class ColorEditBox : EditBoxBase<Color?>
    {
        protected override bool TryParse(string text, out Color? value)
        {
            value = null;
            if (string.IsNullOrWhiteSpace(text))
                return true;
            try
            {
                value = (Color)ColorConverter.ConvertFromString(text.Trim());
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
