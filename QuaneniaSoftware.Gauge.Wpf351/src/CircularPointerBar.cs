using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a pointer implementation displayed as a bar and follows a circular track on scales.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CircularPointerBar : CircularPointerBase {

		/// <summary>
		/// Identifies the BarOrigin dependency property.
		/// </summary>
		public static readonly DependencyProperty BarOriginProperty =
			DependencyProperty.Register("BarOrigin", typeof(PointerBarOrigin), typeof(CircularPointerBar),
				new FrameworkPropertyMetadata(PointerBarOrigin.Minimum, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Initializes static members of the CircularPointerBar class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static CircularPointerBar() {
			PointerAscentProperty.OverrideMetadata(typeof(CircularPointerBar), new FrameworkPropertyMetadata(Unit.Pixel(5), FrameworkPropertyMetadataOptions.AffectsRender));
			PointerExtentProperty.OverrideMetadata(typeof(CircularPointerBar), new FrameworkPropertyMetadata(Unit.Pixel(10), FrameworkPropertyMetadataOptions.AffectsRender));
		}

		#region Properties

		/// <summary>
		/// Gets or sets where the BarPointer is to originate from if the ValueAngle is at its minimum.
		/// </summary>
		public PointerBarOrigin BarOrigin {
			get { return (PointerBarOrigin)GetValue(BarOriginProperty); }
			set { SetValue(BarOriginProperty, value); }
		}

		#endregion

		/// <summary>
		/// Represents the method that will handle the Render routed event.
		/// </summary>
		/// <param name="drawingContext">The drawing instructions for a specific element. This context is provided by the layout system.</param>
		protected override void OnRender(DrawingContext drawingContext) {
			if (drawingContext == null)
				throw new ArgumentNullException("drawingContext");

			// Get dimensions
			var valueAngle = ValueAngle;
			var center = new Point(ActualWidth / 2, ActualHeight / 2);
			var extent = PointerExtent.GetPixels(Radius);
			var offset = ScaleOffset.GetPixels(Radius);
			var placement = ScalePlacement;

			var radius = 0d;
			switch (placement) {
				case ScalePlacement.Inside:
					radius = Radius - ScaleBarExtent - offset;
					break;
				case ScalePlacement.Overlay:
					radius = Radius - ScaleBarExtent / 2 + extent / 2d + offset;
					break;
				default:
					radius = Radius + extent + offset;
					break;
			}

			if (radius <= 0d)
				return;

			// Determine the origin
			var origin = BarOrigin;
			if (origin == PointerBarOrigin.Zero) {
				if ((Maximum <= 0d) && (Minimum < 0d) && (!IsReversed))
					origin = PointerBarOrigin.Maximum;
				else if ((Maximum > 0d) && (Minimum >= 0d) && (IsReversed))
					origin = PointerBarOrigin.Minimum;
			}

			// Determine the angles
			var startAngle = AlgorithmHelper.NormalizeAngle(StartAngle);
			if ((IsReversed && (origin == PointerBarOrigin.Minimum)) || (!IsReversed && (origin == PointerBarOrigin.Maximum))) {
				valueAngle = SweepAngle - valueAngle;
				startAngle = AlgorithmHelper.NormalizeAngle(startAngle + SweepAngle - valueAngle);
			}
			else if (origin == PointerBarOrigin.Zero) {
				var zeroAngle = CalculateAngle(0d);
				if (valueAngle < zeroAngle) {
					startAngle = AlgorithmHelper.NormalizeAngle(startAngle + valueAngle);
					valueAngle = zeroAngle - valueAngle;
				}
				else {
					startAngle = AlgorithmHelper.NormalizeAngle(startAngle + zeroAngle);
					valueAngle -= zeroAngle;
				}
			}

			if (valueAngle <= 0d)
				return;

			// Prepare pen
			Pen pen;
			if ((BorderBrush != null) && (BorderWidth != 0d))
				pen = new Pen { Brush = BorderBrush, DashStyle = BorderDashStyle, Thickness = BorderWidth };
			else
				pen = null;

			// Create geometry
			var geometry = GeometryHelper.CreatePolarGeometry(new PolarGeometryArguments(center, radius, extent, startAngle, valueAngle));
			
			// Draw shadow
			if (HasDropShadow)
				ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2);

			// Draw background
			drawingContext.DrawGeometry(Background, pen, geometry);

			base.OnRender(drawingContext);
		}
	}
}
