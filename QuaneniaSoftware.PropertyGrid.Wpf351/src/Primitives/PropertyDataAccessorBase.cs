namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>Represents a base class that implements the properties, methods, and events of the <see cref="IPropertyDataAccessor"/> interface.</summary>
	public abstract class PropertyDataAccessorBase : DataAccessorBase, IPropertyDataAccessor
	{
		// IPropertyDataAccessor interface

		/// <summary>Adds a child <see cref="IPropertyDataAccessor"/>.</summary>
		public abstract void AddChild();

		/// <summary>Gets a value indicating whether the <see cref="IPropertyDataAccessor"/> can have a child <see cref="IPropertyDataAccessor"/> added to it.</summary>
		/// <value>
		/// <see langword="true"/> if the <see cref="IPropertyDataAccessor"/> can have a child added to it; otherwise, <see langword="false"/>.
		/// </value>
		/// <remarks>
		/// This property must return <see langword="true"/> if <see cref="AddChild"/> will allow a child to be added.
		/// </remarks>
		public abstract bool CanAddChild { get; }

		/// <summary>Gets a value indicating whether the <see cref="IPropertyDataAccessor"/> can be removed.</summary>
		/// <value>
		/// <see langword="true"/> if the <see cref="IPropertyDataAccessor"/> can be removed; otherwise, <see langword="false"/>.
		/// </value>
		/// <remarks>
		/// This property must return <see langword="true"/> if <see cref="Remove"/> will allow the <see cref="IPropertyDataAccessor"/> to be removed.
		/// </remarks>
		public abstract bool CanRemove { get; }

		/// <summary>Gets a value indicating whether the <see cref="IPropertyDataAccessor"/> value can be reset.</summary>
		/// <value>
		/// <see langword="true"/> if the <see cref="IPropertyDataAccessor"/> value can be reset; otherwise, <see langword="false"/>.
		/// </value>
		/// <remarks>
		/// This property must return <see langword="true"/> if <see cref="Reset"/> will allow the <see cref="IPropertyDataAccessor"/> value to be reset.
		/// </remarks>
		public abstract bool CanReset { get; }

		/// <summary>Gets the category to which the <see cref="IPropertyDataAccessor"/> belongs.</summary>
		/// <value>The category to which the <see cref="IPropertyDataAccessor"/> belongs.</value>
		public abstract string Category { get; }

		/// <summary>Gets the <see cref="TypeConverter"/> typically used to convert the <see cref="IPropertyDataAccessor"/> value to a string representation.</summary>
		/// <value>The <see cref="TypeConverter"/> typically used to convert the <see cref="IPropertyDataAccessor"/> value to a string representation.</value>
		public abstract TypeConverter Converter { get; }

		/// <summary>Gets a value indicating whether the value can have an arbitrary value assigned by a user.</summary>
		/// <value>
		/// <see langword="true"/> if the value can have an arbitrary value assigned by a user; otherwise, <see langword="false"/>.
		/// </value>
		public abstract bool IsLimitedToStandardValues { get; }

		/// <summary>Gets a value indicating whether the <see cref="IPropertyDataAccessor"/> can be merged.</summary>
		/// <value><see langword="true"/> if the <see cref="IPropertyDataAccessor"/> can be merged; otherwise, <see langword="false"/>.</value>
		public abstract bool IsMergable { get; }

		/// <summary>Gets a value indicating whether the <see cref="IPropertyDataAccessor"/> value is different than its default value as determined by the underlying value type.</summary>
		/// <value>
		/// <see langword="true"/> if the <see cref="IPropertyDataAccessor"/> value is different than its default value as determined by the underlying value type; otherwise, <see langword="false"/>.
		/// </value>
		/// <remarks>
		/// This property must return <see langword="true"/> if the <see cref="IPropertyDataAccessor"/> value is different than its original value.
		/// </remarks>
		public abstract bool IsModified { get; }

		/// <summary>Gets a value indicating whether the <see cref="IPropertyDataAccessor"/> is read-only.</summary>
		/// <value>
		/// <see langword="true"/> if the <see cref="IPropertyDataAccessor"/> is read-only; otherwise, <see langword="false"/>.
		/// </value>
		public abstract bool IsReadOnly { get; }

		/// <summary>Gets the data template to be used to render the name of the property.</summary>
		/// <value>The <see cref="System.Windows.DataTemplate"/> to be used to render the name of the property.</value>
		public abstract System.Windows.DataTemplate NameTemplate { get; }

		/// <summary>
		/// Gets the name of the property, which will be used as the name template resource key.
		/// </summary>
		/// <value>
		/// The name of the property used as the name template resource key, or <see langword="null"/> to use no key.
		/// The default is <see langword="null"/>.
		/// </value>
		public abstract object NameTemplateKey { get; }

		/// <summary>Gets a custom data template selector for rendering the name of the property.</summary>
		/// <value>A <see cref="System.Windows.Controls.DataTemplateSelector"/> for rendering the name of the property.</value>
		public abstract DataTemplateSelector NameTemplateSelector { get; }

		/// <summary>Occurs when the <see cref="IPropertyDataAccessor"/> has been removed (see <see cref="Remove"/>) from its collection.</summary>
		/// <param name="propertyDataAccessor">
		/// The <see cref="IPropertyDataAccessor"/> that was removed from the collection.
		/// This parameter may be <see langword="null"/> if a property root was removed.
		/// </param>
		public abstract void OnRemoved(IPropertyDataAccessor propertyDataAccessor);

		/// <summary>Gets the <see cref="IPropertyDataAccessor"/> that is the parent of this <see cref="IPropertyDataAccessor"/> instance.</summary>
		/// <value>The <see cref="IPropertyDataAccessor"/> that is the parent of this <see cref="IPropertyDataAccessor"/> instance.</value>
		public abstract IPropertyDataAccessor Parent { get; }

		/// <summary>Refreshes the <see cref="IPropertyDataAccessor"/>.</summary>
		public abstract void Refresh();

		/// <summary>Removes the <see cref="IPropertyDataAccessor"/> from its collection.</summary>
		public abstract void Remove();

		/// <summary>Resets the <see cref="IPropertyDataAccessor"/> value to a default value.</summary>
		public abstract void Reset();

		/// <summary>Gets the standard values supported by the <see cref="IPropertyDataAccessor"/>.</summary>
		/// <value>An enumerator containing the standard values that the property accepts; or <see langword="null"/>, if the property doesn't support any standard values.</value>
		public abstract IEnumerable StandardValues { get; }

		/// <summary>Gets the standard values supported by the <see cref="IPropertyDataAccessor"/> as strings.</summary>
		/// <value>An enumerator containing the standard values that the property accepts by the underlying converter or <see langword="null"/> if the converter could not convert the value to a string representation.</value>
		public abstract IEnumerable<string> StandardValuesAsStrings { get; }

		/// <summary>Gets the target object to which the <see cref="IPropertyDataAccessor"/> applies.</summary>
		/// <value>The target object to which the <see cref="IPropertyDataAccessor"/> applies.</value>
		public abstract object Target { get; }

		/// <summary>Gets or sets the <see cref="IPropertyDataAccessor"/> value.</summary>
		/// <value>The <see cref="IPropertyDataAccessor"/> value.</value>
		/// <remarks>
		/// This value retrieved by this property will be immediately set (without the need for any Focus-changed semantics).
		/// </remarks>
		public abstract object Value { get; set; }

		/// <summary>Gets or sets the <see cref="IPropertyDataAccessor"/> value as a string.</summary>
		/// <value>The <see cref="IPropertyDataAccessor"/> value as a string.</value>
		public abstract string ValueAsString { get; set; }

		/// <summary>Gets a string representation of the <see cref="IPropertyDataAccessor"/> value.</summary>
		/// <value>A string representation of the <see cref="IPropertyDataAccessor"/> value.</value>
		public abstract string ValueName { get; }

		/// <summary>Gets the <see cref="IPropertyDataAccessor"/> values of multiple property data accessors.</summary>
		/// <value>The <see cref="IPropertyDataAccessor"/>  value, or <see langword="null"/> if multiple property data accessors are not encapsulated by this one.</value>
		public abstract object[] Values { get; }

		/// <summary>Gets the data template to be used to render the value of the property.</summary>
		/// <value>The <see cref="System.Windows.DataTemplate"/> to be used to render the value of the property.</value>
		public abstract DataTemplate ValueTemplate { get; }

		/// <summary>
		/// Gets the name of the property, which will be used as the value template resource key.
		/// </summary>
		/// <value>
		/// The name of the property used as the value template resource key, or <see langword="null"/> to use no key.
		/// The default is <see langword="null"/>.
		/// </value>
		public abstract object ValueTemplateKey { get; }

		/// <summary>Gets a custom data template selector for rendering the value of the property.</summary>
		/// <value>A <see cref="System.Windows.Controls.DataTemplateSelector"/> for rendering the value of the property.</value>
		public abstract DataTemplateSelector ValueTemplateSelector { get; }

		/// <summary>Gets the type of the <see cref="IPropertyDataAccessor"/> value.</summary>
		/// <value>The <see cref="System.Type"/> of the <see cref="IPropertyDataAccessor"/> value.</value>
		public abstract Type ValueType { get; }
	}
}
