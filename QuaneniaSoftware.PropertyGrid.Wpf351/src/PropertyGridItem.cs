// Own type of the property grid: the base of the items declared in PropertyGrid.Properties.
using System.ComponentModel;
using System.Windows;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	/// <summary>
	/// Represents the base class of the data accessors that can be declared in a <see cref="PropertyGrid"/>.
	/// </summary>
	public abstract class PropertyGridItem : FrameworkContentElement, IDataAccessor, ILogicalParent, INotifyPropertyChanged {

		/// <summary>Identifies the <c>Description</c> dependency property.</summary>
		public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(PropertyGridItem), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the <c>DisplayName</c> dependency property.</summary>
		public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(PropertyGridItem), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the <c>Visibility</c> dependency property.</summary>
		public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(PropertyGridItem), new FrameworkPropertyMetadata(Visibility.Visible));

		/// <summary>Identifies the <c>SortImportance</c> dependency property.</summary>
		public static readonly DependencyProperty SortImportanceProperty = DependencyProperty.Register("SortImportance", typeof(PropertyGridSortImportance), typeof(PropertyGridItem), new FrameworkPropertyMetadata(PropertyGridSortImportance.Properties));

		/// <summary>Occurs when a property value changes.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Gets or sets the description.</summary>
		public string Description {
			get { return (string)GetValue(DescriptionProperty); }
			set { SetValue(DescriptionProperty, value); }
		}

		/// <summary>Gets or sets the display name.</summary>
		public string DisplayName {
			get { return (string)GetValue(DisplayNameProperty); }
			set { SetValue(DisplayNameProperty, value); }
		}

		/// <summary>Gets or sets the visibility of the item's row.</summary>
		public Visibility Visibility {
			get { return (Visibility)GetValue(VisibilityProperty); }
			set { SetValue(VisibilityProperty, value); }
		}

		/// <summary>Gets or sets the sort importance.</summary>
		public PropertyGridSortImportance SortImportance {
			get { return (PropertyGridSortImportance)GetValue(SortImportanceProperty); }
			set { SetValue(SortImportanceProperty, value); }
		}

		void ILogicalParent.AddLogicalChild(object child) { this.AddLogicalChild(child); }

		void ILogicalParent.RemoveLogicalChild(object child) { this.RemoveLogicalChild(child); }

		/// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
		/// <param name="propertyName">The name of the changed property.</param>
		protected void OnPropertyChanged(string propertyName) {
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
