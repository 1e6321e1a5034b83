using System;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {
    internal static class DoubleHelper {
        private const double Epsilon = 2.220446049250313E-16;

        /// <summary>
        /// Determines whether a value is equal to another value, with a dynamically recalculated epsilon.
        /// Tolerance = (|x| + |y| + 10.0) * DBL_EPSILON
        /// </summary>
        /// <param name="val1">The first value.</param>
        /// <param name="val2">The second value.</param>
        /// <returns>
        /// true if the value is equal to another value; otherwise, false.
        /// </returns>
        public static bool AreClose(double val1, double val2) {
            if (val1 == val2) {
                return true;
            }
            double tolerance = ((Math.Abs(val1) + Math.Abs(val2)) + 10.0) * Epsilon;
            double difference = val1 - val2;
            return ((-tolerance < difference) && (tolerance > difference));
        }

        /// <summary>
        /// Determines whether a <see cref="Point"/> is equal to another <see cref="Point"/>,
        /// with a dynamically recalculated epsilon.
        /// Tolerance = (|x| + |y| + 10.0) * DBL_EPSILON
        /// </summary>
        /// <param name="point1">The first value.</param>
        /// <param name="point2">The second value.</param>
        /// <returns>
        /// true if the <see cref="Point"/> is equal to another <see cref="Point"/>; otherwise, false.
        /// </returns>
        public static bool AreClose(Point point1, Point point2) {
            if (AreClose(point1.X, point2.X)) {
                return AreClose(point1.Y, point2.Y);
            }
            return false;
        }

        /// <summary>
        /// Determines whether a <see cref="Size"/> is equal to another <see cref="Size"/>,
        /// with a dynamically recalculated epsilon.
        /// Tolerance = (|x| + |y| + 10.0) * DBL_EPSILON
        /// </summary>
        /// <param name="size1">The current <see cref="Size"/>.</param>
        /// <param name="size2">The <see cref="Size"/> to which to compare.</param>
        /// <returns>
        /// true if the <see cref="Size"/> is equal to another <see cref="Size"/>; otherwise, false.
        /// </returns>
        public static bool AreClose(Size size1, Size size2) {
            if (AreClose(size1.Width, size2.Width)) {
                return AreClose(size1.Height, size2.Height);
            }
            return false;
        }

        /// <summary>Compares two floating point doubles of extended precision (dynamically calculated epsilon).
        /// Tolerance = (|x| + |y| + 10.0) * DBL_EPSILON
        /// </summary>
        public static bool GreaterThan(double val1, double val2) {
            return ((val1 > val2) && !AreClose(val1, val2));
        }

        /// <summary>
        /// Evaluates if value1 is greater than or close (dynamically calculated epsilon) to value2.
        /// Tolerance = (|x| + |y| + 10.0) * DBL_EPSILON
        /// </summary>
        /// <param name="val1">The double to compare with epsilon.</param>
        /// <param name="val2">The double to compare to.</param>
        /// <returns>
        /// True if value1 is greater than or close to value2; false otherwise.
        /// </returns>
        public static bool GreaterThanOrClose(double val1, double val2) {
            return ((val1 > val2) || AreClose(val1, val2));
        }

        /// <summary>Compares two floating point doubles of extended precision (dynamically calculated epsilon).
        /// Tolerance = (|x| + |y| + 10.0) * DBL_EPSILON
        /// </summary>
        public static bool LessThan(double val1, double val2) {
            return ((val1 < val2) && !AreClose(val1, val2));
        }

        /// <summary>
        /// Evaluates if value1 is less than or close (dynamically calculated epsilon) to value2.
        /// Tolerance = (|x| + |y| + 10.0) * DBL_EPSILON
        /// </summary>
        /// <param name="val1">The double to compare with epsilon.</param>
        /// <param name="val2">The double to compare to.</param>
        /// <returns>
        /// True if value1 is less than or close to value2; false otherwise.
        /// </returns>
        public static bool LessThanOrClose(double val1, double val2) {
            return ((val1 < val2) || AreClose(val1, val2));
        }

    }
}
