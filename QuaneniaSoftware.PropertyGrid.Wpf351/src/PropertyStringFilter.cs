namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	using System;
	using System.ComponentModel;
	using System.Windows;
	using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

	/// <summary>
	/// Represents a filter that uses a string to test a property of an <see cref="IPropertyDataAccessor"/> object.
	/// </summary>
	/// <remarks>The results of this filter are determined by the <see cref="StringFilterOperation"/> property value.</remarks>
	[DesignTimeVisible(false)]
	public class PropertyStringFilter : StringFilterBase {

		/// <summary>
		/// Identifies the <see cref="Source"/> dependency property. 
		/// </summary>
		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(PropertyStringFilterSource), typeof(PropertyStringFilter), new FrameworkPropertyMetadata(PropertyStringFilterSource.ValueName, OnSourcePropertyChanged));

		private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((PropertyStringFilter)d).OnFilterChanged();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyStringFilter"/> class.
		/// </summary>
		public PropertyStringFilter() { }

		/// <summary>
		/// Tests a specified object and returns whether it passes the filter.
		/// </summary>
		/// <param name="dataAccessor">
		/// An <see cref="IDataAccessor"/> that should be tested to determine whether it passes
		/// the filter.
		/// </param>
		/// <returns><c>true</c> if the object passed the filter; otherwise, <c>false</c>.</returns>
		public override bool Filter(IDataAccessor dataAccessor) {
			string value = null;
			IPropertyDataAccessor propertyDataAccessor = dataAccessor as IPropertyDataAccessor;
			if (propertyDataAccessor != null) {
				if (this.IsEnabled) {
					switch (this.Source) {
						case PropertyStringFilterSource.Category:
							value = propertyDataAccessor.Category;
							break;
						case PropertyStringFilterSource.DisplayName:
							value = propertyDataAccessor.DisplayName;
							break;
						case PropertyStringFilterSource.Description:
							value = propertyDataAccessor.Description;
							break;
						case PropertyStringFilterSource.ValueName:
							value = propertyDataAccessor.ValueName;
							break;
						case PropertyStringFilterSource.ValueType:
							if (propertyDataAccessor.ValueType != null)
								value = propertyDataAccessor.ValueType.Name;
							break;
					}
				}
				else return false;
			}
			else return false;

			if (value == null)
				return false;
			return Filter(value);
		}

		/// <summary>
		/// Gets or sets the string value within an <see cref="IPropertyDataAccessor"/> object to test.
		/// </summary>
		/// <value>
		/// A <see cref="String"/> value within an <see cref="IPropertyDataAccessor"/> object to test.
		/// The default is <see cref="PropertyStringFilterSource.ValueName"/>.
		/// </value>
		public PropertyStringFilterSource Source {
			get { return (PropertyStringFilterSource)this.GetValue(SourceProperty); }
			set { this.SetValue(SourceProperty, value); }
		}

	}
}
