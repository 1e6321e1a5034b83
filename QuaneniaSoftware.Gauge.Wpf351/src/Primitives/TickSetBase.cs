namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives {
    using QuaneniaSoftware.Windows.Data;
    using System;
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// Represents a collection of ticks.
    /// </summary>
    [DesignTimeVisible(false)]
    public abstract class TickSetBase : GaugeElement {
        public static readonly DependencyProperty IntervalOriginProperty;
        public static readonly DependencyProperty IsLogarithmicProperty;
        public static readonly DependencyProperty IsReversedProperty;
        public static readonly DependencyProperty LogarithmicBaseProperty;
        public static readonly DependencyProperty MajorIntervalProperty;
        public static readonly DependencyProperty MajorIntervalTypeProperty;
        public static readonly DependencyProperty MaximumProperty;
        public static readonly DependencyProperty MinimumProperty;
        public static readonly DependencyProperty MinorIntervalProperty;
        public static readonly DependencyProperty MinorIntervalTypeProperty;

        private static object CoerceMaximum(DependencyObject d, object baseValue) {
            if (GetIsLogarithmic(d)) return System.Math.Max((double)baseValue, 1);
            else return baseValue;
        }

        private static object CoerceMinimum(DependencyObject d, object baseValue) {
            if (GetIsLogarithmic(d)) return System.Math.Max((double)baseValue, 0);
            else return baseValue;
        }

        private static void OnIsLogarithmicChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            d.CoerceValue(MaximumProperty);
            d.CoerceValue(MinimumProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="IntervalOriginProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="IntervalOriginProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static IntervalOrigin GetIntervalOrigin(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (IntervalOrigin)obj.GetValue(IntervalOriginProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="IsLogarithmicProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="IsLogarithmicProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static bool GetIsLogarithmic(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(IsLogarithmicProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="IsReversedProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="IsReversedProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static bool GetIsReversed(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(IsReversedProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="LogarithmicBaseProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="LogarithmicBaseProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static double GetLogarithmicBase(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (double)obj.GetValue(LogarithmicBaseProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="MajorIntervalProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="MajorIntervalProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static double GetMajorInterval(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (double)obj.GetValue(MajorIntervalProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="MajorIntervalTypeProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="MajorIntervalTypeProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static IntervalType GetMajorIntervalType(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (IntervalType)obj.GetValue(MajorIntervalTypeProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="MaximumProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="MaximumProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static double GetMaximum(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (double)obj.GetValue(MaximumProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="MinimumProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="MinimumProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static double GetMinimum(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (double)obj.GetValue(MinimumProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="MinorIntervalProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="MinorIntervalProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static double GetMinorInterval(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (double)obj.GetValue(MinorIntervalProperty);
        }

        /// <summary>
        /// Gets the value of the <see cref="MinorIntervalTypeProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>The <see cref="MinorIntervalTypeProperty"/> property value for the element.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
        public static IntervalType GetMinorIntervalType(DependencyObject obj) {
            if (obj == null) throw new ArgumentNullException("obj");
            return (IntervalType)obj.GetValue(MinorIntervalTypeProperty);
        }

        /// <summary>
        /// Sets the <see cref="IntervalOriginProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetIntervalOrigin(DependencyObject obj, IntervalOrigin value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(IntervalOriginProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="IsLogarithmicProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetIsLogarithmic(DependencyObject obj, bool value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(IsLogarithmicProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="IsReversedProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetIsReversed(DependencyObject obj, bool value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(IsReversedProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="LogarithmicBaseProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetLogarithmicBase(DependencyObject obj, double value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(LogarithmicBaseProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="MajorIntervalProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetMajorInterval(DependencyObject obj, double value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(MajorIntervalProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="MajorIntervalTypeProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetMajorIntervalType(DependencyObject obj, IntervalType value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(MajorIntervalTypeProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="MaximumProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetMaximum(DependencyObject obj, double value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="MinimumProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetMinimum(DependencyObject obj, double value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(MinimumProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="MinorIntervalProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetMinorInterval(DependencyObject obj, double value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(MinorIntervalProperty, value);
        }

        /// <summary>
        /// Sets the <see cref="MinorIntervalTypeProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> to which the property value is written.</param>
        /// <param name="value">The property value for the element.</param>
        public static void SetMinorIntervalType(DependencyObject obj, IntervalType value) {
            if (obj == null) throw new ArgumentNullException("obj");
            obj.SetValue(MinorIntervalTypeProperty, value);
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="IntervalOriginProperty"/> dependency property.
        /// </summary>
        /// <value><c>Minimum</c></value>
        public IntervalOrigin IntervalOrigin {
            get { return (IntervalOrigin)GetValue(IntervalOriginProperty); }
            set { SetValue(IntervalOriginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="IsLogarithmicProperty"/> dependency property.
        /// </summary>
        /// <value><c>false</c></value>
        public bool IsLogarithmic {
            get { return (bool)GetValue(IsLogarithmicProperty); }
            set { SetValue(IsLogarithmicProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="IsReversedProperty"/> dependency property.
        /// </summary>
        /// <value><c>false</c></value>
        public bool IsReversed {
            get { return (bool)GetValue(IsReversedProperty); }
            set { SetValue(IsReversedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="LogarithmicBaseProperty"/> dependency property.
        /// </summary>
        /// <value><c>10</c></value>
        public double LogarithmicBase {
            get { return (double)GetValue(LogarithmicBaseProperty); }
            set { SetValue(LogarithmicBaseProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="MajorIntervalProperty"/> dependency property.
        /// </summary>
        /// <value><c>10</c></value>
        public double MajorInterval {
            get { return (double)GetValue(MajorIntervalProperty); }
            set { SetValue(MajorIntervalProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="MajorIntervalTypeProperty"/> dependency property.
        /// </summary>
        /// <value><c>Auto</c></value>
        public IntervalType MajorIntervalType {
            get { return (IntervalType)GetValue(MajorIntervalTypeProperty); }
            set { SetValue(MajorIntervalTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="MaximumProperty"/> dependency property.
        /// </summary>
        /// <value>100</value>
        public double Maximum {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="MinimumProperty"/> dependency property.
        /// </summary>
        /// <value><c>0</c></value>
        public double Minimum {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="MinorIntervalProperty"/> dependency property.
        /// </summary>
        /// <value><c>2</c></value>
        public double MinorInterval {
            get { return (double)GetValue(MinorIntervalProperty); }
            set { SetValue(MinorIntervalProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="MinorIntervalTypeProperty"/> dependency property.
        /// </summary>
        /// <value><c>Auto</c></value>
        public IntervalType MinorIntervalType {
            get { return (IntervalType)GetValue(MinorIntervalTypeProperty); }
            set { SetValue(MinorIntervalTypeProperty, value); }
        }

        static TickSetBase() {
            // Register dependency properties

            IntervalOriginProperty = DependencyProperty.RegisterAttached("IntervalOrigin", typeof(IntervalOrigin), typeof(TickSetBase),
                new FrameworkPropertyMetadata(IntervalOrigin.Minimum,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            IsLogarithmicProperty = DependencyProperty.RegisterAttached("IsLogarithmic", typeof(bool), typeof(TickSetBase),
                new FrameworkPropertyMetadata(false,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits
                   , OnIsLogarithmicChanged));

            IsReversedProperty = DependencyProperty.RegisterAttached("IsReversed", typeof(bool), typeof(TickSetBase),
                new FrameworkPropertyMetadata(false,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            LogarithmicBaseProperty = DependencyProperty.RegisterAttached("LogarithmicBase", typeof(double), typeof(TickSetBase),
                new FrameworkPropertyMetadata(10.0,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            MajorIntervalProperty = DependencyProperty.RegisterAttached("MajorInterval", typeof(double), typeof(TickSetBase),
                new FrameworkPropertyMetadata(10.0,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits)
                   , ValidationHelper.ValidateDoubleIsPositiveOrNaN);

            MajorIntervalTypeProperty = DependencyProperty.RegisterAttached("MajorIntervalType", typeof(IntervalType), typeof(TickSetBase),
                new FrameworkPropertyMetadata(IntervalType.Auto,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            MaximumProperty = DependencyProperty.RegisterAttached("Maximum", typeof(double), typeof(TickSetBase),
                new FrameworkPropertyMetadata(100.0,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits
                   , null, CoerceMaximum));

            MinimumProperty = DependencyProperty.RegisterAttached("Minimum", typeof(double), typeof(TickSetBase),
                new FrameworkPropertyMetadata(0.0,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits
                   , null, CoerceMinimum));

            MinorIntervalProperty = DependencyProperty.RegisterAttached("MinorInterval", typeof(double), typeof(TickSetBase),
                new FrameworkPropertyMetadata(2.0,
                    FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits)
                   , ValidationHelper.ValidateDoubleIsPositiveOrNaN);

            MinorIntervalTypeProperty = DependencyProperty.RegisterAttached("MinorIntervalType", typeof(IntervalType), typeof(TickSetBase),
                new FrameworkPropertyMetadata(IntervalType.Auto,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TickSetBase"/> class.
        /// </summary>
        protected TickSetBase() {
        }
    }
}
