using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a collection of <see cref="IDataAccessor"/> instances.
	/// </summary>
	public class DataAccessorCollection : QuaneniaSoftware.Windows.LogicalChildrenCollection<IDataAccessor> {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessorCollection"/> class.
		/// </summary>
		public DataAccessorCollection() : base((ILogicalParent)null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessorCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent <see cref="ILogicalParent"/> instance for which this <see cref="DataAccessorCollection"/> belongs.</param>
		public DataAccessorCollection(ILogicalParent parent) : base(parent) {}

		/// <summary>
		/// Gets the <see cref="IDataAccessor"/> item with the specified name.
		/// </summary>
		/// <value>The <see cref="IDataAccessor"/> item with the specified name.</value>
		/// <param name="name">The name of the property to access.</param>
		/// <returns>The <see cref="IDataAccessor"/> item with the specified name; otherwise, <c>null</c> if not found.</returns>
		public IDataAccessor this[string name] {
			get {
				foreach (IDataAccessor child in this) {
					if ((child != null) && (child.DisplayName == name))
						return child;
				}
				return null;
			}
		}

	}

	/// <summary>
	/// Represents a <see cref="PropertyGrid"/> data accessor that is used to represent a category.
	/// </summary>
	public class CategoryDataAccessor : DataAccessorBase, ICategoryDataAccessor {
	
		private DataAccessorCollection accessors;
		private string displayName;
			
		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryDataAccessor"/> class.
		/// </summary>
		/// <param name="displayName">The display name of the category.</param>
		public CategoryDataAccessor(string displayName) {
			this.displayName = displayName;
		}

		/// <summary>
		/// Gets the collection containing the individual <see cref="IDataAccessor"/> instances.
		/// </summary>
		/// <value>The <see cref="DataAccessorCollection"/> containing <see cref="IDataAccessor"/> instances.</value>
		public DataAccessorCollection Accessors {
			get {
				if (accessors == null) 
					accessors = new DataAccessorCollection();
				return accessors;
			}
		}
		
		/// <summary>
		/// Gets the display name of the <see cref="IDataAccessor"/>.
		/// </summary>
		/// <value>The display name of the <see cref="IDataAccessor"/>.</value>
		public override string DisplayName {
			get { return displayName; }
		}
			
		/// <summary>
		/// Gets the description of the <see cref="IDataAccessor"/>.
		/// </summary>
		/// <value>The description of the <see cref="IDataAccessor"/>.</value>
		public override string Description {
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the sorting importance of the object.
		/// </summary>
		/// <value>The sorting importance of the data model.</value>
		public override PropertyGridSortImportance SortImportance {
			get { return PropertyGridSortImportance.Category; }
		}

	}

	/// <summary>
	/// Represents a <see cref="PropertyGrid"/> data accessor that can display a <see cref="CategoryEditor"/> instance in the position of a <see cref="CategoryDataAccessor"/>.
	/// </summary>
	public class CategoryEditorDataAccessor : DataAccessorBase, ICategoryEditorDataAccessor, IWeakEventListener {

		private string displayName;
		private DataTemplate editorTemplate;
		private object editorTemplateKey;
		private string description;
		private PropertyDataAccessorCollection properties;
		private Dictionary<IDataAccessorNotifier, bool> hookedProperties;

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryEditorDataAccessor"/> class.
		/// </summary>
		/// <param name="displayName">The display name of the category editor.</param>
		/// <param name="description">The description of the category editor.</param>
		public CategoryEditorDataAccessor(string displayName, string description) {
			this.displayName = displayName;
			this.description = description;
		}
			
		/// <summary>
		/// Gets or sets the template used to edit properties defined in this category, if enabled.  If null, a default template is used.
		/// </summary>
		public DataTemplate EditorTemplate {
			get { return editorTemplate; }
			set { editorTemplate = value; }
		}

		/// <summary>
		/// Gets or sets the template key used to lookup the editor template from resources.
		/// </summary>
		/// <value>The template key of the editor template.</value>
		public object EditorTemplateKey {
			get { return editorTemplateKey; }
			set { editorTemplateKey = value; }
		}

		/// <summary>
		/// Gets the collection containing the individual <see cref="IPropertyDataAccessor"/> instances.
		/// </summary>
		/// <value>The <see cref="PropertyDataAccessorCollection"/> containing <see cref="IPropertyDataAccessor"/> instances.</value>
		public PropertyDataAccessorCollection Properties {
			get { 
				if (properties == null) {
					properties = new PropertyDataAccessorCollection();
					properties.CollectionChanged += new NotifyCollectionChangedEventHandler(properties_CollectionChanged);
				}
				
				return properties; 
			}
		}

		#region IWeakEventListener Implementation

		/// <summary>
		/// Receives events from the centralized event manager.
		/// </summary>
		/// <param name="managerType">The type of the <see cref="WeakEventManager"/> calling this method.</param>
		/// <param name="sender">Object that originated the event.</param>
		/// <param name="e">Event data.</param>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
			if (typeof(DataAccessorNotifierEventManager) == managerType) {
				RoutedEventArgs routedEventArgs = e as RoutedEventArgs;
				if (routedEventArgs != null)
					OnNotify(routedEventArgs);
				return true;
			}
			return false;
		}

		#endregion

		private void properties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			this.HookProperties();
		}

		private void HookProperties() {
			
			// Unhook properties
			if (hookedProperties != null) {
				IDataAccessorNotifier[] dataAccessors = hookedProperties.Keys.ToArray();
				foreach (IDataAccessorNotifier dataAccessor in dataAccessors)
					hookedProperties[dataAccessor] = false;
			}

			// Hook properties
			if ((properties != null) && (properties.Count > 0)) {
				if (hookedProperties == null)
					hookedProperties = new Dictionary<IDataAccessorNotifier, bool>();

				foreach (IPropertyDataAccessor propertyDataAccessor in properties) {
					IDataAccessorNotifier notifier = propertyDataAccessor as IDataAccessorNotifier;
					
					if (notifier != null) {
						// Only hook new properties
						if (!hookedProperties.ContainsKey(notifier))
							DataAccessorNotifierEventManager.AddListener(notifier, this);
						hookedProperties[notifier] = true;
					}
				}
			}

			// Remove unhooked properties
			if (hookedProperties != null) {
				foreach (IDataAccessorNotifier dataAccessor in hookedProperties.Where(pair => !pair.Value).Select(pair => pair.Key).ToArray()) {
					DataAccessorNotifierEventManager.RemoveListener(dataAccessor, this);
					hookedProperties.Remove(dataAccessor);
				}
			}
		}

		#region ICategoryEditorDataAccessor Members

		/// <summary>
		/// Gets the description for the data model.
		/// </summary>
		/// <value>The description for the data model.</value>
		public override string Description {
			get { return description; }
		}
					
		/// <summary>
		/// Gets the display name for the data model.
		/// </summary>
		/// <value>The display name for the data model.</value>
		public override string DisplayName {
			get { return displayName; }
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Gets an instance of a <see cref="CategoryEditorDataAccessor"/> based on a <see cref="CategoryEditor"/> instance.
		/// </summary>
		/// <param name="editor">The <see cref="CategoryEditor"/> for which to create the data accessor.</param>
		/// <returns>A <see cref="CategoryEditorDataAccessor"/> instance.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public static CategoryEditorDataAccessor FromCategoryEditor(CategoryEditor editor) {
			if (editor == null) throw new ArgumentNullException("editor");
			return new CategoryEditorDataAccessor(editor.DisplayName, editor.Description) {
				EditorTemplate = editor.EditorTemplate,
				EditorTemplateKey = editor.EditorTemplateKey,
			};
		}

		#endregion

		/// <summary>
		/// Gets the sorting importance of the object.
		/// </summary>
		/// <value>The sorting importance of the data model.</value>
		public override PropertyGridSortImportance SortImportance {
			get { return PropertyGridSortImportance.CategoryEditor; }
		}
	}
}
