using System; 
using System.Windows; 
using System.Windows.Controls;
using System.Windows.Media; 
using System.Globalization; 
using System.ComponentModel; 
using System.Diagnostics.CodeAnalysis; 
using QuaneniaSoftware.Windows; 
using QuaneniaSoftware.Windows.Data; 
using QuaneniaSoftware.Windows.Themes; 
using QuaneniaSoftware.Windows.Controls.Gauge; 

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives { 

	/// <summary> 
	/// Represents the base class for a <see cref="LinearTick"/> control containing a label. 
	/// </summary> 
	[DesignTimeVisible(false)] 
	public abstract class LinearTickLabelBase : LinearTickBase { 

		/// <summary> 
		/// Identifies the <see cref="FontFamily"/> dependency property. 
		/// </summary> 
		public static readonly DependencyProperty FontFamilyProperty = CircularTickLabelBase.FontFamilyProperty.AddOwner(typeof(LinearTickLabelBase)); 

		/// <summary> 
		/// Identifies the <see cref="FontSize"/> dependency property. 
		/// </summary> 
		public static readonly DependencyProperty FontSizeProperty = CircularTickLabelBase.FontSizeProperty.AddOwner(typeof(LinearTickLabelBase), new FrameworkPropertyMetadata(Unit.Pixel(SystemFonts.MessageFontSize), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits)); 

		/// <summary> 
		/// Identifies the <see cref="FontStyle"/> dependency property. 
		/// </summary> 
		public static readonly DependencyProperty FontStyleProperty = CircularTickLabelBase.FontStyleProperty.AddOwner(typeof(LinearTickLabelBase)); 

		/// <summary> 
		/// Identifies the <see cref="FontWeight"/> dependency property. 
		/// </summary> 
		public static readonly DependencyProperty FontWeightProperty = CircularTickLabelBase.FontWeightProperty.AddOwner(typeof(LinearTickLabelBase)); 

		/// <summary> 
		/// Identifies the <see cref="Foreground"/> dependency property. 
		/// </summary> 
		public static readonly DependencyProperty ForegroundProperty = CircularTickLabelBase.ForegroundProperty.AddOwner(typeof(LinearTickLabelBase), new FrameworkPropertyMetadata(Brushes.WhiteSmoke, FrameworkPropertyMetadataOptions.AffectsRender)); 

		/// <summary> 
		/// Identifies the <see cref="RoundMode"/> dependency property. 
		/// </summary> 
		public static readonly DependencyProperty RoundModeProperty = CircularTickLabelBase.RoundModeProperty.AddOwner(typeof(LinearTickLabelBase), new FrameworkPropertyMetadata(RoundMode.NearestInteger, FrameworkPropertyMetadataOptions.AffectsRender)); 

		/// <summary> 
		/// Identifies the <see cref="TextFormat"/> dependency property. 
		/// </summary> 
		public static readonly DependencyProperty TextFormatProperty = CircularTickLabelBase.TextFormatProperty.AddOwner(typeof(LinearTickLabelBase), new FrameworkPropertyMetadata("{0:#,0}", FrameworkPropertyMetadataOptions.AffectsRender)); 

		/// <summary> 
		/// Gets or sets the font family associated with the label's text. 
		/// </summary> 
		/// <seealso cref="FontFamilyProperty"/> 
		public FontFamily FontFamily { 

			get { 
				return (FontFamily)this.GetValue(FontFamilyProperty); 
			} 

			set { 
				this.SetValue(FontFamilyProperty, value); 
			} 

		} 

		/// <summary> 
		/// Gets or sets the font size associated with the label's text. 
		/// </summary> 
		/// <seealso cref="FontSizeProperty"/> 
		public Unit FontSize { 

			get { 
				return (Unit)this.GetValue(FontSizeProperty); 
			} 

			set { 
				this.SetValue(FontSizeProperty, value); 
			} 

		} 

		/// <summary> 
		/// Gets or sets the font style associated with the label's text. 
		/// </summary> 
		/// <seealso cref="FontStyleProperty"/> 
		public FontStyle FontStyle { 

			get { 
				return (FontStyle)this.GetValue(FontStyleProperty); 
			} 

			set { 
				this.SetValue(FontStyleProperty, value); 
			} 

		} 

		/// <summary> 
		/// Gets or sets the font weight associated with the label's text. 
		/// </summary> 
		/// <seealso cref="FontWeightProperty"/> 
		public FontWeight FontWeight { 

			get { 
				return (FontWeight)this.GetValue(FontWeightProperty); 
			} 

			set { 
				this.SetValue(FontWeightProperty, value); 
			} 

		} 

		/// <summary> 
		/// Gets or sets the brush with which to draw the label's text. 
		/// </summary> 
		/// <seealso cref="ForegroundProperty"/> 
		public Brush Foreground { 

			get { 
				return (Brush)this.GetValue(ForegroundProperty); 
			} 

			set { 
				this.SetValue(ForegroundProperty, value); 
			} 

		} 

		/// <summary> 
		/// Gets or sets a value indicating how the tick value should be rounded. 
		/// </summary> 
		/// <seealso cref="RoundModeProperty"/> 
		public RoundMode RoundMode { 

			get { 
				return (RoundMode)this.GetValue(RoundModeProperty); 
			} 

			set { 
				this.SetValue(RoundModeProperty, value); 
			} 

		} 

		/// <summary> 
		/// Gets or sets the text format string. The default is {0:#,0} which insert the current value with separators every 3 digits. 
		/// </summary> 
		/// <seealso cref="TextFormatProperty"/> 
		public string TextFormat { 

			get { 
				return (string)this.GetValue(TextFormatProperty); 
			} 

			set { 
				this.SetValue(TextFormatProperty, value); 
			} 

		} 

		/// <summary> 
		/// Returns the values at which ticks are rendered. 
		/// </summary> 
		/// <returns>A <see cref="DoubleCollection"/>.</returns> 
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")] 
		protected abstract DoubleCollection GetValues(); 


		/// <summary> 
		/// Returns the label's text using the current settings. 
		/// </summary> 
		/// <param name="value">The value for which to construct the text.</param> 
		/// <returns>A <see cref="System.String"/>.</returns> 
		protected virtual string GetValueText(double value) { 

			value = MathHelper.Round(this.RoundMode, value); 

			return string.Format(CultureInfo.CurrentCulture, TextFormat, value); 

		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="LinearTickLabelBase"/> class. 
		/// </summary> 
		protected LinearTickLabelBase() : base() { 
		} 

		/// <summary> 
		/// Draws the content of a <see cref="T:System.Windows.Media.DrawingContext"/> object during the render pass of a <see cref="T:System.Windows.UIElement"/> element. 
		/// </summary> 
		/// <param name="drawingContext">The drawing instructions for a specific element. This context is provided to the layout system.</param> 
		protected override void OnRender(DrawingContext drawingContext) { 
			if (drawingContext == null) 
				throw new ArgumentNullException("drawingContext"); 
			Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2); 
			double angle = this.Angle; 
			FontFamily fontFamily = this.FontFamily; 
			double fontSize = (Orientation == Orientation.Horizontal) ? this.FontSize.GetPixels(this.ActualHeight) : this.FontSize.GetPixels(this.ActualWidth); 
			FontStyle fontStyle = this.FontStyle; 
			FontWeight fontWeight = this.FontWeight; 
			Brush foreground = this.Foreground; 

			if (fontSize <= 0) 
				return; 

			DoubleCollection values = this.GetValues(); 

			if (values != null) { 
				Pen borderPen = null; 
				if (this.BorderBrush != null && this.BorderWidth != 0) { 
					borderPen = new Pen(); 
					borderPen.Brush = BorderBrush; 
					borderPen.DashStyle = BorderDashStyle; 
					borderPen.Thickness = BorderWidth; 
				} 

				foreach (double value in values) { 
					string text = this.GetValueText(value); 
					if (string.IsNullOrEmpty(text)) 
						continue; 

					// Create formatted text used for render 
					Typeface typeface = new Typeface(fontFamily, fontStyle, fontWeight, FontStretches.Normal); 
					FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentUICulture, this.FlowDirection, typeface, fontSize, foreground); 

					// Calculate the position around the centerpoint 
					Rect rect = Rect.Empty; 
					double barLeft, barTop, offsetX, offsetY; 
					ScalePlacement placement; 

					if (Orientation == Orientation.Horizontal) { 
						// Calculate the position on the bar for position of the text element 
						barLeft = center.X - (this.ScaleBarExtent / 2) - (formattedText.Width / 2); 
						offsetY = this.ScaleOffset.GetPixels(this.ActualHeight); 
						placement = this.ScalePlacement; 

						if (placement == ScalePlacement.Inside) { 
							rect = new Rect(barLeft, center.Y + ScaleBarAscent / 2 + offsetY, formattedText.Width, formattedText.Height); 
						} else if (placement == ScalePlacement.Outside) { 
							rect = new Rect(barLeft, center.Y - ScaleBarAscent / 2 - formattedText.Height - offsetY, formattedText.Width, formattedText.Height); 
						} else if (placement == ScalePlacement.Overlay) { 
							rect = new Rect(barLeft, center.Y - formattedText.Height / 2 - offsetY, formattedText.Width, formattedText.Height); 
						} 
					} else { 
						barTop = center.Y + ((this.ScaleBarExtent / 2) - formattedText.Height / 2); 
						offsetX = this.ScaleOffset.GetPixels(this.ActualWidth); 
						placement = this.ScalePlacement; 

						if (placement == ScalePlacement.Inside) { 
							rect = new Rect(center.X - ScaleBarAscent / 2 - formattedText.Width - offsetX, barTop, formattedText.Width, formattedText.Height); 
						} else if (placement == ScalePlacement.Outside) { 
							rect = new Rect(center.X + ScaleBarAscent / 2 + offsetX, barTop, formattedText.Width, formattedText.Height); 
						} else if (placement == ScalePlacement.Overlay) { 
							rect = new Rect(center.X - formattedText.Width / 2 + offsetX, barTop, formattedText.Width, formattedText.Height); 
						} 
					} 

					Point formattedTextSizeCenter = new Point((rect.Left + rect.Width / 2), (rect.Top + rect.Height / 2)); 
					double extent = this.CalculateExtent(value); 

					if (Orientation == Orientation.Horizontal) 
						drawingContext.PushTransform(new TranslateTransform(extent, 0)); 
					else 
						drawingContext.PushTransform(new TranslateTransform(0, -extent)); 
					try { 
						drawingContext.PushTransform(new RotateTransform(angle, formattedTextSizeCenter.X, formattedTextSizeCenter.Y)); 
						try { 
							// Check if text has to be mirrored because of right to left 
							MatrixTransform mirrorTransform = null; 
							if (System.Windows.FlowDirection.RightToLeft == FlowDirection) 
								mirrorTransform = new MatrixTransform(-1, 0, 0, 1, formattedTextSizeCenter.X * 2, 0); 

							Geometry geometry = formattedText.BuildGeometry((this.FlowDirection == System.Windows.FlowDirection.RightToLeft) ? rect.TopRight : rect.TopLeft); 

							// Render the shadow before the text 
							if (this.HasDropShadow) 
								ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, angle, mirrorTransform); 

							if (mirrorTransform != null) 
								drawingContext.PushTransform(mirrorTransform); 
							try { 
								// Draw the geometry 
								drawingContext.DrawGeometry(foreground, borderPen, geometry); 
							} finally { 
								if (mirrorTransform != null) 
									drawingContext.Pop(); 
							} 
						} finally { 
							drawingContext.Pop(); 
						} 
					} finally { 
						drawingContext.Pop(); 
					} 
				} 
			} 

			base.OnRender(drawingContext); 
		} 

	} 

} 
