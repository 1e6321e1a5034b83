using System.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge;
using Xunit;

namespace ControlCenter.Tests.Gauge
{
    /// <summary>
    /// The angle rules that a circular pointer rests on: the angle of a dragged point around the centre
    /// (clockwise from the positive X axis, Y pointing down), the clockwise distance from the scale's
    /// start angle, and the point at an angle.
    /// </summary>
    public class AlgorithmHelperTests
    {
        [Theory]
        [InlineData(1, 0, 0)]
        [InlineData(1, 1, 45)]
        [InlineData(0, 1, 90)]
        [InlineData(-1, 1, 135)]
        [InlineData(-1, 0, 180)]
        [InlineData(-1, -1, 225)]
        [InlineData(0, -1, 270)]
        [InlineData(1, -1, 315)]
        public void GetAngle_MeasuresClockwiseFromTheXAxisInEveryQuadrant(double dx, double dy, double expected)
        {
            Point center = new Point(10, 20);
            Assert.Equal(expected, AlgorithmHelper.GetAngle(center, new Point(center.X + dx, center.Y + dy)), 9);
        }

        [Fact]
        public void GetAngleDifference_WrapsThroughZeroAndNormalizesBothAngles()
        {
            Assert.Equal(20, AlgorithmHelper.GetAngleDifference(350, 10), 9);
            Assert.Equal(340, AlgorithmHelper.GetAngleDifference(10, 350), 9);
            Assert.Equal(0, AlgorithmHelper.GetAngleDifference(-90, 270), 9);
            Assert.Equal(90, AlgorithmHelper.GetAngleDifference(135, 585), 9);
        }

        [Theory]
        [InlineData(30)]
        [InlineData(120)]
        [InlineData(200)]
        [InlineData(330)]
        public void GetPoint_IsTheInverseOfGetAngle(double angle)
        {
            Point center = new Point(50, 50);
            Point point = AlgorithmHelper.GetPoint(center, 40, angle);
            Assert.Equal(40, (point - center).Length, 9);
            Assert.Equal(AlgorithmHelper.NormalizeAngle(angle), AlgorithmHelper.GetAngle(center, point), 9);
        }
    }
}
