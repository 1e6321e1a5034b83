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
        Outline = 1,
        Ticks = 2,
        Labels = 4,
        Area = 8
    }

    [Flags]
    public enum ZoomStyle
    {
        CurveFitting = 1,
        Smart = 2
    }

    [Flags]
    public enum ZoomMode
    {
        Box = 1,
        XAxis = 2,
        YAxis = 4
    }

    public enum ZoomViewStyle
    {
        Animation
    }
}
