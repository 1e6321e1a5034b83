namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	using System;
	using System.Windows;
	using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
	using System.ComponentModel;

	/// <summary>
	/// Represents a filter that tests a boolean property within an <see cref="IPropertyDataAccessor"/> object.
	/// </summary>
	[DesignTimeVisible(false)]
	public class PropertyBooleanFilter : BooleanFilterBase {

		/// <summary>
		/// Identifies the <see cref="Source"/> dependency property. 
		/// </summary>
		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(PropertyBooleanFilterSource), typeof(PropertyBooleanFilter), new FrameworkPropertyMetadata(PropertyBooleanFilterSource.IsReadOnly, OnSourcePropertyChanged));

		private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((PropertyBooleanFilter)d).OnFilterChanged();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyBooleanFilter"/> class.
		/// </summary>
		public PropertyBooleanFilter() { }

		/// <summary>
		/// Tests a specified object and returns whether it passes the filter.
		/// </summary>
		/// <param name="dataAccessor">
		/// An <see cref="IDataAccessor"/> that should be tested to determine whether it passes
		/// the filter.
		/// </param>
		/// <returns><c>true</c> if the object passed the filter; otherwise, <c>false</c>.</returns>
		public override bool Filter(IDataAccessor dataAccessor) {
			bool value = true;
			IPropertyDataAccessor propertyDataAccessor = dataAccessor as IPropertyDataAccessor;
			if (propertyDataAccessor != null) {
				if (this.IsEnabled) {
					switch (this.Source) {
						case PropertyBooleanFilterSource.CanReset:
							value = propertyDataAccessor.CanReset;
							break;
						case PropertyBooleanFilterSource.IsLimitedToStandardValues:
							value = propertyDataAccessor.IsLimitedToStandardValues;
							break;
						case PropertyBooleanFilterSource.IsMergable:
							value = propertyDataAccessor.IsMergable;
							break;
						case PropertyBooleanFilterSource.IsModified:
							value = propertyDataAccessor.IsModified;
							break;
						case PropertyBooleanFilterSource.IsReadOnly:
							value = propertyDataAccessor.IsReadOnly;
							break;
					}
				}
				else return false;

			}
			else return false;
			return Filter(value);
		}

		/// <summary>
		/// Gets or sets the boolean value within an <see cref="IPropertyDataAccessor"/> object to test.
		/// </summary>
		/// <value>
		/// A <see cref="Boolean"/> value within an <see cref="IPropertyDataAccessor"/> object to test.
		/// The default is <see cref="PropertyBooleanFilterSource.IsReadOnly"/>.
		/// </value>
		public PropertyBooleanFilterSource Source {
			get { return (PropertyBooleanFilterSource)this.GetValue(SourceProperty); }
			set { this.SetValue(SourceProperty, value); }
		}

	}
}
