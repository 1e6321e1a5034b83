/*
 * Defines a circular scale: an arc centred in the element, set by Radius, StartAngle and
 * SweepAngle, with an optional bar drawn along it and a collection of tick sets as its content.
 * The three geometry properties are registered with Inherits, so elements below the scale, such as
 * ranges and tick sets, resolve the scale's values through the same properties. The static Get and
 * Set accessors let these values be set on any DependencyObject. During layout each tick set is
 * measured with unlimited space and then arranged over the whole scale rectangle. LogicalChildren
 * merges the tick sets with the base children so that they take part in the logical tree.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge {
    /// <summary>
    /// Represents a circular scale &amp;mdash; essentially a circular segment.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
	[System.Windows.Markup.ContentProperty("TickSets")]
	public class CircularScale : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.ScaleBase {
        /// <summary>
        /// Created once in the constructor with this scale as its parent. TickSets has no setter,
        /// so this instance is kept for the life of the scale.
        /// </summary>
        private CircularTickSetCollection tickSets;
        public static readonly System.Windows.DependencyProperty RadiusProperty;
        public static readonly System.Windows.DependencyProperty StartAngleProperty;
        public static readonly System.Windows.DependencyProperty SweepAngleProperty;
		/// <summary>
		/// Cached validation delegates. The static constructor creates each one only if it is still
		/// null.
		/// </summary>
		private static System.Windows.ValidateValueCallback startAngleValidateCallback;
		private static System.Windows.ValidateValueCallback sweepAngleValidateCallback;

        // Methods
        /// <summary>
        /// Initializes a new instance of the CircularScale class.
        /// </summary>
        public CircularScale ()
        {
            this.tickSets = new CircularTickSetCollection(this);
            // Each new scale gets a 5-pixel bar as a local value.
            this.BarExtent = QuaneniaSoftware.Windows.Unit.Pixel(5.0);
        }
        
        protected override System.Windows.Size ArrangeOverride (System.Windows.Size finalSize)
        {
            // Every tick set is arranged over the full rectangle from the origin, so each one
            // works from the same centre and size as the scale bar drawn in OnRender.
            System.Windows.Rect finalRect = new System.Windows.Rect(new System.Windows.Point(0.0, 0.0), finalSize);
            foreach (QuaneniaSoftware.Windows.Controls.Gauge.CircularTickSet set in this.TickSets) {
                set.Arrange(finalRect);
            }
            return base.ArrangeOverride(finalSize);
        }

        [System.Windows.AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static QuaneniaSoftware.Windows.Unit GetRadius (System.Windows.DependencyObject obj)
        {
            if (obj == null)
            {
                // Rejecting null up front makes the failure name the argument, where obj.GetValue
                // would otherwise throw a NullReferenceException.
                throw new System.ArgumentNullException("obj");
            }
            return (QuaneniaSoftware.Windows.Unit) obj.GetValue(RadiusProperty);
        }
        
        [System.Windows.AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static double GetStartAngle (System.Windows.DependencyObject obj)
        {
            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }
            return (double) obj.GetValue(StartAngleProperty);
        }
        
        [System.Windows.AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static double GetSweepAngle (System.Windows.DependencyObject obj)
        {
            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }
            return (double) obj.GetValue(SweepAngleProperty);
        }
        
        protected override System.Windows.Size MeasureOverride (System.Windows.Size availableSize)
        {
            // Tick sets are measured without limits so they can report their natural size. Their
            // results do not change what this scale reports, which comes from the base class.
            System.Windows.Size infiniteSize = new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity);
            foreach (QuaneniaSoftware.Windows.Controls.Gauge.CircularTickSet set in this.TickSets)
            {
                set.Measure(infiniteSize);
            }
            return base.MeasureOverride(availableSize);
        }
        
        protected override void OnRender (System.Windows.Media.DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new System.ArgumentNullException("drawingContext");
            }
            // The bar is drawn only when it is visible and the sweep is non-zero. base.OnRender
            // still runs in every case.
            if (this.IsBarVisible && (this.SweepAngle != 0.0))
            {
                // Uses the same reference length as CircularRange.Radius (half the smaller side),
                // so ranges and the bar resolve Radius to the same number of pixels.
                double pixels = this.Radius.GetPixels(System.Math.Min(this.ActualWidth / 2.0, this.ActualHeight / 2.0));
                System.Windows.Point center = new System.Windows.Point(this.ActualWidth / 2.0, this.ActualHeight / 2.0);
                // The bar extent is resolved with the pixel radius as its reference length.
                double barExtent = this.BarExtent.GetPixels(pixels);
                // ArcPathGeometryParameters takes a single thickness, so the bar has a uniform
                // width, unlike the tapering band that CircularRange draws.
                System.Windows.Media.Geometry geometry = AlgorithmHelper.GetArcPathGeometry(new AlgorithmHelper.ArcPathGeometryParameters(center, pixels, barExtent, this.StartAngle, this.SweepAngle));
                System.Windows.Media.Pen pen = null;
                // A pen is built only when a border brush and a non-zero width are both set.
                // Otherwise the bar is filled without an outline.
                if ((this.BorderBrush != null) && (this.BorderWidth != 0.0))
                {
                    pen = new System.Windows.Media.Pen();
                    pen.Brush = this.BorderBrush;
                    pen.Thickness = this.BorderWidth;
                    pen.DashStyle = this.BorderDashStyle;
                }
                drawingContext.DrawGeometry(this.Background, pen, geometry);
            }
            base.OnRender(drawingContext);
        }
        
        public static void SetRadius (System.Windows.DependencyObject obj, QuaneniaSoftware.Windows.Unit value)
        {
            if (obj == null)
            {
                // Null is rejected here for the same reason as in the Get accessors.
                throw new System.ArgumentNullException("obj");
            }
            obj.SetValue(RadiusProperty, value);
        }
        
        public static void SetStartAngle (System.Windows.DependencyObject obj, double value)
        {
            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }
            obj.SetValue(StartAngleProperty, value);
        }
        
        public static void SetSweepAngle (System.Windows.DependencyObject obj, double value)
        {
            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }
            obj.SetValue(SweepAngleProperty, value);
        }
        
        static CircularScale ()
        {
            // AddOwner reuses the gauge's Radius property identifier, so a radius set on the gauge
            // and one read on the scale are the same property. The default here is 30 pixels, and
            // changing it affects both render and arrange.
            RadiusProperty = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.CircularGaugeBase.RadiusProperty.AddOwner(typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularScale), new System.Windows.FrameworkPropertyMetadata(QuaneniaSoftware.Windows.Unit.Pixel(30.0), System.Windows.FrameworkPropertyMetadataOptions.Inherits | System.Windows.FrameworkPropertyMetadataOptions.AffectsRender | System.Windows.FrameworkPropertyMetadataOptions.AffectsArrange));
            // StartAngle defaults to 0 and passes through ValidateStartAngle. The ternary reuses
            // the cached delegate if one already exists.
            StartAngleProperty = System.Windows.DependencyProperty.RegisterAttached("StartAngle", typeof(double), typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularScale), new System.Windows.FrameworkPropertyMetadata(0.0, System.Windows.FrameworkPropertyMetadataOptions.Inherits | System.Windows.FrameworkPropertyMetadataOptions.AffectsRender | System.Windows.FrameworkPropertyMetadataOptions.AffectsArrange), ((startAngleValidateCallback == null) ? (startAngleValidateCallback = new System.Windows.ValidateValueCallback(CircularScale.ValidateStartAngle)) : startAngleValidateCallback));
            // SweepAngle defaults to 360, which is a full circle, and passes through
            // ValidateSweepAngle.
            SweepAngleProperty = System.Windows.DependencyProperty.RegisterAttached("SweepAngle", typeof(double), typeof(QuaneniaSoftware.Windows.Controls.Gauge.CircularScale), new System.Windows.FrameworkPropertyMetadata(360.0, System.Windows.FrameworkPropertyMetadataOptions.Inherits | System.Windows.FrameworkPropertyMetadataOptions.AffectsRender | System.Windows.FrameworkPropertyMetadataOptions.AffectsArrange), ((sweepAngleValidateCallback == null) ? (sweepAngleValidateCallback = new System.Windows.ValidateValueCallback(CircularScale.ValidateSweepAngle)) : sweepAngleValidateCallback));
        }
        
        private static bool ValidateSweepAngle (object value)
        {
            // The bounds passed are 0 and 360. When this returns false, WPF rejects the assignment
            // with an ArgumentException.
            return QuaneniaSoftware.Windows.Data.ValidationHelper.ValidateDoubleIsBetweenInclusive(value, 0.0, 360.0);
        }
        
        private static bool ValidateStartAngle (object value)
        {
            // Start angles use the same 0 to 360 bounds as the sweep.
            return QuaneniaSoftware.Windows.Data.ValidationHelper.ValidateDoubleIsBetweenInclusive(value, 0.0, 360.0);
        }

        // Properties
        /// <summary>
        /// Gets or sets the radius of the circle used to define the scale rectangle.
        /// </summary>
        /// <value>The radius of the circle used to define the scale rectangle.</value>
        /// <remarks>
        /// This dependency property supports animation.
        /// </remarks>
        public QuaneniaSoftware.Windows.Unit Radius
        {
            get
            {
                return (QuaneniaSoftware.Windows.Unit) this.GetValue(RadiusProperty);
            }
            set
            {
                this.SetValue(RadiusProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the angle at which to start the scale sector (in degrees).
        /// </summary>
        /// <value>The angle at which to start the scale sector (in degrees).</value>
        /// <remarks>
        /// This dependency property supports animation.
        /// </remarks>
        public double StartAngle
        {
            get
            {
                return (double) this.GetValue(StartAngleProperty);
            }
            set
            {
                this.SetValue(StartAngleProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the sweep angle of the scale sector (in degrees).
        /// </summary>
        /// <value>The sweep angle of the scale sector (in degrees).</value>
        /// <remarks>
        /// This dependency property supports animation.
        /// </remarks>
        public double SweepAngle
        {
            get
            {
                return (double) this.GetValue(SweepAngleProperty);
            }
            set
            {
                this.SetValue(SweepAngleProperty, value);
            }
        }
        
        /// <summary>
        /// Gets a collection of <see cref="T:CircularTickSet" /> objects used to represent ticks rendered along the perimeter of the circular scale.
        /// </summary>
        /// <value>A collection of <see cref="T:CircularTickSet" /> objects used to represent ticks rendered along the perimeter of the circular scale.</value>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CircularTickSetCollection TickSets {
            get
			{
				// Returns the single collection created in the constructor.
				return tickSets;
			}
        }

        // Properties
        protected override System.Collections.IEnumerator LogicalChildren
        {
            get
            {
                // Combines the base logical children with the tick sets, so tick sets are reached
                // by logical-tree walks and inheritance lookups.
                return QuaneniaSoftware.Windows.LogicalTreeHelperExtended.Merge(new object[] { base.LogicalChildren, this.TickSets });
            }
        }
    }
}
