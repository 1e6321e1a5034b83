// Stand-in for the chart control's enumerations: gallery, axis label format, axis style and zoom settings.
using System;

namespace ChartFX.WPF
{
    public enum Gallery
    {
        Lines,
        Bar,
        Area
    }

    public enum AxisFormat
    {
        Number,
        DateTime
    }

    [Flags]
    public enum AxisStyles
    {
        None = 0,
        Outline = 1,
        Ticks = 2,
        Labels = 4,
        Area = 8,
        Grid = 16
    }

    [Flags]
    public enum ZoomStyle
    {
        None = 0,
        CurveFitting = 1,
        Smart = 2
    }

    [Flags]
    public enum ZoomMode
    {
        None = 0,
        Box = 1,
        XAxis = 2,
        YAxis = 4
    }

    public enum ZoomViewStyle
    {
        None,
        Animation
    }
}
