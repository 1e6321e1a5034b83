using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Products.Gauge;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>
	/// Represents the base functionality of a gauge element.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class GaugeElement : FrameworkElement, ILogicalParent, IVisualParent
	{
		VisualCollection visualCollection;

		/// <summary>
		/// Identifies the ZIndex dependency property.
		/// </summary>
		public static readonly DependencyProperty ZIndexProperty = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(GaugeElement), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnZIndexPropertyChanged)));

		/// <summary>
		/// Initializes a new instance of the <c>GaugeElement</c> class.
		/// </summary>
		protected GaugeElement()
		{
			this.visualCollection = new VisualCollection(this);
		}

		/// <summary>
		/// Called when the <see cref="ZIndexProperty"/> dependency property has changed.
		/// </summary>
		static void OnZIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if ((int)e.OldValue == (int)e.NewValue)
				return;

			// Get the element
			UIElement element = d as UIElement;
			if (element == null)
				return;

			// Try to get the parent GaugeElement
			GaugeElement parent = VisualTreeHelper.GetParent(element) as GaugeElement;
			if (parent == null)
				return;

			// Sort the children
			parent.SortVisualChild(element);
		}

		/// <summary>
		/// Re-sorts the specified visual child.
		/// </summary>
		void SortVisualChild(Visual visual)
		{
			if (visual == null)
				return;
			((IVisualParent)this).RemoveVisualChild(visual);
			((IVisualParent)this).AddVisualChild(visual);
		}
		
		/// <summary>
		/// Invalidates and updates the layout of the element.
		/// </summary>
		void UpdateLayoutHelper()
		{
			this.InvalidateArrange();
			this.InvalidateMeasure();
			this.InvalidateVisual();
			this.UpdateLayout();
		}

		#region ILogicalParent Implementation
		
		void QuaneniaSoftware.Windows.ILogicalParent.AddLogicalChild(object child)
		{
			this.AddLogicalChild(child);
		}

		void QuaneniaSoftware.Windows.ILogicalParent.RemoveLogicalChild(object child)
		{
			this.RemoveLogicalChild(child);
		}

		#endregion

		#region IVisualParent Implementation

		void QuaneniaSoftware.Windows.Media.IVisualParent.AddVisualChild(System.Windows.Media.Visual child)
		{
			int childZIndex = 0;

			// Get the ZIndex of the child being added
			UIElement childElement = child as UIElement;
			if (childElement != null)
				childZIndex = GetZIndex(childElement);

			int insertionIndex = -1;

			// Loop through the visuals looking for a higher ZIndex value
			for (int index = 0; index < this.VisualChildren.Count; index++)
			{
				int zIndex = 0;
				UIElement element = this.VisualChildren[index] as UIElement;
				if (element != null)
					zIndex = GetZIndex(element);

				// Insert the child before the first visual with a higher ZIndex
				if (zIndex > childZIndex)
				{
					insertionIndex = index;
					break;
				}
			}

			// If we didn't find a higher ZIndex above, add to the end of the list
			if ((insertionIndex < 0) || (insertionIndex >= this.VisualChildren.Count))
				this.VisualChildren.Add(child);
			else
				this.VisualChildren.Insert(insertionIndex, child);

			// Make sure we've updated the layout
			this.UpdateLayoutHelper();
		}

		void QuaneniaSoftware.Windows.Media.IVisualParent.RemoveVisualChild(System.Windows.Media.Visual child)
		{
			this.VisualChildren.Remove(child);

			// Make sure we've updated the layout
			this.UpdateLayoutHelper();
		}

		#endregion

		#region FrameworkElement Members

		/// <summary>
		/// Overridden.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			if ((index < 0) || (index >= this.VisualChildren.Count))
				throw new ArgumentOutOfRangeException("index");
			return this.VisualChildren[index];
		}
		
		#endregion

		/// <summary>
		/// Gets the visual collection for the visual tree.
		/// </summary>
		/// <returns>
		/// The visual collection for the visual tree.
		/// </returns>
		protected virtual VisualCollection VisualChildren
		{
			get { return this.visualCollection; }
		}


		/// <summary>
		/// Gets the number of visual child elements within this element.
		/// </summary>
		/// <returns>
		/// The number of visual child elements for this element.
		/// </returns>
		protected override int VisualChildrenCount
		{
			get { return this.VisualChildren.Count; }
		}

		#region Attached Properties

		/// <summary>
		/// Gets the value of the ZIndex attached property for a specified element.
		/// </summary>
		/// <param name="element">The element from which the property value is read.</param>
		/// <returns>The ZIndex property value for the element.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static int GetZIndex(UIElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			return (int)element.GetValue(GaugeElement.ZIndexProperty);			
		}

		/// <summary>
		/// Sets the value of the ZIndex attached property for a specified element.
		/// </summary>
		/// <param name="element">The element to which the attached property is written.</param>
		/// <param name="value">The needed ZIndex value.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetZIndex(UIElement element, int value)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(GaugeElement.ZIndexProperty, value);		
		}

		/// <summary>
		/// Gets or sets the Z-order distance of the <see cref="GaugeElement"/> within the owner.
		/// </summary>
		/// <remarks>
		/// A higher number is always visually in front of a lower number. The default ZIndex value is 0.
		/// </remarks>
		/// <value>An <see cref="System.Int32"/> value containing the Z-order distance of the element.</value>
		public int ZIndex
		{
			get { return (int)this.GetValue(ZIndexProperty); }
			set { this.SetValue(GaugeElement.ZIndexProperty, value); }
		}

		#endregion
	}
}
