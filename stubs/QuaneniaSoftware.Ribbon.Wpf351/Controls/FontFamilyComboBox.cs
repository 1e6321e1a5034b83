// Stand-in for the control suite's font family combo box: tells whether a font family name is installed.
using System;
using System.Linq;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class FontFamilyComboBox : ComboBox
    {
        public static bool IsValidFontFamilyName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && Fonts.SystemFontFamilies.Any(family => string.Equals(family.Source, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
