/*
 * Displays a value as a row of digital characters by hosting a single label primitive, whose kind
 * is picked by CharacterType, as both a logical and a visual child. Most dependency properties are
 * taken from the label base through AddOwner, and InitializeGauge binds each of them from the
 * gauge to the new label so that values set on the gauge reach the drawing. The constructor builds
 * the first label, and every CharacterType change throws the current label away and builds and
 * rebinds a new one. During layout, the available space is reduced by CharacterPadding before the
 * label is measured, and the label is then centred at its desired size.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge {
	using QuaneniaSoftware.Windows.Media;
	using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
	using System;
	using System.Collections;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	
	///////////////////////////////////////////////////////////////////////////////////////////////
	/// <include file='Gauge.doc.xml' path='//Type[@name="DigitalGauge"]/*' />
	public class DigitalGauge : RectangularGaugeBase {
		
		// Dependency properties
		public static readonly DependencyProperty BlinkIntervalProperty = DigitalLabelBase.BlinkIntervalProperty.AddOwner(typeof(DigitalGauge));
		/// <summary>
		/// AddOwner returns the same identifier as the label base, so the gauge property and the
		/// label property share name, type and default metadata unless new metadata is given.
		/// </summary>
		public static readonly DependencyProperty CharacterCountProperty = DigitalLabelBase.CharacterCountProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty CharacterHeightProperty = DigitalLabelBase.CharacterHeightProperty.AddOwner(typeof(DigitalGauge));
		/// <summary>
		/// Registered only on the gauge and never bound to the label; it is read in
		/// MeasureOverride, and its metadata flags make a change remeasure and rearrange the gauge.
		/// </summary>
		public static readonly DependencyProperty CharacterPaddingProperty = DependencyProperty.Register("CharacterPadding", typeof(Thickness), typeof(DigitalGauge), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange));
		public static readonly DependencyProperty CharacterOverflowAlignmentProperty = DigitalLabelBase.CharacterOverflowAlignmentProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty CharacterSpacingProperty = DigitalLabelBase.CharacterSpacingProperty.AddOwner(typeof(DigitalGauge));
		/// <summary>
		/// This is the only property whose change callback rebuilds the label, and its default of
		/// Segment14Normal decides which label the constructor creates.
		/// </summary>
		public static readonly DependencyProperty CharacterTypeProperty = DependencyProperty.Register("CharacterType", typeof(DigitalCharacterType), typeof(DigitalGauge), new FrameworkPropertyMetadata(DigitalCharacterType.Segment14Normal, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnPropertyChanged)));
		public static readonly DependencyProperty CharacterWidthRatioProperty = DigitalLabelBase.CharacterWidthRatioProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty DimmedBrushProperty = DigitalLabelBase.DimmedBrushProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty ForegroundProperty = DigitalLabelBase.ForegroundProperty.AddOwner(typeof(DigitalGauge));
		/// <summary>
		/// The metadata given here changes only the gauge's default to 0, and because
		/// InitializeGauge binds the label to this property, a new label also receives 0 unless the
		/// gauge value is set.
		/// </summary>
		public static readonly DependencyProperty LedOffOpacityProperty = DigitalLabelBase.LedOffOpacityProperty.AddOwner(typeof(DigitalGauge), new FrameworkPropertyMetadata(0d));
		public static readonly DependencyProperty LedOnOpacityProperty = DigitalLabelBase.LedOnOpacityProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty LedStateProperty = DigitalLabelBase.LedStateProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty RefreshRateProperty = DigitalLabelBase.RefreshRateProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty ScrollIntervalProperty = DigitalLabelBase.ScrollIntervalProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty ScrollStateProperty = DigitalLabelBase.ScrollStateProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty SkewAngleXProperty = DigitalLabelBase.SkewAngleXProperty.AddOwner(typeof(DigitalGauge));
		public static readonly DependencyProperty SkewAngleYProperty = DigitalLabelBase.SkewAngleYProperty.AddOwner(typeof(DigitalGauge));
		/// <summary>
		/// Value is typed as object, so whatever is assigned passes unchanged through the binding
		/// to the label.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DigitalLabelBase.ValueProperty.AddOwner(typeof(DigitalGauge));
		
		// Child primitives
		private DigitalLabelBase digitalLabel;
		
        /// <summary>
		/// Initializes a new instance.
		/// </summary>
		public DigitalGauge() {
			// A dependency property's default value raises no change callback, so without this
			// call there would be no label until CharacterType was set explicitly.
			this.InitializeGauge();
		}
		
		/// <summary>
		/// Called when the <see cref="DependencyProperty">dependency property</see> that was changed belongs to this instance.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject">dependency object</see>.</param>
		/// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/>.</param>
		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// The cast uses "as" and a null check, so a callback raised for any other kind of
			// object does nothing.
			DigitalGauge digitalGauge = (d as DigitalGauge);
			if (digitalGauge != null) digitalGauge.InitializeGauge();
		}

		/// <summary>
		/// Initializes everything necessary for this gauge to function.
		/// </summary>
		private void InitializeGauge() {
			// The old label must leave both trees before the field is replaced, or it would stay
			// parented to the gauge next to the new one.
			if (digitalLabel != null) {
				((IVisualParent) this).RemoveVisualChild(digitalLabel);
				((ILogicalParent) this).RemoveLogicalChild(digitalLabel);
				digitalLabel = null;
			}
			// A CharacterType that matches none of these five cases leaves digitalLabel null, and
			// then no child is added and measure and arrange skip the label.
			switch (CharacterType) {
				case DigitalCharacterType.DotMatrix5By7Ellipse:
					// Both dot-matrix cases build the same label type and differ only in the dot
					// shape passed in.
					digitalLabel = new DigitalLabelDotMatrix5by7(DotMatrixShapeType.Ellipse);
					break;
				case DigitalCharacterType.DotMatrix5By7Rectangle:
					digitalLabel = new DigitalLabelDotMatrix5by7(DotMatrixShapeType.Rectangle);
					break;
				case DigitalCharacterType.Segment7Normal:
					digitalLabel = new DigitalLabelSegment7Normal();
					break;
				case DigitalCharacterType.Segment7Trapezoid:
					digitalLabel = new DigitalLabelSegment7Trapezoid();
					break;
				case DigitalCharacterType.Segment14Normal:
					digitalLabel = new DigitalLabelSegment14Normal();
					break;
			}
			// A new label has no bindings yet, so all of them are set again here after each
			// rebuild.
			if (digitalLabel != null) {
				// Setting Source to the gauge makes each binding resolve against the gauge rather
				// than any inherited DataContext, and the path strings must match the CLR property
				// names, or the binding finds no source and the label keeps its own value.
				digitalLabel.SetBinding(DigitalLabelBase.BlinkIntervalProperty, new Binding("BlinkInterval") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.CharacterOverflowAlignmentProperty, new Binding("CharacterOverflowAlignment") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.CharacterCountProperty, new Binding("CharacterCount") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.CharacterHeightProperty, new Binding("CharacterHeight") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.CharacterSpacingProperty, new Binding("CharacterSpacing") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.CharacterWidthRatioProperty, new Binding("CharacterWidthRatio") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.DimmedBrushProperty, new Binding("DimmedBrush") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.ForegroundProperty, new Binding("Foreground") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.LedOffOpacityProperty, new Binding("LedOffOpacity") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.LedOnOpacityProperty, new Binding("LedOnOpacity") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.LedStateProperty, new Binding("LedState") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.RefreshRateProperty, new Binding("RefreshRate") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.ScrollIntervalProperty, new Binding("ScrollInterval") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.ScrollStateProperty, new Binding("ScrollState") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.SkewAngleXProperty, new Binding("SkewAngleX") { Source = this });
				digitalLabel.SetBinding(DigitalLabelBase.SkewAngleYProperty, new Binding("SkewAngleY") { Source = this });
				// After the bindings are set, the label joins the logical tree and then the visual
				// tree, the reverse of the removal order above.
				digitalLabel.SetBinding(DigitalLabelBase.ValueProperty, new Binding("Value") { Source = this });
				((ILogicalParent) this).AddLogicalChild(digitalLabel);
				((IVisualParent) this).AddVisualChild(digitalLabel);
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//Method[@name="ArrangeOverride(Size)"]/*' />
		protected override Size ArrangeOverride(Size finalSize) {
			if (digitalLabel != null) {
				// The label is centred at its desired size, for example a final size of 200 by 100
				// and a desired size of 120 by 40 give an origin of (40, 30). Padding is not
				// subtracted here, so only symmetric padding leaves the label centred in the
				// padded area.
				this.digitalLabel.Arrange(new Rect(new Point((finalSize.Width / 2d) - (this.digitalLabel.DesiredSize.Width / 2d), (finalSize.Height / 2d) - (this.digitalLabel.DesiredSize.Height / 2d)), this.digitalLabel.DesiredSize));
			}
			// The size returned comes from the base class, not from the label.
			return base.ArrangeOverride(finalSize);
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="BlinkInterval"]/*' />
		public Duration BlinkInterval {
			get { return (Duration) GetValue(BlinkIntervalProperty); }
			set { SetValue(BlinkIntervalProperty, value); }
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="CharacterCount"]/*' />
		public int CharacterCount {
			// Forwarded to the label through the binding set in InitializeGauge, like the other
			// AddOwner properties.
			get { return (int) GetValue(CharacterCountProperty); }
			set { SetValue(CharacterCountProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="CharacterHeight"]/*' />
		public double CharacterHeight {
			get { return (double) GetValue(CharacterHeightProperty); }
			set { SetValue(CharacterHeightProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="CharacterPadding"]/*' />
		public Thickness CharacterPadding {
			// Unlike most properties here, this value goes only to MeasureOverride and is never
			// passed to the label.
			get { return (Thickness) GetValue(CharacterPaddingProperty); }
			set { SetValue(CharacterPaddingProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="CharacterOverflowAlignment"]/*' />
		public DigitalCharacterOverflowAlignment CharacterOverflowAlignment {
			get { return (DigitalCharacterOverflowAlignment) GetValue(CharacterOverflowAlignmentProperty); }
			set { SetValue(CharacterOverflowAlignmentProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="CharacterSpacing"]/*' />
		public double CharacterSpacing {
			get { return (double) GetValue(CharacterSpacingProperty); }
			set { SetValue(CharacterSpacingProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="CharacterType"]/*' />
		public DigitalCharacterType CharacterType {
			// Setting this to a new value rebuilds the label through OnPropertyChanged, so any
			// local changes made directly on the old label are lost.
			get { return (DigitalCharacterType) GetValue(CharacterTypeProperty); }
			set { SetValue(CharacterTypeProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="CharacterWidthRatio"]/*' />
		public double CharacterWidthRatio {
			get { return (double) GetValue(CharacterWidthRatioProperty); }
			set { SetValue(CharacterWidthRatioProperty, value); }
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="DimmedBrush"]/*' />
		public Brush DimmedBrush {
			// This uses the label base's identifier instead of DimmedBrushProperty, but AddOwner
			// returned that same identifier, so both read and write the same value.
			get { return (Brush) GetValue(DigitalLabelBase.DimmedBrushProperty); }
			set { SetValue(DigitalLabelBase.DimmedBrushProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="Foreground"]/*' />
		public Brush Foreground {
			get { return (Brush) GetValue(ForegroundProperty); }
			set { SetValue(ForegroundProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="LedOffOpacity"]/*' />
		public double LedOffOpacity {
			get { return (double) GetValue(LedOffOpacityProperty); }
			set { SetValue(LedOffOpacityProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="LedOnOpacity"]/*' />
		public double LedOnOpacity {
			get { return (double) GetValue(LedOnOpacityProperty); }
			set { SetValue(LedOnOpacityProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="LedState"]/*' />
		public LedState LedState {
			get { return (LedState) GetValue(LedStateProperty); }
			set { SetValue(LedStateProperty, value); }
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gets an enumerator for the logical child elements of this element. 
		/// </summary>
		/// <returns>
		/// An enumerator for the logical child elements of this element.
		/// </returns>
		protected override IEnumerator LogicalChildren {
			// Return the combined list of logical children
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, digitalLabel); }
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//Method[@name="MeasureOverride(Size)"]/*' />
		protected override Size MeasureOverride(Size availableSize) {
			// With no label, measuring falls straight through to the base class.
			if (digitalLabel != null) {
				// Reduce the size of the available size based on the padding
				Thickness padding = this.CharacterPadding;
				// Size is a struct, so changing clientSize leaves availableSize as it was for the
				// base call below.
				Size clientSize = availableSize;
				// Math.Max keeps the size from going negative, for example a width of 100 with 10
				// left and 20 right padding gives 70, and padding larger than the width gives 0.
				// An infinite width stays infinite.
				clientSize.Width = Math.Max(0, clientSize.Width - (padding.Left + padding.Right));
				clientSize.Height = Math.Max(0, clientSize.Height - (padding.Top + padding.Bottom));
				this.digitalLabel.Measure(clientSize);
			}
			// The label's desired size is not returned here, so the gauge's own desired size is
			// decided by the base class.
			return base.MeasureOverride(availableSize);
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="RefreshRate"]/*' />
		public Duration RefreshRate {
			get { return (Duration) GetValue(RefreshRateProperty); }
			set { SetValue(RefreshRateProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="ScrollInterval"]/*' />
		public Duration ScrollInterval {
			get { return (Duration) GetValue(ScrollIntervalProperty); }
			set { SetValue(ScrollIntervalProperty, value); }
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="ScrollState"]/*' />
		public DigitalCharacterScrollState ScrollState {
			get { return (DigitalCharacterScrollState) GetValue(ScrollStateProperty); }
			set { SetValue(ScrollStateProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="SkewAngleX"]/*' />
		public double SkewAngleX {
			get { return (double) GetValue(SkewAngleXProperty); }
			set { SetValue(SkewAngleXProperty, value); }
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="SkewAngleY"]/*' />
		public double SkewAngleY {
			get { return (double) GetValue(SkewAngleYProperty); }
			set { SetValue(SkewAngleYProperty, value); }
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="Value"]/*' />
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
		public object Value {
			// No cast is needed because Value is declared as object.
			get { return GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}
	}
}
