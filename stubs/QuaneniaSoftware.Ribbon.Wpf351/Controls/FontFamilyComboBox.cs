// Stand-in for the control suite's font family combo box: executes its command with the picked family, and tells whether a font family name is installed.
using System;
using System.Linq;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class FontFamilyComboBox : ValueComboBox<FontFamily>
    {
        protected override ValueCommandParameter<FontFamily> CreateParameter()
        {
            return new FontFamilyValueCommandParameter();
        }

        public static bool IsValidFontFamilyName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && Fonts.SystemFontFamilies.Any(family => string.Equals(family.Source, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
