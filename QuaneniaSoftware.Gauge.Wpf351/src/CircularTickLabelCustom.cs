/*
 * Labels a single value on a circular tick set with text the caller supplies. GetValues reports
 * only Value as the place to put a label. GetValueText returns Text for that value and falls back
 * to the base formatting when Text is null or a different value is asked for. Both properties are
 * taken over through AddOwner from TextBlock.Text and PointerBase.Value, and either one redraws
 * the label when it changes.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge {
    /// <summary>
    /// Represents a <see cref="CircularTickSet" /> label where the text is manually specified.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class CircularTickLabelCustom : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.CircularTickLabelBase {
        public static readonly System.Windows.DependencyProperty TextProperty;
        public static readonly System.Windows.DependencyProperty ValueProperty;

        // Methods
        protected override System.Windows.Media.DoubleCollection GetValues ()
        {
            // Builds a new collection on each call, holding the one value to label.
            System.Windows.Media.DoubleCollection collection = new System.Windows.Media.DoubleCollection();
            collection.Add(this.Value);
            return collection;
        }
        
        protected override string GetValueText (double value)
        {
			string text = this.Text;
			// The match is an exact double comparison with Value. A null Text means no override is
			// set, so the base formatting is used.
			if ((value == this.Value) && (text != null)) {
				return text;
			}
            return base.GetValueText(value);
        }

        // Properties
        [System.Windows.Localizability(System.Windows.LocalizationCategory.Title)]
        public string Text
        {
            get
            {
                return (string) this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }
        
		/// <summary>
		/// Value sits alongside GetValues, and this attribute silences the analysis rule about that
		/// naming clash.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public double Value
        {
            get
            {
                return (double) this.GetValue(ValueProperty);
            }
            set
            {
                this.SetValue(ValueProperty, value);
            }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="CircularTickLabelCustom"/> class.
		/// </summary>
		public CircularTickLabelCustom() {}

		/// <summary>
		/// Initializes the <see cref="CircularTickLabelCustom"/> type.
		/// </summary>
		static CircularTickLabelCustom() {
			// Text defaults to null, so until it is set the label shows the base formatting of
			// Value.
			TextProperty = System.Windows.Controls.TextBlock.TextProperty.AddOwner(typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularTickLabelCustom), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
			// Value defaults to 0.0, so a new label sits at the scale's zero point.
			ValueProperty = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.PointerBase.ValueProperty.AddOwner(typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularTickLabelCustom), new System.Windows.FrameworkPropertyMetadata(0.0, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
		}
    }
}
