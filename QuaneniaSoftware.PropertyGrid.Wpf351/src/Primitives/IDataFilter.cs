#region Using Directives

using System;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Represents an <see cref="IDataAccessor" /> filter that can evaluate whether the accessor matches a filter.</summary> 
	public interface IDataFilter
	{
		/// <summary>Gets a value indicating whether the filter is valid and active.</summary>
		bool IsEnabled { get; }

		/// <summary>Evaluates whether the <see cref="IDataAccessor" /> matches the filter.</summary>
		/// <param name="dataAccessor">The <see cref="IDataAccessor" /> to filter.</param>
		/// <returns>true if the <see cref="IDataAccessor" /> matches the filter; otherwise, false.</returns>
		/// <remarks>You should return true from this method when the filter is not enabled.  In other words, the lack of a filter
		/// shouldn't impact results.</remarks>
		bool Filter(IDataAccessor dataAccessor);

		/// <summary>Occurs when the filter criteria has changed.</summary>
		event EventHandler<RoutedEventArgs> FilterChanged;
	}
}
