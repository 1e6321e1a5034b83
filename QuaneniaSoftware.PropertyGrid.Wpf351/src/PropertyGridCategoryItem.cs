using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	
	/// <summary>
	/// Represents a category in <see cref="PropertyGrid"/>.
	/// </summary>
	[ContentProperty("Accessors")]
	public class PropertyGridCategoryItem : PropertyGridItem, ICategoryDataAccessor {
		
		private DataAccessorCollection accessors;
		
		/// <summary>
		/// Initializes the <see cref="PropertyGridCategoryItem"/> class.
		/// </summary>
		static PropertyGridCategoryItem() {
			SortImportanceProperty.OverrideMetadata(typeof(PropertyGridCategoryItem), new FrameworkPropertyMetadata(PropertyGridSortImportance.Category));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGridCategoryItem"/> class.
		/// </summary>
		public PropertyGridCategoryItem() {
			this.accessors = new DataAccessorCollection(this);
		}

		/// <summary>
		/// Gets the collection of <see cref="IDataAccessor"/> instances.
		/// </summary>
		/// <value>An <see cref="DataAccessorCollection"/>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DataAccessorCollection Accessors {
			get { return this.accessors; }
		}

		/// <summary>
		/// Gets an enumerator for logical child elements of this element.
		/// </summary>
		/// <value>An <see cref="IEnumerator"/> instance.</value>
		protected override IEnumerator LogicalChildren {
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.Accessors); }
		}
	}
}
