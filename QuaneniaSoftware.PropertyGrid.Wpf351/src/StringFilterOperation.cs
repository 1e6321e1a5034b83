#region Using Directives

using System;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies a string filter operation.</summary>
	public enum StringFilterOperation
	{
		/// <summary>The values should be evaluated for equality.</summary>
		Equals,
		/// <summary>The values should be evaluated for inequality.</summary>
		NotEquals,
		/// <summary>The values should be evaluated for containment.</summary>
		Contains,
		/// <summary>The values should be evaluated for containment omission.</summary>
		NotContains,
		/// <summary>The values should be evaluated using the string's <see cref="String.StartsWith(String)" /> method.</summary>
		StartsWith,
		/// <summary>The values should be evaluated using the string's <see cref="String.StartsWith(String)" /> (reverse) method.</summary>
		NotStartsWith,
		/// <summary>The values should be evaluated using the string's <see cref="String.EndsWith(String)" /> method.</summary>
		EndsWith,
		/// <summary>The values should be evaluated using the string's <see cref="String.EndsWith(String)" /> (reverse) method.</summary>
		NotEndsWith,
		/// <summary>The values should be evaluated using a <see href="http://en.wikipedia.org/wiki/Regular_expression">regular expression match</see>.</summary>
		RegexMatch,
		/// <summary>The values should be evaluated using a reverse <see href="http://en.wikipedia.org/wiki/Regular_expression">regular expression match</see>.</summary>
		NotRegexMatch
	}
}
