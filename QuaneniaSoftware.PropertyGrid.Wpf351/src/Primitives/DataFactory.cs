#define CODE_ANALYSIS

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Provides an abstract base class with methods to support implementation of the
	///		<see cref="IDataFactory"/> interface.
	/// </summary>
	/// <remarks>
	/// <para>Inheritors should override the <see cref="GetProperties"/> method.</para>
	/// </remarks>
	/////////////////////////////////////////////////////////////////////////////////////////////////
	public abstract class DataFactory : IDataFactory {

		/////////////////////////////////////////////////////////////////////////////////////////////
		private class CategoryEditorEntry {

			// Private fields
			private ICategoryEditorDataAccessor dataAccessor;
			private CategoryEditor editor;

			/// <summary>
			/// Initializes a new instance of the <see cref="CategoryEditorEntry"/> class.
			/// </summary>
			/// <param name="editor">A <see cref="CategoryEditor"/>.</param>
			/// <param name="dataAccessor">An <see cref="ICategoryEditorDataAccessor"/>.</param>
			public CategoryEditorEntry(CategoryEditor editor, ICategoryEditorDataAccessor dataAccessor) {
				this.DataAccessor = dataAccessor;
				this.Editor = editor;
			}


			/// <summary>
			/// Gets the <see cref="ICategoryEditorDataAccessor"/>.
			/// </summary>
			public ICategoryEditorDataAccessor DataAccessor {
				get { return this.dataAccessor; }
				private set { this.dataAccessor = value; }
			}


			/// <summary>
			/// Gets the <see cref="CategoryEditor"/>.
			/// </summary>
			public CategoryEditor Editor {
				get { return this.editor; }
				private set { this.editor = value; }
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		private class CategoryEntry {

			// Private fields
			private List<CategoryEditorEntry> editors;
			private ICategoryDataAccessor item;

			/// <summary>
			/// Initializes a new instance of the <see cref="CategoryEntry"/> class.
			/// </summary>
			/// <param name="item">An <see cref="ICategoryDataAccessor"/> that holds the category item.</param>
			public CategoryEntry(ICategoryDataAccessor item) {
				this.Item = item;
			}


			/// <summary>
			/// Attempts to add the property data accessor if the category is not consumed by one of 
			///		the editors.
			/// </summary>
			/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> to add.</param>
			public void AddPropertyAccessorIfUnconsumed(IPropertyDataAccessor propertyDataAccessor) {
				foreach (CategoryEditorEntry entry in this.Editors) {
					if (entry.Editor.ConsumesProperty(propertyDataAccessor)) {
						entry.DataAccessor.Properties.Add(propertyDataAccessor);
						return;
					}
				}

				// When we've looped through all editors, add it to the category mix
				this.Item.Accessors.Add(propertyDataAccessor);
			}


			/// <summary>
			/// Gets the collection of <see cref="CategoryEditorEntry"/> items in this category.
			/// </summary>
			/// <value>A collection of <see cref="CategoryEditorEntry"/> items in this category.</value>
			public List<CategoryEditorEntry> Editors {
				get {
					if (this.editors == null) this.editors = new List<CategoryEditorEntry>();
					return this.editors;
				}
			}


			/// <summary>
			/// Gets the <see cref="ICategoryDataAccessor"/> that holds the category item.
			/// </summary>
			public ICategoryDataAccessor Item {
				get { return this.item; }
				private set { this.item = value; }
			}
		}


		/////////////////////////////////////////////////////////////////////////////////////////////
		private class PropertyDataAccessorEqualityComparer : IEqualityComparer<IPropertyDataAccessor> {

			/////////////////////////////////////////////////////////////////////////////////////////
			/// <summary>
			/// Determines whether the specified objects are equal.
			/// </summary>
			/// <param name="x">The first <see cref="IPropertyDataAccessor"/> to compare.</param>
			/// <param name="y">The second <see cref="IPropertyDataAccessor"/> to compare.</param>
			/// <returns><c>true</c> if the specified objects are equal; otherwise, <c>false</c>.</returns>
			/////////////////////////////////////////////////////////////////////////////////////////
			public bool Equals(IPropertyDataAccessor x, IPropertyDataAccessor y) {
				if ((x == null) && (y == null)) return true;
				if ((x != null) && (y != null)) {
					if (x.ValueName == y.ValueName) {
						return (x.ValueType == y.ValueType);
					}
				}
				return false;
			}


			/////////////////////////////////////////////////////////////////////////////////////////
			/// <summary>
			/// Returns a hash code for the specified <see cref="IPropertyDataAccessor"/>.
			/// </summary>
			/// <param name="obj">The <see cref="IPropertyDataAccessor"/> for which a hash code is to be returned.</param>
			/// <returns>A hash code for the specified <see cref="IPropertyDataAccessor"/>.</returns>
			/////////////////////////////////////////////////////////////////////////////////////////
			public int GetHashCode(IPropertyDataAccessor obj) {
				if (obj == null) throw new ArgumentNullException("obj");

				string name = obj.ValueName;
				Type type = obj.ValueType;

				if (name != null) {
					if (type != null) return (name.GetHashCode() << 5) + name.GetHashCode() ^ type.GetHashCode();
					return name.GetHashCode();
				}
				else if (type != null) return type.GetHashCode();
				return 0;
			}
		}

		private static Converter<Freezable, bool> isFrozenConverter;


		/////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns a list of <see cref="IDataAccessor"/> items for the specified values.
		/// </summary>
		/// <param name="values">An array of values whose members are to be enumerated.</param>
		/// <param name="options">A <see cref="DataFactoryOptions"/> instance.</param>
		/// <returns>A list of <see cref="IDataAccessor"/> items for the specified values.</returns>
		/////////////////////////////////////////////////////////////////////////////////////////////
		public virtual IList<IDataAccessor> GetDataAccessors(object[] values, DataFactoryOptions options) {
			IList<IPropertyDataAccessor> list = this.GetProperties(values, options);
			if ((list == null) || (list.Count == 0)) {
				// Use the additional properties only
				list = options.Properties;
			}
			else if (options.Properties != null) {
				// Append the additional properties
				IPropertyDataAccessor[] properties = options.Properties;
				for (int index = 0; index < properties.Length; index++) {
					list.Add(properties[index]);
				}
			}
			if ((list == null) || (list.Count == 0)) return null;

			IList<IDataAccessor> result = new List<IDataAccessor>(list.Count);

			// Prepare categorized list (if necessary)
			Dictionary<string, CategoryEntry> categories = null;

			// Enumerate the properties
			string propertyCategoryTitle;
			foreach (IPropertyDataAccessor item in list) {
				if (options.IsCategorized) {
					if (categories == null) categories = new Dictionary<string, CategoryEntry>();

					// Check for mergable category from the property 
					propertyCategoryTitle = item.Category;
					if (propertyCategoryTitle == null) propertyCategoryTitle = "";

					// Properties without a category go to the miscellaneous category
					if ("" == propertyCategoryTitle) propertyCategoryTitle = options.MiscCategoryTitle;

					// If title is not null, process it
					if (propertyCategoryTitle != null) {
						// Get the category container
						CategoryEntry categoryEntry = null;
						if (!categories.TryGetValue(propertyCategoryTitle, out categoryEntry)) {
							ICategoryDataAccessor accessor = this.CreateCategoryDataAccessor(propertyCategoryTitle);
							categoryEntry = new CategoryEntry(accessor);
							categories.Add(propertyCategoryTitle, categoryEntry);

							// Add the category editors that belong to the category
							if (options.CategoryEditors != null) {
								CategoryEditor[] categoryEditors = options.CategoryEditors;
								for (int index = 0; index < categoryEditors.Length; index++) {
									CategoryEditor categoryEditor = categoryEditors[index];
									if ((categoryEditor.Category == propertyCategoryTitle) ||
										(("" == categoryEditor.Category) && (propertyCategoryTitle == options.MiscCategoryTitle))) {
										ICategoryEditorDataAccessor editorAccessor = this.CreateCategoryEditorDataAccessor(categoryEditor);
										accessor.Accessors.Add(editorAccessor);
										categoryEntry.Editors.Add(new CategoryEditorEntry(categoryEditor, editorAccessor));
									}
								}
							}
						}

						// Add the item
						categoryEntry.AddPropertyAccessorIfUnconsumed(item);

						continue;
					}
				}

				// When we've fallen through, add the accessor to the result
				result.Add(item);
			}

			// Handle categorized properties
			if (categories != null) {
				foreach (CategoryEntry item in categories.Values) {
					if (item.Item.Accessors.Count > 0) result.Add(item.Item);
				}
			}

			// Return the result
			return result;
		}


		/////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Creates a new <see cref="ICategoryDataAccessor"/> for the specified display name.
		/// </summary>
		/// <param name="displayName">The display name for the <see cref="ICategoryDataAccessor"/>.</param>
		/// <returns>A new <see cref="ICategoryDataAccessor"/> for the specified display name.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		/////////////////////////////////////////////////////////////////////////////////////////////
		protected virtual ICategoryDataAccessor CreateCategoryDataAccessor(string displayName) {
			return new CategoryDataAccessor(displayName);
		}


		/////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Creates a new <see cref="ICategoryEditorDataAccessor"/> for the specified <see cref="CategoryEditor"/>.
		/// </summary>
		/// <param name="categoryEditor">The <see cref="CategoryEditor"/> to create an accessor for.</param>
		/// <returns>A new <see cref="ICategoryEditorDataAccessor"/> for the specified <see cref="CategoryEditor"/>.</returns>
		/////////////////////////////////////////////////////////////////////////////////////////////
		protected virtual ICategoryEditorDataAccessor CreateCategoryEditorDataAccessor(CategoryEditor categoryEditor) {
			return CategoryEditorDataAccessor.FromCategoryEditor(categoryEditor);
		}


		/////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Creates a new <see cref="IPropertyDataAccessor"/> for the specified property data accessors.
		/// </summary>
		/// <param name="parent">The parent <see cref="IPropertyDataAccessor"/>.</param>
		/// <param name="propertyDataAccessors">
		///		A list of <see cref="IPropertyDataAccessor"/> instances to merge into a new <see cref="IPropertyDataAccessor"/>.
		///	</param>
		/// <returns>A new <see cref="IPropertyDataAccessor"/> for the specified property data accessors.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		/////////////////////////////////////////////////////////////////////////////////////////////
		protected virtual IPropertyDataAccessor CreateMergedPropertyDataAccessor(IPropertyDataAccessor parent, IList<IPropertyDataAccessor> propertyDataAccessors) {
			return new MergedPropertyDataAccessor(parent, propertyDataAccessors);
		}


		/////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns a list of <see cref="IPropertyDataAccessor"/> items for the specified values.
		/// </summary>
		/// <param name="values">An array of values whose members are to be enumerated.</param>
		/// <param name="options">A <see cref="DataFactoryOptions"/> instance.</param>
		/// <returns>A list of <see cref="IPropertyDataAccessor"/> items for the specified values.</returns>
		/////////////////////////////////////////////////////////////////////////////////////////////
		public virtual IList<IPropertyDataAccessor> GetProperties(object[] values, DataFactoryOptions options) {
			if ((values == null) || (values.Length == 0)) return null;

			// A single value needs no merging
			if (values.Length == 1) {
				if (IsFrozenObject(values[0])) return null;
				return this.GetProperties(values[0], options);
			}

			// Build mergable lists
			Dictionary<IPropertyDataAccessor, List<IPropertyDataAccessor>> mergeableItemLists = new Dictionary<IPropertyDataAccessor, List<IPropertyDataAccessor>>(new PropertyDataAccessorEqualityComparer());
			foreach (object obj in values) {
				// Make sure it's not frozen (IsFrozenObject will invoke on a different thread if necessary)
				if (IsFrozenObject(obj)) return null;

				// Get the properties
				IList<IPropertyDataAccessor> properties = this.GetProperties(obj, options);
				if ((properties == null) || (properties.Count == 0)) continue;

				foreach (IPropertyDataAccessor item in properties) {
					if ((item != null) && (item.IsMergable)) {
						List<IPropertyDataAccessor> existingItems = null;
						if (!mergeableItemLists.TryGetValue(item, out existingItems)) {
							existingItems = new List<IPropertyDataAccessor>(values.Length);
							mergeableItemLists.Add(item, existingItems);
						}
						existingItems.Add(item);
					}
				}
			}

			List<IPropertyDataAccessor> result = new List<IPropertyDataAccessor>(mergeableItemLists.Count);

			// Create the result
			foreach (KeyValuePair<IPropertyDataAccessor, List<IPropertyDataAccessor>> entry in mergeableItemLists) {
				// Can't merge if the accessor isn't in all selected objects
				if (entry.Value.Count != values.Length) continue;

				result.Add(this.CreateMergedPropertyDataAccessor(options.ParentAccessor as IPropertyDataAccessor, entry.Value));
			}

			// Return the result
			return result;
		}


		/////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns a list of <see cref="IPropertyDataAccessor"/> items for the specified value.
		/// </summary>
		/// <param name="value">The value whose members are to be enumerated.</param>
		/// <param name="options">A <see cref="DataFactoryOptions"/> instance.</param>
		/// <returns>A list of <see cref="IPropertyDataAccessor"/> items for the specified value.</returns>
		/////////////////////////////////////////////////////////////////////////////////////////////
		protected abstract IList<IPropertyDataAccessor> GetProperties(object value, DataFactoryOptions options);


		/////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns a value indicating whether the specified value is frozen, checking on the thread of its Dispatcher.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <returns>
		/// <c>true</c> if the specified value is frozen; otherwise, <c>false</c>.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////////////////////////
		protected static bool IsFrozenObject(object value) {
			Freezable freezable = value as Freezable;
			if (freezable == null) return false;

			if (DataFactory.isFrozenConverter == null) { DataFactory.isFrozenConverter = delegate(Freezable item) { return item.IsFrozen; }; }
			Converter<Freezable, bool> converter = DataFactory.isFrozenConverter;

			if ((freezable.Dispatcher == null) || (freezable.Dispatcher.CheckAccess())) return converter(freezable);
			else return (bool)freezable.Dispatcher.Invoke(DispatcherPriority.Normal, converter, freezable);
		}

	}

} // QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
