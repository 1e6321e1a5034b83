/*
 * Draws one tick mark shape repeatedly around a circular scale. OnRender builds a single mark in a
 * rectangle at the zero-angle position to the right of the control center, placed by
 * ScalePlacement, and picks its geometry or image from TickMarkType. For each value that the
 * derived class returns from GetValues, it rotates that same mark about the control center by
 * CalculateAngle(value) and about the mark's own center by the normalized Angle. Derived types
 * supply only the values; shape, size and style come from the dependency properties registered in
 * the static constructor.
 */
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	[DesignTimeVisible(false)]
	public abstract class CircularTickMarkBase : CircularTickBase
	{
		/// <summary>
		/// Fill brush for geometry marks, shared with ScaleBase and defaulting to WhiteSmoke here.
		/// </summary>
		public static readonly DependencyProperty BackgroundProperty;

		public static readonly DependencyProperty GeometryProperty;

		public static readonly DependencyProperty ImageSourceProperty;

		/// <summary>
		/// Tangential thickness of the mark, centered on the zero-angle radius line; defaults to 1
		/// pixel.
		/// </summary>
		public static readonly DependencyProperty TickMarkAscentProperty;

		/// <summary>
		/// Radial length of the mark; defaults to 6 pixels.
		/// </summary>
		public static readonly DependencyProperty TickMarkExtentProperty;

		public static readonly DependencyProperty TickMarkTypeProperty;

		public Brush Background
		{
			get
			{
				return (Brush)GetValue(CircularTickMarkBase.BackgroundProperty);
			}
			set
			{
				SetValue(CircularTickMarkBase.BackgroundProperty, value);
			}
		}

		public Geometry Geometry
		{
			get
			{
				return (Geometry)GetValue(CircularTickMarkBase.GeometryProperty);
			}
			set
			{
				SetValue(CircularTickMarkBase.GeometryProperty, value);
			}
		}

		public ImageSource ImageSource
		{
			get
			{
				return (ImageSource)GetValue(CircularTickMarkBase.ImageSourceProperty);
			}
			set
			{
				SetValue(CircularTickMarkBase.ImageSourceProperty, value);
			}
		}

		public Unit TickMarkAscent
		{
			get
			{
				return (Unit)GetValue(CircularTickMarkBase.TickMarkAscentProperty);
			}
			set
			{
				SetValue(CircularTickMarkBase.TickMarkAscentProperty, value);
			}
		}

		public Unit TickMarkExtent
		{
			get
			{
				return (Unit)GetValue(CircularTickMarkBase.TickMarkExtentProperty);
			}
			set
			{
				SetValue(CircularTickMarkBase.TickMarkExtentProperty, value);
			}
		}

		public TickMarkType TickMarkType
		{
			get
			{
				return (TickMarkType)GetValue(CircularTickMarkBase.TickMarkTypeProperty);
			}
			set
			{
				SetValue(CircularTickMarkBase.TickMarkTypeProperty, value);
			}
		}

		/// <summary>
		/// OnRender calls this once per render; a null result draws no marks, but base rendering
		/// still runs.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		protected abstract DoubleCollection GetValues();

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		protected override void OnRender(DrawingContext drawingContext)
		{
			if (drawingContext == null)
			{
				throw new ArgumentNullException("drawingContext");
			}
			Point center = new Point(base.ActualWidth / 2, base.ActualHeight / 2);
			Pen pen = null;
			// A stroke is built only when a brush is set and the width is nonzero; otherwise
			// geometry marks are drawn with fill only. Image marks never use this pen.
			if (!(BorderBrush == null) && 0 != BorderWidth)
			{
				pen = new Pen();
				pen.Brush = BorderBrush;
				pen.DashStyle = BorderDashStyle;
				pen.Thickness = BorderWidth;
			}
			// Ascent, extent and scale offset are all converted to pixels with Radius as the
			// reference length.
			Unit tickMarkAscent = TickMarkAscent;
			double ascent = tickMarkAscent.GetPixels(base.Radius);
			Unit tickMarkExtent = TickMarkExtent;
			double extent = tickMarkExtent.GetPixels(base.Radius);
			Rect rectangle = Rect.Empty;
			Unit scaleOffset = ScaleOffset;
			double offset = scaleOffset.GetPixels(base.Radius);
			ScalePlacement scalePlacement = ScalePlacement;
			// Example with center X 100, Radius 100, ScaleBarExtent 10, extent 6 and offset 0:
			// Inside starts at 184 and ends at 190, the bar's inner edge; Overlay starts at 192,
			// centering the mark on the bar's middle at 195; Outside starts at 200. Inside
			// subtracts the offset, moving inward, while the other two add it. Any other placement
			// leaves the rectangle empty.
			switch (scalePlacement)
			{
				case ScalePlacement.Inside:
				{
					rectangle = new Rect(center.X + base.Radius - ScaleBarExtent - extent - offset, center.Y - ascent / 2, extent, ascent);
					break;
				}
				case ScalePlacement.Overlay:
				{
					rectangle = new Rect(center.X + base.Radius - ScaleBarExtent / 2 - extent / 2 + offset, center.Y - ascent / 2, extent, ascent);
					break;
				}
				case ScalePlacement.Outside:
				{
					rectangle = new Rect(center.X + base.Radius + offset, center.Y - ascent / 2, extent, ascent);
					break;
				}
			}
			// Pivot for the mark's own rotation, target for centering custom geometry, and anchor
			// for image marks.
			Point tickCenter = new Point(rectangle.Left + rectangle.Width / 2, rectangle.Top + rectangle.Height / 2);
			Geometry geometry = null;
			ImageSource imageSource = null;
			Transform transform = null;
			TickMarkType tickMarkType = TickMarkType;
			// Sword and triangle shapes get MarkPlacement.Outside only for an Outside scale;
			// Inside and Overlay both map to MarkPlacement.Inside.
			switch (tickMarkType)
			{
				case TickMarkType.Diamond:
				{
					geometry = GeometryHelper.GetDiamond(new DiamondMarkParams(rectangle));
					break;
				}
				case TickMarkType.Ellipse:
				{
					geometry = new EllipseGeometry(rectangle);
					break;
				}
				case TickMarkType.Rectangle:
				{
					geometry = new RectangleGeometry(rectangle);
					break;
				}
				case TickMarkType.RoundedRectangle:
				{
					// Corner radii are fixed at 2 pixels whatever the mark size.
					geometry = new RectangleGeometry(rectangle, 2, 2);
					break;
				}
				case TickMarkType.SwordBlunt:
				{
					geometry = GeometryHelper.GetSword(new SwordMarkParams(rectangle, MarkTipType.Blunt, (ScalePlacement == ScalePlacement.Outside ? MarkPlacement.Outside : MarkPlacement.Inside)));
					break;
				}
				case TickMarkType.SwordSharp:
				{
					geometry = GeometryHelper.GetSword(new SwordMarkParams(rectangle, MarkTipType.Sharp, (ScalePlacement == ScalePlacement.Outside ? MarkPlacement.Outside : MarkPlacement.Inside)));
					break;
				}
				case TickMarkType.TriangleBlunt:
				{
					geometry = GeometryHelper.GetTriangle(new TriangleMarkParams(rectangle, MarkTipType.Blunt, (ScalePlacement == ScalePlacement.Outside ? MarkPlacement.Outside : MarkPlacement.Inside)));
					break;
				}
				case TickMarkType.TriangleSharp:
				{
					geometry = GeometryHelper.GetTriangle(new TriangleMarkParams(rectangle, MarkTipType.Sharp, (ScalePlacement == ScalePlacement.Outside ? MarkPlacement.Outside : MarkPlacement.Inside)));
					break;
				}
				case TickMarkType.CustomImage:
				{
					// The image is later drawn at its own Width and Height, centered on
					// tickCenter, and is not scaled to the rectangle.
					imageSource = ImageSource;
					break;
				}
				case TickMarkType.CustomGeometry:
				{
					geometry = Geometry;
					if (geometry != null)
					{
						Rect bounds = geometry.Bounds;
						// The translation moves the center of the geometry's bounds onto
						// tickCenter. The scale, applied after it about tickCenter, stretches the
						// bounds to fill the rectangle. Example: bounds 0,0,10,10 with tickCenter
						// (187,100) gives a translation of (182,95), and a 6 by 1 rectangle gives
						// scales 0.6 and 0.1.
						double x = tickCenter.X - (bounds.Left + bounds.Width / 2);
						double y = tickCenter.Y - (bounds.Top + bounds.Height / 2);
						double scaleX = rectangle.Width / bounds.Width;
						double scaleY = rectangle.Height / bounds.Height;
						TransformGroup transformGroup = new TransformGroup();
						transformGroup.Children.Add(new TranslateTransform(x, y));
						transformGroup.Children.Add(new ScaleTransform(scaleX, scaleY, tickCenter.X, tickCenter.Y));
						transform = transformGroup;
					}
					break;
				}
			}
			// Normalized once, so every mark gets the same self-rotation.
			double tickAngle = AlgorithmHelper.NormalizeAngle(Angle);
			DoubleCollection values = GetValues();
			if (values != null)
			{
				foreach (double current in values)
				{
					double angle = CalculateAngle(current);
					// The outer push rotates about the control center to the value's angle. The
					// inner push rotates about tickCenter and so acts on the mark first. Each push
					// is popped in a finally block, which keeps the transform stack balanced if
					// drawing throws. The custom-geometry pop uses the same null check as its
					// push.
					drawingContext.PushTransform(new RotateTransform(angle, center.X, center.Y));
					try
					{
						drawingContext.PushTransform(new RotateTransform(tickAngle, tickCenter.X, tickCenter.Y));
						try
						{
							if (transform != null)
							{
								drawingContext.PushTransform(transform);
							}
							try
							{
								if (geometry != null)
								{
									// The shadow is drawn before the fill so that the mark paints
									// over it, and it is drawn only for geometry marks.
									if (HasDropShadow)
									{
										ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, angle + tickAngle);
									}
									// Geometry takes precedence; the image branch runs only when
									// no geometry was produced, as for CustomImage or for
									// CustomGeometry with a null Geometry.
									drawingContext.DrawGeometry(Background, pen, geometry);
								}
								else if (imageSource != null)
								{
									ImageDrawing imageDrawing = new ImageDrawing(imageSource, new Rect(tickCenter.X - imageSource.Width / 2, tickCenter.Y - imageSource.Height / 2, imageSource.Width, imageSource.Height));
									drawingContext.DrawDrawing(imageDrawing);
								}
							}
							finally
							{
								if (transform != null)
								{
									drawingContext.Pop();
								}
							}
						}
						finally
						{
							drawingContext.Pop();
						}
					}
					finally
					{
						drawingContext.Pop();
					}
				}
			}
			// Base rendering runs after all marks, so anything it draws appears above them.
			base.OnRender(drawingContext);
		}

		protected CircularTickMarkBase()
		{
		}

		/// <summary>
		/// Background and the three registered properties use AffectsRender, so changing any of
		/// them redraws the marks.
		/// </summary>
		static CircularTickMarkBase()
		{
			BackgroundProperty = ScaleBase.BackgroundProperty.AddOwner(typeof(CircularTickMarkBase), new FrameworkPropertyMetadata(Brushes.WhiteSmoke, FrameworkPropertyMetadataOptions.AffectsRender));
			// Geometry and ImageSource reuse CircularPointerNeedle's properties without new
			// metadata, so they keep that owner's defaults and options.
			GeometryProperty = CircularPointerNeedle.GeometryProperty.AddOwner(typeof(CircularTickMarkBase));
			ImageSourceProperty = CircularPointerNeedle.ImageSourceProperty.AddOwner(typeof(CircularTickMarkBase));
			TickMarkAscentProperty = DependencyProperty.Register(nameof(TickMarkAscent), typeof(Unit), typeof(CircularTickMarkBase), new FrameworkPropertyMetadata(Unit.Pixel(1), FrameworkPropertyMetadataOptions.AffectsRender));
			TickMarkExtentProperty = DependencyProperty.Register(nameof(TickMarkExtent), typeof(Unit), typeof(CircularTickMarkBase), new FrameworkPropertyMetadata(Unit.Pixel(6), FrameworkPropertyMetadataOptions.AffectsRender));
			TickMarkTypeProperty = DependencyProperty.Register(nameof(TickMarkType), typeof(TickMarkType), typeof(CircularTickMarkBase), new FrameworkPropertyMetadata(TickMarkType.Rectangle, FrameworkPropertyMetadataOptions.AffectsRender));
		}
	}
}
