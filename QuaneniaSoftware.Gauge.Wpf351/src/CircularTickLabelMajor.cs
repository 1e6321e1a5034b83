namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a <see cref="CircularTickSet"/> that displays labels for linear major ticks.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public class CircularTickLabelMajor : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.CircularTickLabelBase {
		
		public static readonly System.Windows.DependencyProperty EndValueProperty;
		public static readonly System.Windows.DependencyProperty MaximumTickVisibilityProperty;
		public static readonly System.Windows.DependencyProperty MinimumTickVisibilityProperty;
		public static readonly System.Windows.DependencyProperty SkipValuesProperty;
		public static readonly System.Windows.DependencyProperty StartValueProperty;

		/// <summary>
		/// Gets or sets the ending value.
		/// </summary>
		/// <value>The ending value.</value>
		public double EndValue
        {
            get { return (double) this.GetValue(EndValueProperty); }
            set { this.SetValue(EndValueProperty, value); }
        }

        protected override System.Windows.Media.DoubleCollection GetValues ()
        {
            return this.CalculateTicks(this.StartValue, this.EndValue, this.SkipValues, this.MaximumTickVisibility, this.MinimumTickVisibility);
        }

        /// <summary>
        /// Gets or sets the visibility of the maximum tick.
        /// </summary>
        /// <value>The visibility of the maximum tick.</value>
        public TickVisibility MaximumTickVisibility
        {
            get { return (TickVisibility) this.GetValue(MaximumTickVisibilityProperty); }
            set { this.SetValue(MaximumTickVisibilityProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the visibility of the minimum tick.
        /// </summary>
        /// <value>The visibility of the minimum tick.</value>
        public TickVisibility MinimumTickVisibility
        {
            get { return (TickVisibility) this.GetValue(MinimumTickVisibilityProperty); }
            set { this.SetValue(MinimumTickVisibilityProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets additional values to skip.
        /// </summary>
        /// <value>Additional values to skip.</value>
		/// <remarks>
        /// Any label which shares a value in this collection will be skipped.
        /// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public System.Windows.Media.DoubleCollection SkipValues
        {
            get { return (System.Windows.Media.DoubleCollection) this.GetValue(SkipValuesProperty); }
            set { this.SetValue(SkipValuesProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the starting value.
        /// </summary>
        /// <value>The starting value.</value>
        public double StartValue
        {
            get { return (double) this.GetValue(StartValueProperty); }
            set { this.SetValue(StartValueProperty, value); }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="CircularTickLabelMajor"/> class.
		/// </summary>
		public CircularTickLabelMajor() {}

		/// <summary>
		/// Initializes the <see cref="CircularTickLabelMajor"/> type.
		/// </summary>
		static CircularTickLabelMajor() {
			EndValueProperty = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.RangeBase.EndValueProperty.AddOwner(typeof(CircularTickLabelMajor), new System.Windows.FrameworkPropertyMetadata(double.NaN, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
			MaximumTickVisibilityProperty = QuaneniaSoftware.Windows.Controls.Gauge.CircularTickMarkMajor.MaximumTickVisibilityProperty.AddOwner(typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularTickLabelMajor), new System.Windows.FrameworkPropertyMetadata(TickVisibility.Always, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
			MinimumTickVisibilityProperty = QuaneniaSoftware.Windows.Controls.Gauge.CircularTickMarkMajor.MinimumTickVisibilityProperty.AddOwner(typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularTickLabelMajor), new System.Windows.FrameworkPropertyMetadata(TickVisibility.Always, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
			SkipValuesProperty = QuaneniaSoftware.Windows.Controls.Gauge.CircularTickMarkMajor.SkipValuesProperty.AddOwner(typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularTickLabelMajor), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
			StartValueProperty = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.RangeBase.StartValueProperty.AddOwner(typeof(CircularTickLabelMajor), new System.Windows.FrameworkPropertyMetadata(double.NaN, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
		}
	}
}
