#region Using Directives

using System.Windows;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Represents a category editor in a grid.</summary>
	public interface ICategoryEditorDataAccessor : IDataAccessor
	{
		/// <summary>Gets the editor <see cref="DataTemplate" />.</summary>
		DataTemplate EditorTemplate { get; }

		/// <summary>Gets the editor <see cref="DataTemplate" /> key.</summary>
		object EditorTemplateKey { get; }
		
		/// <summary>Gets the associated properties.</summary>
		PropertyDataAccessorCollection Properties { get; }
	}
}
