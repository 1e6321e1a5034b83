/*
 * Converts between points and angles in degrees around a center, and builds arc band geometry for
 * the gauge. GetAngle and GetPoint are inverses, both measured from the positive X axis toward
 * positive Y. Both use the [0, 360) range that NormalizeAngle produces, and GetAngleDifference
 * measures the forward sweep between two such angles. Band shapes are described by parameter
 * objects, and GetArcPathGeometry builds them by calling their Build.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge {
	using System;
	using System.Windows;
	
	internal static class AlgorithmHelper {
		public const Double DEG_TO_RAD = 0.017453292519943295;
		public const Double RAD_TO_DEG = 57.29577951308232;
		
		/// <summary>
		/// Returns the direction from firstPoint to secondPoint in [0, 360). The signs of dx and dy
		/// pick the quadrant, and the arctangent of |dy/dx| gives the offset within it; for
		/// example, dx = -1 and dy = 1 gives 180 - 45 = 135. Identical points give 0.
		/// </summary>
		public static Double GetAngle(Point firstPoint, Point secondPoint) {
			Double dx = secondPoint.X - firstPoint.X;
			Double dy = secondPoint.Y - firstPoint.Y;
			
			if ((dx == 0)
				&& (dy == 0))
				return 0.0;
			
			if (dx == 0.0) {
				if (dy > 0)
					return 90.0;
				
				return 270.0;
			}
			
			if (dx < 0) {
				if (dy == 0.0)
					return 180.0;
				
				if (dy > 0)
					return 180.0 - Math.Atan(Math.Abs(dy / dx)) * RAD_TO_DEG;
				
				return 180.0 + Math.Atan(Math.Abs(dy / dx)) * RAD_TO_DEG;
			}
			
			if (dy == 0.0)
				return 0.0;
			
			if (dy < 0)
				return 360.0 - Math.Atan(Math.Abs(dy / dx)) * RAD_TO_DEG;
			
			return Math.Atan(Math.Abs(dy / dx)) * RAD_TO_DEG;
		}
		
		/// <summary>
		/// Both angles are normalized first, so the sweep wraps around: 350 to 10 gives 20, and 10
		/// to 350 gives 340. Equal angles give 0, never 360.
		/// </summary>
		public static Double GetAngleDifference(Double firstAngle, Double secondAngle) {
			firstAngle = NormalizeAngle(firstAngle);
			secondAngle = NormalizeAngle(secondAngle);
			
			if (firstAngle > secondAngle)
				return 360.0 - (firstAngle - secondAngle);
			
			if (firstAngle < secondAngle)
				return secondAngle - firstAngle;
			
			return 0.0;
		}
		
		/// <summary>
		/// Equals center plus radius times (cos, sin) of the normalized angle; each branch works
		/// from the angle reduced into its quadrant, so 135 gives (center.X - r·cos45, center.Y +
		/// r·sin45).
		/// </summary>
		public static Point GetPoint(Point center, Double radius, Double angle) {
			Point point = new Point(0.0, 0.0);
			angle = NormalizeAngle(angle);
			if (angle <= 90) {
				point.X = radius * Math.Cos(angle * DEG_TO_RAD) + center.X;
				point.Y = radius * Math.Sin(angle * DEG_TO_RAD) + center.Y;
			} else if (angle <= 180) {
				point.X = center.X - radius * Math.Cos((180 - angle) * DEG_TO_RAD);
				point.Y = radius * Math.Sin((180 - angle) * DEG_TO_RAD) + center.Y;
			} else if (angle <= 270) {
				point.X = center.X - radius * Math.Cos((angle - 180) * DEG_TO_RAD);
				point.Y = center.Y - radius * Math.Sin((angle - 180) * DEG_TO_RAD);
			} else {
				point.X = radius * Math.Cos((360 - angle) * DEG_TO_RAD) + center.X;
				point.Y = center.Y - radius * Math.Sin((360 - angle) * DEG_TO_RAD);
			}
			return point;
		}
		
		public static System.Windows.Media.Geometry GetArcPathGeometry(ShapeDefinition parameters) => parameters.Build();
		
		/// <summary>
		/// A band along an arc whose outer and inner radii change evenly from the start to the end angle.
		/// </summary>
		internal class VariableArcPathGeometryParameters : ShapeDefinition {
			readonly Point center;
			readonly Double startOuterRadius, startInnerRadius, endOuterRadius, endInnerRadius, startAngle, sweepAngle;
			
			public VariableArcPathGeometryParameters(Point center, Double startOuterRadius, Double startInnerRadius, Double endOuterRadius, Double endInnerRadius, Double startAngle, Double sweepAngle) {
				this.center = center;
				this.startOuterRadius = startOuterRadius;
				this.startInnerRadius = startInnerRadius;
				this.endOuterRadius = endOuterRadius;
				this.endInnerRadius = endInnerRadius;
				this.startAngle = startAngle;
				this.sweepAngle = sweepAngle;
			}
			
			internal override System.Windows.Media.Geometry Build() => Internal.ShapeBuilder.Band(center, startOuterRadius, startInnerRadius, endOuterRadius, endInnerRadius, startAngle, sweepAngle);
		}
		
		/// <summary>
		/// A band along an arc, <c>extent</c> wide inside <c>radius</c>.
		/// </summary>
		internal class ArcPathGeometryParameters : VariableArcPathGeometryParameters {
			/// <summary>
			/// Passing the same radii for both ends keeps the width constant: radius 100 with
			/// extent 20 keeps the inner edge at 80 along the whole arc.
			/// </summary>
			public ArcPathGeometryParameters(Point center, Double radius, Double extent, Double startAngle, Double sweepAngle)
				: base(center, radius, radius - extent, radius, radius - extent, startAngle, sweepAngle) {
			}
		}
		
		/// <summary>
		/// Adds or subtracts whole turns until the value lies in [0, 360), so -30 becomes 330 and
		/// 720 becomes 0.
		/// </summary>
		public static Double NormalizeAngle(Double value) {
			while (value < 0.0)
				value += 360.0;
			while (value >= 360.0)
				value -= 360.0;
			return value;
		}
	}
}
