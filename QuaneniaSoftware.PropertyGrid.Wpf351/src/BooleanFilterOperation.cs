#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies a boolean filter operation.</summary>
	public enum BooleanFilterOperation
	{
		/// <summary>The values should be evaluated for equality.</summary>
		Equals,
		/// <summary>The values should be evaluated for inequality.</summary>
		NotEquals,
		/// <summary>The values should be evaluated using an <see href="http://en.wikipedia.org/wiki/Logical_conjunction">AND logical conjunction</see>.</summary>
		And,
		/// <summary>The values should be evaluated using an <see href="http://en.wikipedia.org/wiki/Logical_disjunction">OR logical disjunction</see>.</summary>
		Or,
		/// <summary>The values should be evaluated using an <see href="http://en.wikipedia.org/wiki/Exclusive_or">XOR (exclusive OR) logical operation</see>.</summary>
		Xor
	}
}
