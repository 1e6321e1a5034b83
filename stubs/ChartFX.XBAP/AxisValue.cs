// Stand-in for the chart control's axis limit: a number that an axis also takes and gives as a date.
using System;
using System.Globalization;

namespace ChartFX.WPF
{
    public struct AxisValue
    {
        private readonly double _value;

        public AxisValue(double value)
        {
            _value = value;
        }

        public static implicit operator AxisValue(double value)
        {
            return new AxisValue(value);
        }

        public static implicit operator AxisValue(DateTime value)
        {
            return new AxisValue(DataUnit.DateToDouble(value));
        }

        public static implicit operator double(AxisValue value)
        {
            return value._value;
        }

        public static explicit operator DateTime(AxisValue value)
        {
            return DataUnit.DoubleToDate(value._value);
        }

        public override string ToString()
        {
            return _value.ToString(CultureInfo.CurrentCulture);
        }
    }
}
