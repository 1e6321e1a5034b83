using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Defines the appearance of a scale rendered on a linear gauge.
	/// </summary>
	[ContentProperty("TickSets")]
	[System.ComponentModel.DesignTimeVisible(false)]
	public class LinearScale : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.ScaleBase {

		private LinearTickSetCollection tickSets;

		/// <summary>
		/// Identifies the <see cref="BarAscent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BarAscentProperty = DependencyProperty.RegisterAttached("BarAscent", typeof(Unit), typeof(LinearScale), new FrameworkPropertyMetadata(Unit.Pixel(5), FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits), new ValidateValueCallback(Unit.ValidateIsPositive));

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearScale"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearScale() {
			this.tickSets = new LinearTickSetCollection(this);
		}

		/// <summary>
		/// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement" /> derived class. When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement" /> derived class.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size finalSize) {
			Rect rect = new Rect(new Point(0, 0), finalSize);
			foreach (LinearTickSet set in this.TickSets) set.Arrange(rect);
			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Gets or sets the ascent of the bar region.
		/// </summary>
		/// <value>The ascent of the bar region.</value>
		public Unit BarAscent {
			get { return (Unit)GetValue(BarAscentProperty); }
			set { SetValue(BarAscentProperty, value); }
		}

		/// <summary>
		/// Gets the <see cref="BarAscentProperty">BarAscent</see> attached property value of
		/// the specified <see cref="T:System.Windows.DependencyObject" />.
		/// </summary>
		/// <param name="obj">The object to get the property value on.</param>
		/// <returns>
		/// The <see cref="BarAscentProperty">BarAscent</see> attached property value of the
		/// specified <see cref="T:System.Windows.DependencyObject" />.
		/// </returns>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static Unit GetBarAscent(DependencyObject obj) {
			if (obj == null) throw new ArgumentNullException("obj");
			return (Unit)obj.GetValue(BarAscentProperty);
		}

		/// <summary>
		/// Gets an enumerator that can iterate the logical child elements of this element.
		/// </summary>
		/// <value>The enumerator.</value>
		protected override IEnumerator LogicalChildren {
			get { return QuaneniaSoftware.Windows.LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.TickSets); }
		}

		/// <summary>
		/// Provides the behavior for the Measure pass of layout. Classes can override this method to define their own Measure pass behavior.
		/// </summary>
		/// <param name="availableSize">The available size that is given by the parent object (often another control). This is a size to not exceed.</param>
		/// <returns>The size that this object determines it needs during layout, based on its calculations of child object allotted sizes.</returns>
		protected override Size MeasureOverride(Size availableSize) {
			Size infiniteSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			foreach (LinearTickSet set in this.TickSets) set.Measure(infiniteSize);
			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// Draws the content of a <see cref="T:System.Windows.Media.DrawingContext" /> for the linear gauge.
		/// </summary>
		/// <param name="drawingContext">The <see cref="T:System.Windows.Media.DrawingContext" /> to render to.</param>
		protected override void OnRender(DrawingContext drawingContext) {
			if (drawingContext == null) throw new ArgumentNullException("drawingContext");

			if (this.IsBarVisible) {
				Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
				double barExtent, barAscent;

				#region Horizontal

				if (this.Orientation == Orientation.Horizontal) {
					Unit barExtent2 = this.BarExtent;
					barExtent = barExtent2.GetPixels(this.ActualWidth);
					Unit barAscent2 = this.BarAscent;
					barAscent = barAscent2.GetPixels(this.ActualHeight);
				}

				#endregion

				#region Vertical

				else {
					Unit barAscent2 = this.BarAscent;
					barExtent = barAscent2.GetPixels(this.ActualWidth);
					Unit barExtent2 = this.BarExtent;
					barAscent = barExtent2.GetPixels(this.ActualHeight);
				}

				#endregion

				Pen cachedPen = null;
				if ((this.BorderBrush != null) && (this.BorderWidth != 0)) {
					cachedPen = new Pen();
					cachedPen.Brush = this.BorderBrush;
					cachedPen.Thickness = this.BorderWidth;
					cachedPen.DashStyle = this.BorderDashStyle;
				}
				Geometry geometry = new RectangleGeometry(new Rect(center.X - (barExtent / 2), center.Y - (barAscent / 2), barExtent, barAscent), 1, 1);
				drawingContext.DrawGeometry(this.Background, cachedPen, geometry);
			}
			base.OnRender(drawingContext);
		}

		/// <summary>
		/// Gets the orientation of the <see cref="QuaneniaSoftware.Windows.Controls.Gauge.Primitives.ScaleBase"/>.
		/// </summary>
		protected Orientation Orientation { get { return (Orientation)GetValue(LinearGauge.OrientationProperty); } }

		/// <summary>
		/// Sets <see cref="BarAscentProperty">BarAscent</see> attached property value on
		/// the specified <see cref="T:System.Windows.DependencyObject" />.
		/// </summary>
		/// <param name="obj">The object to get the property value on.</param>
		/// <param name="value">The property value.</param>
		public static void SetBarAscent(DependencyObject obj, Unit value) {
			if (obj == null) throw new ArgumentNullException("obj");
			obj.SetValue(BarAscentProperty, value);
		}

		/// <summary>
		/// Gets the tick sets associated with the scale.
		/// </summary>
		/// <value>The tick sets associated with the scale.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LinearTickSetCollection TickSets { get { return (this.tickSets); } }
	}

}
