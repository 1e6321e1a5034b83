#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Represents an operation that can be performed when grouping multiple filters.</summary>
	public enum DataFilterGroupOperation
	{
		/// <summary>Performs an <see href="http://en.wikipedia.org/wiki/Logical_conjunction">AND logical conjunction</see> on all filters.</summary>
		And,
		/// <summary>Performs an <see href="http://en.wikipedia.org/wiki/Logical_disjunction">OR logical disjunction</see> on all filters.</summary>
		Or
	}
}
