/*
 * Draws the bar-style pointer of a linear gauge, with all of its output produced in OnRender.
 * OnRender takes the pixel extent of the pointer value and the scale measurements from the base
 * class. It builds one rectangle that starts at the minimum, maximum or zero end of the scale bar
 * and runs toward the value, then sets the rectangle's position across the scale from the
 * placement and offset. The rectangle is then turned into the geometry chosen by BarType and drawn
 * with an optional drop shadow and border pen, before the base class renders on top. The two
 * properties declared here and the two overridden defaults use AffectsRender, so changing any of
 * them causes a fresh render.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using System;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
    /// <summary>	
    /// Represents an extent <see cref="PointerBase"/> which displays a bar within a linear gauge.	
    /// </summary>	
    [
        DesignTimeVisible(false)
    ]
    public class LinearPointerBar : LinearPointerBase
    {
        /// <summary>	
        /// Identifies the <see cref="BarOrigin"/> dependency property. This field is readonly.	
        /// </summary>	
        public static readonly DependencyProperty BarOriginProperty = CircularPointerBar.BarOriginProperty.AddOwner(typeof(LinearPointerBar), new FrameworkPropertyMetadata(PointerBarOrigin.Minimum, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>	
        /// Identifies the <see cref="BarType"/> dependency property. This field is readonly.	
        /// </summary>	
        public static readonly DependencyProperty BarTypeProperty = DependencyProperty.Register("BarType", typeof(PointerBarType), typeof(LinearPointerBar), new FrameworkPropertyMetadata(PointerBarType.Rectangle, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Initializes the <see cref="LinearPointerBar"/> class.
        /// </summary>
        [
            SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")
        ]
        static LinearPointerBar() 
        {
            // Register DependencyProperty defaults
            PointerAscentProperty.OverrideMetadata(typeof(LinearPointerBar), new FrameworkPropertyMetadata(Unit.Pixel(10.0), FrameworkPropertyMetadataOptions.AffectsRender));
            // Together with the line above, this gives this class a 10 pixel default for both
            // values. In OnRender, PointerAscent becomes the bar's thickness across the scale, and
            // PointerExtent becomes the bulb radius and the segment length.
            PointerExtentProperty.OverrideMetadata(typeof(LinearPointerBar), new FrameworkPropertyMetadata(Unit.Pixel(10.0), FrameworkPropertyMetadataOptions.AffectsRender));
        }
        
        /// <summary>	
        /// Gets the origin of the bar.	
        /// </summary>	
        /// <remarks>	
        /// <para>	
        /// When this property is set to PointerBarOrigin.Minimum, the bar will be drawn
		/// only between the pointer value and the Minimum value of the Gauge.  However, when
		/// this value is set to PointerBarOrigin.Zero, the bar will be drawn between the pointer value
		/// and zero.
        /// </para>	
        /// </remarks>	
        public PointerBarOrigin BarOrigin
        {
            // BarOriginProperty comes from CircularPointerBar through AddOwner, so both pointer
            // kinds share one property identifier; for this class the default is Minimum.
            get { return (PointerBarOrigin)GetValue(BarOriginProperty); }
            set { SetValue(BarOriginProperty, value); }
        }
        
        /// <summary>	
        /// Gets the type of the bar.	
        /// </summary>	
        public PointerBarType BarType
        {
            // Defaults to Rectangle; OnRender draws nothing of its own for a value its shape
            // switch does not handle.
            get { return (PointerBarType)GetValue(BarTypeProperty); }
            set { SetValue(BarTypeProperty, value); }
        }

		/// <summary>	
		/// Render content.	
		/// </summary>	
		/// <param name="drawingContext">The drawing instructions for a specific element.</param>	
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override void OnRender(DrawingContext drawingContext) 
		{
			// A null context is rejected before any measurement, because every branch below draws
			// into it.
			if (null == drawingContext)
				throw new ArgumentNullException("drawingContext");

			// Get the logical pointer value
			double pointerValue = this.ValueExtent;

			// Get the center of the gauge
        	Point centerPoint = new Point(this.ActualWidth / 2, this.ActualHeight / 2);

			// Determine whether the bar grows from the far end of the scale
			bool isReversed = false;
			// When the local isReversed is true, the bar is anchored at the right end of the scale
			// bar (horizontal) or the top end (vertical), instead of the left or bottom end. It is
			// set when the scale is reversed and the origin is Minimum, or when the scale is not
			// reversed and the origin is Maximum. With origin Zero it starts false, and only the
			// one-sided range checks below can set it.
			if (this.IsReversed)
			{
				if (PointerBarOrigin.Minimum == this.BarOrigin)
					isReversed = true;
			}
			else if (PointerBarOrigin.Maximum == this.BarOrigin)
			{
				isReversed = true;
			}

			double barExtent, barAscent, pointerAscent;
			// Declared outside the orientation switch because the bulb and segment shapes still
			// use it afterwards; it stays 0, and barRect stays empty, if Orientation matches
			// neither case.
			double pointerExtent = 0;
			Rect barRect = new Rect();
			switch (this.Orientation)
			{
				case Orientation.Horizontal:
        
					// Get measurements given current rendering state
        			barExtent = this.ScaleBarExtent;
        			// ScaleBarExtent is used as the scale bar's length along X and ScaleBarAscent
        			// as its thickness; lengths along the scale resolve against the width and
        			// thicknesses across it against the height.
        			barAscent = this.ScaleBarAscent;
        			pointerExtent = this.PointerExtent.GetPixels(this.ActualWidth);
        			pointerAscent = this.PointerAscent.GetPixels(this.ActualHeight);
					// The scale bar is centred in the control, so this is its left end, the
					// default anchor for the bar.
					barRect.X = centerPoint.X - barExtent / 2;

					// Get the X position from which the bar originates
					if (PointerBarOrigin.Zero == this.BarOrigin)
					{
						// When the range does not span zero, the bar starts at whichever end is
						// nearer zero. These two cases put that end on the right, so they reuse
						// the right-anchored path below; the other one-sided cases keep the left
						// anchor.
						if (this.Maximum <= 0 && this.Minimum < 0 && !this.IsReversed)
						{
							isReversed = true;
						}
						else if (this.Maximum > 0 && this.Minimum >= 0 && this.IsReversed)
						{
							isReversed = true;
						}
						else if (this.Minimum < 0 && this.Maximum > 0)
						{
							// For a range that spans zero, each branch turns ValueExtent into the
							// distance between zero and the value, and moves X to the left edge of
							// that span. isReversed stays false here, so the right-anchored block
							// below does not run; a Value of exactly 0 gives a zero-length bar.
							if (0 == this.Value)
							{
								pointerValue = 0;
							}
							else if (this.Value < 0 && this.IsReversed)
							{
								// On a reversed scale, zero lies
								// barExtent*Maximum/(Maximum-Minimum) from the left end, and X
								// below is exactly that point. Negative values extend rightward
								// from it, and positive values (next branch) extend leftward, so X
								// is shifted back by the length.
								pointerValue = -(barExtent * (this.Maximum / (this.Maximum - this.Minimum)) - pointerValue);
								barRect.X = centerPoint.X + barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum));
							}
							else if (this.Value > 0 && this.IsReversed)
							{
								pointerValue = barExtent * (this.Maximum / (this.Maximum - this.Minimum)) - pointerValue;
								barRect.X = centerPoint.X + barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum)) - pointerValue;
							}
							else if (this.Value < 0 && !this.IsReversed)
							{
								pointerValue = barExtent * -this.Minimum / (this.Maximum - this.Minimum) - pointerValue;
								barRect.X = centerPoint.X - barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum)) - pointerValue;
							}
							else if (this.Value > 0 && !this.IsReversed)
							{
								// Example: with Minimum -50, Maximum 50 and a 200 px scale bar,
								// zero is at the centre. If ValueExtent is 150, the length becomes
								// 200*-50/100 + 150 = 50 px and X becomes centerPoint.X - 100*0 =
								// centerPoint.X.
								pointerValue = barExtent * this.Minimum / (this.Maximum - this.Minimum) + pointerValue;
								barRect.X = centerPoint.X - barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum));
							}
						}
					}

					// Right-anchored: the length is what remains of the scale bar after
					// ValueExtent, and X is moved so the bar ends at the right end. For example, a
					// 200 px scale bar with ValueExtent 150 gives a 50 px bar ending at
					// centerPoint.X + 100.
					if (isReversed)
					{
						pointerValue = barExtent - pointerValue;
						barRect.X = centerPoint.X + barExtent / 2 - pointerValue;
					}

					// Negative lengths from the formulas above are clamped to 0 before they are
					// stored, because WPF throws when a Rect width or height is set negative.
					if (pointerValue < 0)
						pointerValue = 0;

					barRect.Width = pointerValue;
					barRect.Height = pointerAscent;

        			// Adjust by the scale offset
        			double scaleOffset = this.ScaleOffset.GetPixels(this.ActualHeight);
            
					// Adjust by the scale placement
					switch (this.ScalePlacement)
					{
						// Inside puts the bar just below the scale bar and Outside just above it,
						// each moved further away by scaleOffset. Overlay centres the bar on the
						// scale and moves it upward by the offset.
						case ScalePlacement.Inside:
							barRect.Y = centerPoint.Y + barAscent / 2 + scaleOffset;
							break;
						case ScalePlacement.Outside:
							barRect.Y = centerPoint.Y - barAscent / 2 - pointerAscent - scaleOffset;
							break;
						case ScalePlacement.Overlay:
							barRect.Y = centerPoint.Y - pointerAscent / 2 - scaleOffset;
							break;
					}
					break;

				case Orientation.Vertical:
        
					// Get measurements given current rendering state
    				barExtent = this.ScaleBarExtent;
    				barAscent = this.ScaleBarAscent;
    				pointerExtent = this.PointerExtent.GetPixels(this.ActualHeight);
    				pointerAscent = this.PointerAscent.GetPixels(this.ActualWidth);
					// Vertical bars grow upward from the bottom end of the scale bar, so Y is that
					// bottom end minus the length.
					barRect.Y = centerPoint.Y + barExtent / 2 - pointerValue;

					// Get the Y position from which the bar originates
					if (PointerBarOrigin.Zero == this.BarOrigin)
					{
						// Same zero-origin rules as the horizontal case with the axis flipped.
						// Values increase upward, so zero's position, centerPoint.Y +
						// barExtent/2*(Maximum+Minimum)/(Maximum-Minimum) when not reversed, is
						// measured from the bottom end, and Y ends at the top of each span.
						if (this.Maximum <= 0 && this.Minimum < 0 && !this.IsReversed)
						{
							isReversed = true;
						}
						else if (this.Maximum > 0 && this.Minimum >= 0 && this.IsReversed)
						{
							isReversed = true;
						}
						else if (this.Minimum < 0 && this.Maximum > 0)
						{
							if (0 == this.Value)
							{
								pointerValue = 0;
							}
							else if (this.Value < 0 && this.IsReversed)
							{
								pointerValue = -(barExtent * (this.Maximum / (this.Maximum - this.Minimum)) - pointerValue);
								barRect.Y = centerPoint.Y - barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum)) - pointerValue;
							}
							else if (this.Value > 0 && this.IsReversed)
							{
								pointerValue = barExtent * (this.Maximum / (this.Maximum - this.Minimum)) - pointerValue;
								barRect.Y = centerPoint.Y - barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum));
							}
							else if (this.Value < 0 && !this.IsReversed)
							{
								pointerValue = barExtent * -this.Minimum / (this.Maximum - this.Minimum) - pointerValue;
								barRect.Y = centerPoint.Y + barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum));
							}
							else if (this.Value > 0 && !this.IsReversed)
							{
								pointerValue = barExtent * this.Minimum / (this.Maximum - this.Minimum) + pointerValue;
								barRect.Y = centerPoint.Y + barExtent / 2 * ((this.Maximum + this.Minimum) / (this.Maximum - this.Minimum)) - pointerValue;
							}
						}
					}

					// Top-anchored: the bar hangs from the top end of the scale bar with the
					// remaining length, so no length needs subtracting from Y.
					if (isReversed)
					{
						pointerValue = barExtent - pointerValue;
						barRect.Y = centerPoint.Y - barExtent / 2;
					}

					if (pointerValue < 0)
						pointerValue = 0;
        
					barRect.Width = pointerAscent;
					barRect.Height = pointerValue;

        			// Adjust by the scale offset
        			scaleOffset = this.ScaleOffset.GetPixels(this.ActualWidth);
            
					// Adjust by the scale placement
					switch (this.ScalePlacement)
					{
						// Inside puts the bar to the left of the scale bar and Outside to the
						// right. Overlay centres it, and unlike the horizontal case, the offset
						// moves the overlaid bar right.
						case ScalePlacement.Inside:
							barRect.X = centerPoint.X - barAscent / 2 - pointerAscent - scaleOffset;
							break;
						case ScalePlacement.Outside:
							barRect.X = centerPoint.X + barAscent / 2 + scaleOffset;
							break;
						case ScalePlacement.Overlay:
							barRect.X = centerPoint.X - pointerAscent / 2 + scaleOffset;
							break;
					}
					break;
			}

			// Get the pen to use if bar border is defined
			Pen pen = null;
			// A pen is built only when a border brush is set and the width is non-zero. Otherwise
			// null is passed, and DrawGeometry fills the shape without an outline.
			if (null != this.BorderBrush && 0 != this.BorderWidth)
			{
				pen = new Pen();
				pen.Brush = this.BorderBrush;
				pen.DashStyle = this.BorderDashStyle;
				pen.Thickness = this.BorderWidth;
			}

			double cornerRadius = 0;
			switch (this.BarType)
			{
				case PointerBarType.Rectangle:
        			Geometry rectG = new RectangleGeometry(barRect);
					// The shadow is drawn before the fill, so the fill lies on top of it; every
					// shape below follows this order.
					if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, rectG, 2, 2);
					drawingContext.DrawGeometry(this.Background, pen, rectG);
					break;

				case PointerBarType.RoundedRectangle:
        			// The corners use a fixed 3 px radius, whatever the bar's size.
        			Geometry roundRectG = new RectangleGeometry(barRect, 3, 3);
					if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, roundRectG, 2, 2);
					drawingContext.DrawGeometry(this.Background, pen, roundRectG);
					break;	

				case PointerBarType.CircleBulbRectangle:
			        // The bar rectangle is united with a closed figure that runs along the bar's
			        // anchored short edge and returns by a large clockwise arc of radius
			        // pointerExtent. The result is a round bulb at the origin end: the left,
			        // right, bottom or top edge, chosen by orientation and isReversed below.
			        CombinedGeometry bulbG = new CombinedGeometry();
					bulbG.GeometryCombineMode = GeometryCombineMode.Union;
			        bulbG.Geometry1 = new RectangleGeometry(barRect);

					PathFigure bulbF = new PathFigure();
					switch (this.Orientation)
					{
						case Orientation.Horizontal:
							if (isReversed)
							{
								bulbF.StartPoint = barRect.BottomRight;
								bulbF.Segments.Add(new LineSegment(barRect.TopRight, true));
								bulbF.Segments.Add(new ArcSegment(barRect.BottomRight, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							else
							{
								bulbF.StartPoint = barRect.TopLeft;
								bulbF.Segments.Add(new LineSegment(barRect.BottomLeft, true));
								bulbF.Segments.Add(new ArcSegment(barRect.TopLeft, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							break;
						case Orientation.Vertical:
							if (isReversed)
							{
								bulbF.StartPoint = barRect.TopRight;
								bulbF.Segments.Add(new LineSegment(barRect.TopLeft, true));
								bulbF.Segments.Add(new ArcSegment(barRect.TopRight, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							else
							{
								bulbF.StartPoint = barRect.BottomLeft;
								bulbF.Segments.Add(new LineSegment(barRect.BottomRight, true));
								bulbF.Segments.Add(new ArcSegment(barRect.BottomLeft, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							break;
					}
					bulbF.IsClosed = true;
					PathGeometry bulbPathG = new PathGeometry();
					bulbPathG.Figures.Add(bulbF);
					bulbG.Geometry2 = bulbPathG;

					if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, bulbG, 2, 2);
					drawingContext.DrawGeometry(this.Background, pen, bulbG);
					break;
					
				case PointerBarType.CircleBulbRoundedRectangle:
					// A single path traces the bar with rounded corners at its free end and closes
					// through the same bulb arc at the origin end, so no union is needed here.
					double radius = 3;
					Size radiusSize = new Size(radius, radius);
					PathFigure roundBulbF = new PathFigure();
					switch (this.Orientation)
					{
						case Orientation.Horizontal:
							// The corner radius is capped at the bar length, so the corner points
							// never fall behind the origin edge; a 2 px bar, for example, uses
							// radius 2.
							if (barRect.Width < radius)
							{
								radius = barRect.Width;
								radiusSize = new Size(radius, radius);
							}
							if (isReversed)
							{
								roundBulbF.StartPoint = barRect.BottomRight;
								// A zero-length bar skips the corner segments and gets only the
								// bulb.
								if (0 != barRect.Width)
								{
									// Bottom and left rounded corners
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Left + radius, barRect.Bottom), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Left, barRect.Bottom - radius), radiusSize, 0, false, SweepDirection.Clockwise, true));
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Left, barRect.Top + radius), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Left + radius, barRect.Top), radiusSize, 0, false, SweepDirection.Clockwise, true));
								}
								// Bulb
								roundBulbF.Segments.Add(new LineSegment(barRect.TopRight, true));
								roundBulbF.Segments.Add(new ArcSegment(barRect.BottomRight, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							else
							{
								roundBulbF.StartPoint = barRect.TopLeft;
								if (0 != barRect.Width)
								{
									// Top and right rounded corners
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Right - radius, barRect.Top), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Right, barRect.Top + radius), radiusSize, 0, false, SweepDirection.Clockwise, true));
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Right, barRect.Bottom - radius), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Right - radius, barRect.Bottom), radiusSize, 0, false, SweepDirection.Clockwise, true));
								}
								// Bulb
								roundBulbF.Segments.Add(new LineSegment(barRect.BottomLeft, true));
								roundBulbF.Segments.Add(new ArcSegment(barRect.TopLeft, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							break;
						case Orientation.Vertical:
							// In the vertical case the cap uses the bar height, which is the
							// length along the scale.
							if (barRect.Height < radius)
							{
								radius = barRect.Height;
								radiusSize = new Size(radius, radius);
							}
							if (isReversed)
							{
								roundBulbF.StartPoint = barRect.TopRight;
								if (0 != barRect.Height)
								{
									// Right and bottom rounded corners
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Right, barRect.Bottom - radius), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Right - radius, barRect.Bottom), radiusSize, 0, false, SweepDirection.Clockwise, true));
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Left + radius, barRect.Bottom), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Left, barRect.Bottom - radius), radiusSize, 0, false, SweepDirection.Clockwise, true));
								}
								// Bulb
								roundBulbF.Segments.Add(new LineSegment(barRect.TopLeft, true));
								roundBulbF.Segments.Add(new ArcSegment(barRect.TopRight, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							else
							{
								roundBulbF.StartPoint = barRect.BottomLeft;
								if (0 != barRect.Height)
								{
									// Left and top rounded corners
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Left, barRect.Top + radius), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Left + radius, barRect.Top), radiusSize, 0, false, SweepDirection.Clockwise, true));
									roundBulbF.Segments.Add(new LineSegment(new Point(barRect.Right - radius, barRect.Top), true));
									roundBulbF.Segments.Add(new ArcSegment(new Point(barRect.Right, barRect.Top + radius), radiusSize, 0, false, SweepDirection.Clockwise, true));
								}
								// Bulb
								roundBulbF.Segments.Add(new LineSegment(barRect.BottomRight, true));
								roundBulbF.Segments.Add(new ArcSegment(barRect.BottomLeft, new Size(pointerExtent, pointerExtent), 0, true, SweepDirection.Clockwise, true));
							}
							break;
					}
					roundBulbF.IsClosed = true;
					PathGeometry roundBulbG = new PathGeometry();
					roundBulbG.Figures.Add(roundBulbF);

					if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, roundBulbG, 2, 2);
					drawingContext.DrawGeometry(this.Background, pen, roundBulbG);
					break;	

				case PointerBarType.SegmentedRectangle:
				case PointerBarType.SegmentedRoundedRectangle:
					// Segmented shapes share one drawing path; only the rounded variant gives each
					// block a 2 px corner radius.
					if (PointerBarType.SegmentedRoundedRectangle == this.BarType)
						cornerRadius = 2;

					double segmentStart, segmentEnd, adjust;
					Geometry segmentG;
					// The bar is redrawn as a row of pointerExtent-long blocks with 2 px gaps,
					// starting at the origin end. barRect is reused for each block, and a block
					// that crosses the far end is clipped. At least one block is drawn, and the
					// loop stops after drawing a block whose start has reached or passed the far
					// end.
					switch (this.Orientation)
					{
						case Orientation.Horizontal:
							if (isReversed)
							{
								// Right-anchored blocks start one block-length left of the right
								// end and step leftward; a block crossing the left end is shifted
								// right and shortened by the overlap.
								segmentStart = barRect.Right - pointerExtent;
								segmentEnd = barRect.Left;
								barRect.Width = pointerExtent;
								while (true)
								{
									barRect.X = segmentStart;

									// Clip the last segment to the bar
									if (barRect.Left < segmentEnd)
									{
										adjust = segmentEnd - barRect.Left;
										barRect.X += adjust;
										// Math.Max keeps the clipped width from going negative,
										// which Rect does not allow.
										barRect.Width = Math.Max(barRect.Width - adjust, 0);
									}

									segmentG = new RectangleGeometry(barRect, cornerRadius, cornerRadius);
									if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, segmentG, 2, 2);
									drawingContext.DrawGeometry(this.Background, pen, segmentG);

									if (segmentStart <= segmentEnd) break;
									segmentStart -= pointerExtent + 2;
								}
							}
							else
							{
								// Example: a 25 px bar starting at X 0 with pointerExtent 10 gives
								// blocks starting at 0, 12 and 24, and the block at 24 is clipped
								// to 1 px wide.
								segmentStart = barRect.Left;
								segmentEnd = barRect.Right;
								barRect.Width = pointerExtent;
								while (true)
								{
									barRect.X = segmentStart;

									// Clip the last segment to the bar
									if (barRect.Right > segmentEnd)
										barRect.Width = Math.Max(barRect.Width - (barRect.Right - segmentEnd), 0);

									segmentG = new RectangleGeometry(barRect, cornerRadius, cornerRadius);
									if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, segmentG, 2, 2);
									drawingContext.DrawGeometry(this.Background, pen, segmentG);

									if (segmentStart >= segmentEnd) break;
									segmentStart += pointerExtent + 2;
								}
							}
							break;
						case Orientation.Vertical:
							if (isReversed)
							{
								// Top-anchored vertical blocks step downward from the top,
								// clipping at the bottom edge.
								segmentStart = barRect.Top;
								segmentEnd = barRect.Bottom;
								barRect.Height = pointerExtent;
								while (true)
								{
									barRect.Y = segmentStart;

									// Clip the last segment to the bar
									if (barRect.Bottom > segmentEnd)
										barRect.Height = Math.Max(barRect.Height - (barRect.Bottom - segmentEnd), 0);

									segmentG = new RectangleGeometry(barRect, cornerRadius, cornerRadius);
									if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, segmentG, 2, 2);
									drawingContext.DrawGeometry(this.Background, pen, segmentG);

									if (segmentStart >= segmentEnd) break;
									segmentStart += pointerExtent + 2;
								}
							}
							else
							{
								// Bottom-anchored vertical blocks start one block-length above the
								// bottom and step upward, clipping at the top edge by moving Y
								// down and shortening the height.
								segmentStart = barRect.Bottom - pointerExtent;
								segmentEnd = barRect.Top;
								barRect.Height = pointerExtent;
								while (true)
								{
									barRect.Y = segmentStart;

									// Clip the last segment to the bar
									if (barRect.Top < segmentEnd)
									{
										adjust = segmentEnd - barRect.Top;
										barRect.Y += adjust;
										barRect.Height = Math.Max(barRect.Height - adjust, 0);
									}

									segmentG = new RectangleGeometry(barRect, cornerRadius, cornerRadius);
									if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, segmentG, 2, 2);
									drawingContext.DrawGeometry(this.Background, pen, segmentG);

									if (segmentStart <= segmentEnd) break;
									segmentStart -= pointerExtent + 2;
								}
							}
							break;
					}
					break;

				// Any other BarType draws nothing here, leaving only what the base class renders.
				default:
					break;
			}
        	
        	// Call the base last to allow the base to draw over this primitive in case there is overlapping
			base.OnRender(drawingContext);
		}

	}
}
