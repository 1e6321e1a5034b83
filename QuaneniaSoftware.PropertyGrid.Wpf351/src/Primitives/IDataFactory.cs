#region Using Directives

using System.Collections.Generic;
using System.Linq;
using System.Collections;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Identifies a factory that will return the values of an object.</summary>
	public interface IDataFactory
	{
		/// <summary>Returns a list of generator results based on the specified parameters.</summary>
		/// <param name="values">The target objects to generate data for.</param>
		/// <param name="options">The options available when accessing data from an object.</param>
		/// <returns>A list of <see cref="IDataAccessor" /> instances.</returns>
		System.Collections.Generic.IList<IDataAccessor> GetDataAccessors(object[] values, DataFactoryOptions options);
	}
}
