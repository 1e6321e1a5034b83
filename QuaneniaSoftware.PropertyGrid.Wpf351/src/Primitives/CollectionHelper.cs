using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Contains helper methods for manipulating collections.
	/// </summary>
	public static class CollectionHelper {

		/// <summary>
		/// Gets the type for items in the specified collection.
		/// </summary>
		/// <param name="collection">The collection.</param>
		/// <returns>The item type.</returns>
		internal static Type GetItemTypeFromCollection(System.Collections.ICollection collection) {

			// Validate
			if (collection == null) throw new ArgumentNullException("collection");
			
			// Search for ICollection<T>
			foreach (Type interfaceType in collection.GetType().GetInterfaces()) {
				if (interfaceType.IsGenericType) {
					if (interfaceType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.ICollection<>)) {
						return interfaceType.GetGenericArguments()[0];
					}
				}
			}

			// Not found
			return null;
		}

		/// <summary>
		/// Gets the type for items in the specified <see cref="IList"/>.
		/// </summary>
		/// <param name="list">The <see cref="IList"/>.</param>
		/// <returns>The item type.</returns>
		internal static Type GetItemTypeFromList(System.Collections.IList list) {

			// Validate
			if (list == null) throw new ArgumentNullException("list");
			
			// Search for IList<T>
			foreach (Type interfaceType in list.GetType().GetInterfaces()) {
				if (interfaceType.IsGenericType) {
					if (interfaceType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>)) {
						return interfaceType.GetGenericArguments()[0];
					}
				}
			}

			// Not found
			return null;
		}

		/// <summary>
		/// Gets the type for values in the specified <see cref="IDictionary"/>.
		/// </summary>
		/// <param name="dictionary">The <see cref="IDictionary"/>.</param>
		/// <returns>The value type.</returns>
		internal static Type GetValueTypeFromDictionary(System.Collections.IDictionary dictionary) {
			
			// Validate
			if (dictionary == null) throw new ArgumentNullException("dictionary");

			// Search for IDictionary<,>
			foreach (Type interfaceType in dictionary.GetType().GetInterfaces()) {
				if (interfaceType.IsGenericType) {
					if (interfaceType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IDictionary<,>)) {
						return interfaceType.GetGenericArguments()[1];
					}
				}
			}

			// Not found
			return null;
		}

		/// <summary>
		/// Indicates whether the specified type is a collection type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// <c>true</c> if the type is a collection type; otherwise, <c>false</c>.
		/// </returns>
		internal static bool IsCollectionType(Type type) {
			
			// Validate
			if (type == null) throw new ArgumentNullException("type");

			// Check for ICollection
			if (typeof(ICollection).IsAssignableFrom(type))
				return true;

			// Check whether the type is itself ICollection<>
			if (IsCollectionInterface(type))
				return true;

			// Check generically
			bool result = false;
			foreach (Type interfaceType in type.GetInterfaces()) {
				if (IsCollectionInterface(interfaceType)) {
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Gets if the type implements a collection interface.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// <c>true</c> if the type implements a collection interface; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsCollectionInterface(Type type) {
			if (type.IsGenericType) {
				return (type.GetGenericTypeDefinition() == typeof(ICollection<>));
			}
			return false;
		}

		/// <summary>
		/// Gets the count of items in a collection.
		/// </summary>
		/// <param name="collection">The collection.</param>
		/// <returns>
		/// The number of items in the collection.
		/// </returns>
		internal static int GetCollectionCount(object collection) {
			ICollection typedCollection = collection as ICollection;
			if (typedCollection != null)
				return typedCollection.Count;

			if (collection == null)
				return 0;

			foreach (Type iface in collection.GetType().GetInterfaces()) {
				if (IsCollectionInterface(iface)) {
					PropertyInfo prop = iface.GetProperty("Count");
					return (int)prop.GetValue(collection, null);
				}
			}
			return 0;
		}

		/// <summary>
		/// Attempts to add the specified item to the specified collection.
		/// </summary>
		/// <param name="obj">The list.</param>
		/// <param name="item">The item to add.</param>
		/// <returns>
		/// <c>true</c> if the item was added; otherwise;<c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public static bool AddItem(object obj, object item) {
			return AddItem(obj as System.Collections.IList, item);
		}
		
		/// <summary>
		/// Attempts to add the specified item to the specified list.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="item">The item to add.</param>
		/// <returns>
		/// <c>true</c> if the item was added; otherwise;<c>false</c>.
		/// </returns>
		public static bool AddItem(System.Collections.IList list, object item) {
			if ((list != null) && !(list.IsFixedSize) && !(list.IsReadOnly)) {
				list.Add(item);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Attempts to create an item to add to the specified collection.
		/// </summary>
		/// <param name="obj">The list.</param>
		/// <returns>
		/// The item to add if this operation is supported; otherwise, <c>null</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public static object CreateItem(object obj) {
			return CreateItem(obj as System.Collections.IList);
		}

		/// <summary>
		/// Attempts to create an item to add to the specified list.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <returns>
		/// The item to add if this operation is supported; otherwise, <c>null</c>.
		/// </returns>
		public static object CreateItem(System.Collections.IList list) {
			if (list != null) {
				Type type = GetItemTypeFromList(list);
				if ((type != null) && ((type.IsValueType) || (null != type.GetConstructor(Type.EmptyTypes))))
					return Activator.CreateInstance(type);
			}
			return null;
		}

		/// <summary>
		/// Returns a value indicating whether an item can be added to the specified collection using
		/// the <see cref="AddItem(IList, Object)"/> method.
		/// </summary>
		/// <param name="obj">The list.</param>
		/// <returns>
		/// <c>true</c> if an item can added to the specified list; otherwise, <c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public static bool CanAddItem(object obj) { 
			return CanAddItem(obj as System.Collections.IList);
		}

		/// <summary>
		/// Returns a value indicating whether an item can be added to the specified collection using
		/// the <see cref="AddItem(IList, Object)"/> method.
		/// </summary>
		/// <param name="obj">The list.</param>
		/// <param name="allowNull">Whether <c>null</c> items should be allowed.</param>
		/// <returns>
		/// <c>true</c> if an item can added to the specified list; otherwise, <c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public static bool CanAddItem(object obj, bool allowNull) {
			return CanAddItem(obj as System.Collections.IList, allowNull);
		}

		/// <summary>
		/// Returns a value indicating whether an item can be added to the specified list using
		/// the <see cref="AddItem(IList, Object)"/> method.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <returns>
		/// <c>true</c> if an item can added to the specified list; otherwise, <c>false</c>.
		/// </returns>
		public static bool CanAddItem(System.Collections.IList list) {
			return CanAddItem(list, false);
		}

		/// <summary>
		/// Returns a value indicating whether an item can be added to the specified list using
		/// the <see cref="AddItem(IList, Object)"/> method.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="allowNull">Whether <c>null</c> items should be allowed.</param>
		/// <returns>
		/// <c>true</c> if an item can added to the specified list; otherwise, <c>false</c>.
		/// </returns>
		public static bool CanAddItem(System.Collections.IList list, bool allowNull) {
			if ((list != null) && (!list.IsFixedSize) && (!list.IsReadOnly)) {
				if (allowNull) {
					return true;
				} else {
					Type type = GetItemTypeFromList(list);
					if ((type != null) && ((type.IsValueType) || (null != type.GetConstructor(Type.EmptyTypes))))
						return true;
				}
			}
			return false;
		}
	}
}
