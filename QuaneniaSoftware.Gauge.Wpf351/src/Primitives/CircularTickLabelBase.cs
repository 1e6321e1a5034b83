using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge;
using QuaneniaSoftware.Windows.Controls.Gauge.Internal;
using QuaneniaSoftware.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>
	/// Provides the base class for text labels drawn at the values of a circular scale.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class CircularTickLabelBase : CircularTickBase
	{
		// Register Dependency Properties
		public static readonly DependencyProperty FontFamilyProperty = TextBlock.FontFamilyProperty.AddOwner(typeof(CircularTickLabelBase));
		public static readonly DependencyProperty FontSizeProperty =
			DependencyProperty.RegisterAttached("FontSize", typeof(Unit), typeof(CircularTickLabelBase),
			new FrameworkPropertyMetadata(Unit.Pixel(SystemFonts.MessageFontSize), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits), new ValidateValueCallback(Unit.ValidateIsPositive));
		public static readonly DependencyProperty FontStyleProperty = TextBlock.FontStyleProperty.AddOwner(typeof(CircularTickLabelBase));
		public static readonly DependencyProperty FontWeightProperty = TextBlock.FontWeightProperty.AddOwner(typeof(CircularTickLabelBase));
		public static readonly DependencyProperty ForegroundProperty = TextBlock.ForegroundProperty.AddOwner(typeof(CircularTickLabelBase), new FrameworkPropertyMetadata(Brushes.WhiteSmoke, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty RoundModeProperty = DependencyProperty.Register("RoundMode", typeof(RoundMode), typeof(CircularTickLabelBase), new FrameworkPropertyMetadata(RoundMode.Precision, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty TextFormatProperty = DependencyProperty.Register("TextFormat", typeof(string), typeof(CircularTickLabelBase), new FrameworkPropertyMetadata("{0}", FrameworkPropertyMetadataOptions.AffectsRender), new ValidateValueCallback(IsValidTextFormat));
		public static readonly DependencyProperty TextOrientationProperty = DependencyProperty.Register("TextOrientation", typeof(TextOrientation), typeof(CircularTickLabelBase), new FrameworkPropertyMetadata(TextOrientation.Normal, FrameworkPropertyMetadataOptions.AffectsRender));

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		protected abstract DoubleCollection GetValues();

		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
		private static bool IsValidTextFormat(object value)
		{
			string pattern = value as string;
			if (pattern == null)
			{
				return false;
			}
			
			try
			{
				string.Format(System.Globalization.CultureInfo.CurrentCulture, pattern, 0d);
			}
			catch (FormatException)
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Gets/sets the font family used to render text.
		/// </summary>
        public FontFamily FontFamily
		{
			get { return((FontFamily)GetValue(CircularTickLabelBase.FontFamilyProperty)); }
			set { SetValue(CircularTickLabelBase.FontFamilyProperty, value); }
		}

		/// <summary>
		/// Gets/sets the font size used to render text.
		/// </summary>
		public Unit FontSize
		{
			get { return((Unit)GetValue(CircularTickLabelBase.FontSizeProperty)); }
			set { SetValue(CircularTickLabelBase.FontSizeProperty, value); }
		}

		/// <summary>
		/// Gets/sets the font style used to render text.
		/// </summary>
		public FontStyle FontStyle
		{
			get { return((FontStyle)GetValue(CircularTickLabelBase.FontStyleProperty)); }
			set { SetValue(CircularTickLabelBase.FontStyleProperty, value); }
		}

		/// <summary>
		/// Gets/sets the font weight used to render text.
		/// </summary>
		public FontWeight FontWeight
		{
			get { return((FontWeight)GetValue(CircularTickLabelBase.FontWeightProperty)); }
			set { SetValue(CircularTickLabelBase.FontWeightProperty, value); }
		}

		/// <summary>
		/// Gets/sets the brush used to render text.
		/// </summary>
		public Brush Foreground
		{
			get { return((Brush)GetValue(CircularTickLabelBase.ForegroundProperty)); }
			set { SetValue(CircularTickLabelBase.ForegroundProperty, value); }
		}

		/// <summary>
		/// Returns the string associated with the specified value.
		/// </summary>
		/// <param name="value">The value to return the string for.</param>
		/// <returns>The string associated with the specified value.</returns>
		protected virtual string GetValueText(double value)
		{
			// Round the value per the specified mode
			value = MathHelper.Round(RoundMode, value);
			
			// Format the value per the TextFormat property
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, TextFormat, value);
		}
		
		/// <summary>
		/// Called when rendering should occur.
		/// </summary>
		/// <param name="drawingContext">A DrawingContext that should be rendered to.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		protected override void OnRender(DrawingContext drawingContext)
		{
			if (drawingContext == null)
			{
				throw new ArgumentNullException("drawingContext");
			}
			
			Point center = new Point(ActualWidth / 2, ActualHeight / 2);

			// Determine formatting info
			FontFamily fontFamily = this.FontFamily;
			double fontSize = this.FontSize.GetPixels(this.Radius);
			FontStyle fontStyle = this.FontStyle;
			FontWeight fontWeight = this.FontWeight;
			Brush textBrush = this.Foreground;
			TextOrientation textOrientation = this.TextOrientation;
			if (fontSize <= 0)
			{
				return;
			}
			
			// Create the border pen
			Pen borderPen = null;
			if ((this.BorderBrush != null) && (this.BorderWidth != 0))
			{
                borderPen = new Pen();
				borderPen.Brush = this.BorderBrush;
				borderPen.DashStyle = this.BorderDashStyle;
				borderPen.Thickness = this.BorderWidth;
			}
			
			DoubleCollection values = this.GetValues();
			if ((values == null) || (values.Count == 0))
			{
				base.OnRender(drawingContext);
				return;
			}
			
			foreach (double value in values)
			{
				// Determine the text to draw
				string text = this.GetValueText(value);
				if (!string.IsNullOrEmpty(text))
				{
					// Determine the formatted text
					Typeface typeface = new Typeface(fontFamily, fontStyle, fontWeight, FontStretches.Normal);
					FormattedText formattedText = new FormattedText(text, System.Globalization.CultureInfo.CurrentUICulture, this.FlowDirection, typeface, fontSize, textBrush);

					// Calculate the text bounds
					Rect rect = Rect.Empty;
					
					double offset = ScaleOffset.GetPixels(this.Radius);
					ScalePlacement scalePlacement = this.ScalePlacement;
					switch (scalePlacement)
					{
						case ScalePlacement.Outside:
							rect = new Rect(center.X + this.Radius - formattedText.Width / 2 + offset, center.Y - formattedText.Height / 2, formattedText.Width, formattedText.Height);
							break;
						case ScalePlacement.Inside:
							rect = new Rect(center.X + this.Radius - this.ScaleBarExtent - formattedText.Width / 2 - offset, center.Y - formattedText.Height / 2, formattedText.Width, formattedText.Height);
							break;
						case ScalePlacement.Overlay:
							rect = new Rect(center.X + this.Radius - this.ScaleBarExtent / 2 - formattedText.Width / 2 + offset, center.Y - formattedText.Height / 2, formattedText.Width, formattedText.Height);
							break;
					}

					// Calculate the text center
					Point textCenter = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);

					// Draw the text rotated to the proper angle
					double tickAngle = CalculateAngle(value);
					drawingContext.PushTransform(new RotateTransform(tickAngle, center.X, center.Y));
					try
					{
						// Calculate text translation
						double widthTranslate = 0d;
						double heightTranslate = 0d;
						double angle = Angle;
						switch (textOrientation)
						{
							case TextOrientation.Normal:
								
								// Keep the text upright
								angle -= tickAngle;

								// Move the text away from the scale by its extent along the radius
								if (this.ScalePlacement != ScalePlacement.Overlay)
								{
									Point direction = AlgorithmHelper.GetPoint(new Point(), 1d, angle);
									widthTranslate = Math.Abs(direction.X) * rect.Width / 2 + Math.Abs(direction.Y) * rect.Height / 2;
									if (this.ScalePlacement == ScalePlacement.Inside)
									{
										widthTranslate *= -1;
									}
								}

								break;
							case TextOrientation.Rotated:
								
								// Adjust the angle
								angle += 90;
								
								// Translate text to proper position
								if (this.ScalePlacement == ScalePlacement.Inside)
								{
									widthTranslate = rect.Height / -2;
								}
								else if (this.ScalePlacement == ScalePlacement.Outside)
								{
									widthTranslate = rect.Height / 2;
								}
								
								break;
							case TextOrientation.RotatedAdjusted:
								
								// Adjust the angle
								angle += 90;
								
								// Flip the text so that it is not upside down
								if ((tickAngle > 0) && (tickAngle < 180))
								{
									angle += 180;
								}
								
								// Translate text to proper position
								if (this.ScalePlacement == ScalePlacement.Inside)
								{
									widthTranslate = rect.Height / -2;
								}
								else if (this.ScalePlacement == ScalePlacement.Outside)
								{
									widthTranslate = rect.Height / 2;
								}
								
								break;
						}
						
						// Put the text rendering info into a transform group
						TransformGroup transformGroup = new TransformGroup();
						
						// Rotate the text around its center
						if (angle != 0)
						{
							transformGroup.Children.Add(new RotateTransform(angle, textCenter.X, textCenter.Y));
						}

						// Apply translations
						if ((widthTranslate != 0) || (heightTranslate != 0))
						{
							transformGroup.Children.Add(new TranslateTransform(widthTranslate, heightTranslate));
						}

						// Apply additional transforms
						drawingContext.PushTransform(transformGroup);
						try
						{
							MatrixTransform horizontalFlipTransform = null;
							if (FlowDirection == FlowDirection.RightToLeft)
							{
								horizontalFlipTransform = new MatrixTransform(-1d, 0d, 0d, 1d, textCenter.X * 2d, 0d);
							}

							// Build the text geometry
							Geometry textGeometry = formattedText.BuildGeometry(FlowDirection == FlowDirection.RightToLeft ? rect.TopRight : rect.TopLeft);
							
							// Check for drop shadow
							if (this.HasDropShadow)
							{
								ShadowHelper.DrawShadow(
									drawingContext,
									textGeometry,
									2, 2,
									tickAngle + angle,
									horizontalFlipTransform
								);
							}

							if (horizontalFlipTransform != null)
							{
								drawingContext.PushTransform(horizontalFlipTransform);
							}

							// Draw the text
							try
							{
								drawingContext.DrawGeometry(textBrush, borderPen, textGeometry);
							}
							finally
							{
								if (horizontalFlipTransform != null)
								{
									drawingContext.Pop();
								}
							}
						}
						finally
						{
							// Remove the transform
							drawingContext.Pop();
						}
					}
					finally
					{
						// Remove the transform
						drawingContext.Pop();
					}
				}
			}

			base.OnRender(drawingContext);
		}

		/// <summary>
		/// Gets/sets the round mode used to render text.
		/// </summary>
		public RoundMode RoundMode
		{
			get { return((RoundMode)GetValue(CircularTickLabelBase.RoundModeProperty)); }
			set { SetValue(CircularTickLabelBase.RoundModeProperty, value); }
		}

		/// <summary>
		/// Gets/sets the text format used to render text.
		/// </summary>
		public string TextFormat
		{
			get { return((string)GetValue(CircularTickLabelBase.TextFormatProperty)); }
			set { SetValue(CircularTickLabelBase.TextFormatProperty, value); }
		}

		/// <summary>
		/// Gets/sets how the text is rendered.
		/// </summary>
		public TextOrientation TextOrientation
		{
			get { return((TextOrientation)GetValue(CircularTickLabelBase.TextOrientationProperty)); }
			set { SetValue(CircularTickLabelBase.TextOrientationProperty, value); }
		}
	}
}
