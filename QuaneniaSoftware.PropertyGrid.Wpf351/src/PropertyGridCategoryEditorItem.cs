#define CODE_ANALYSIS

using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Markup;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	/// <summary>
	/// Represents a category editor in <see cref="PropertyGrid"/> that supports two-way editing for multiple properties.
	/// </summary>
	[ContentProperty("Properties")]
	public class PropertyGridCategoryEditorItem : PropertyGridItem, ICategoryEditorDataAccessor {
		
		private PropertyDataAccessorCollection data;
		
		/// <summary>
		/// Identifies the <see cref="EditorTemplate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditorTemplateProperty;

		/// <summary>
		/// Identifies the <see cref="EditorTemplateKey"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditorTemplateKeyProperty;

		/// <summary>
		/// Initializes the <see cref="PropertyGridCategoryEditorItem"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static PropertyGridCategoryEditorItem() {
			EditorTemplateProperty = DependencyProperty.Register("EditorTemplate", typeof(DataTemplate), typeof(PropertyGridCategoryEditorItem), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnEditorTemplatePropertyValueChanged)));
			EditorTemplateKeyProperty = DependencyProperty.Register("EditorTemplateKey", typeof(ResourceKey), typeof(PropertyGridCategoryEditorItem), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnEditorTemplateKeyPropertyValueChanged)));
			SortImportanceProperty.OverrideMetadata(typeof(PropertyGridCategoryEditorItem), new FrameworkPropertyMetadata(PropertyGridSortImportance.CategoryEditor));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGridCategoryEditorItem"/> class.
		/// </summary>
		public PropertyGridCategoryEditorItem() {
			this.data = new PropertyDataAccessorCollection(this);
		}
		
		/// <summary>
		/// Gets or sets the <see cref="DataTemplate"/> used to edit the properties.
		/// </summary>
		/// <value>A <see cref="DataTemplate"/>.</value>
		public DataTemplate EditorTemplate {
			get { return (DataTemplate)GetValue(EditorTemplateProperty); }
			set { SetValue(EditorTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the key used to identify the <see cref="EditorTemplate"/>.
		/// </summary>
		/// <value>A <see cref="ResourceKey"/> value or <see langword="null"/> if not set.</value>
		public object EditorTemplateKey {
			get { return GetValue(EditorTemplateKeyProperty); }
			set { SetValue(EditorTemplateKeyProperty, value); }
		}
		
		/// <summary>
		/// Gets the collection of <see cref="IPropertyDataAccessor"/> instances.
		/// </summary>
		/// <value>An <see cref="PropertyDataAccessorCollection"/>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PropertyDataAccessorCollection Properties {
			get { return this.data; }
		}

		/// <summary>
		/// Called when the <see cref="EditorTemplateProperty"/> is changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">The event arguments describing the property change.</param>
		private static void OnEditorTemplatePropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridCategoryEditorItem target = (PropertyGridCategoryEditorItem)d;
			target.OnPropertyChanged("EditorTemplate");
		}
		
		/// <summary>
		/// Called when the <see cref="EditorTemplateKeyProperty"/> is changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">The event arguments describing the property change.</param>
		private static void OnEditorTemplateKeyPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridCategoryEditorItem target = (PropertyGridCategoryEditorItem)d;
			target.OnPropertyChanged("EditorTemplateKey");
		}
		
		/// <summary>
		/// Gets an enumerator for logical child elements of this element.
		/// </summary>
		/// <value>An <see cref="IEnumerator"/> instance.</value>
		protected override IEnumerator LogicalChildren {
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.Properties); }
		}
	}
}
