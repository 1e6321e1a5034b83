// Stand-in for the chart control's date/number conversion: dates are held on the axes as OLE automation dates.
using System;

namespace ChartFX.WPF
{
    public static class DataUnit
    {
        public static double DateToDouble(DateTime date)
        {
            return date.ToOADate();
        }

        public static DateTime DoubleToDate(double value)
        {
            return DateTime.FromOADate(value);
        }
    }
}
