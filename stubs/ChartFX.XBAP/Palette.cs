// Stand-in for the chart control's palette: the colours handed to the series in turn.
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Media;

namespace ChartFX.WPF
{
    [ContentProperty("Colors")]
    public class Palette
    {
        public Palette()
        {
            Colors = new List<Color>();
        }

        public List<Color> Colors { get; private set; }

        internal Color GetColor(int index)
        {
            if (Colors.Count == 0)
                return System.Windows.Media.Colors.SteelBlue;
            return Colors[index % Colors.Count];
        }
    }
}
