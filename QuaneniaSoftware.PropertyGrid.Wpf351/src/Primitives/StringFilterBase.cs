// Own type of the property grid: the base of PropertyStringFilter, the string form of BooleanFilterBase.
using System;
using System.Text.RegularExpressions;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents the base class of filters that compare a string with <see cref="Value"/>.
	/// </summary>
	public abstract class StringFilterBase : DataFilter {

		/// <summary>Identifies the <c>Operation</c> dependency property.</summary>
		public static readonly DependencyProperty OperationProperty = DependencyProperty.Register("Operation", typeof(StringFilterOperation), typeof(StringFilterBase), new FrameworkPropertyMetadata(StringFilterOperation.Contains, (d, e) => { ((StringFilterBase)d).OnFilterChanged(); }));

		/// <summary>Identifies the <c>Value</c> dependency property.</summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(StringFilterBase), new FrameworkPropertyMetadata(null, (d, e) => { ((StringFilterBase)d).OnFilterChanged(); }));

		/// <summary>
		/// Returns whether the source string is filtered out, i.e. does not meet the <see cref="Operation"/> with <see cref="Value"/>.
		/// Comparisons ignore case.
		/// </summary>
		protected bool Filter(string source) {
			string value = this.Value ?? String.Empty;
			source = source ?? String.Empty;
			switch (this.Operation) {
				case StringFilterOperation.Equals:
					return !String.Equals(source, value, StringComparison.CurrentCultureIgnoreCase);
				case StringFilterOperation.NotEquals:
					return String.Equals(source, value, StringComparison.CurrentCultureIgnoreCase);
				case StringFilterOperation.Contains:
					return source.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) < 0;
				case StringFilterOperation.NotContains:
					return source.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0;
				case StringFilterOperation.StartsWith:
					return !source.StartsWith(value, StringComparison.CurrentCultureIgnoreCase);
				case StringFilterOperation.NotStartsWith:
					return source.StartsWith(value, StringComparison.CurrentCultureIgnoreCase);
				case StringFilterOperation.EndsWith:
					return !source.EndsWith(value, StringComparison.CurrentCultureIgnoreCase);
				case StringFilterOperation.NotEndsWith:
					return source.EndsWith(value, StringComparison.CurrentCultureIgnoreCase);
				case StringFilterOperation.RegexMatch:
					return !Regex.IsMatch(source, value, RegexOptions.IgnoreCase);
				case StringFilterOperation.NotRegexMatch:
					return Regex.IsMatch(source, value, RegexOptions.IgnoreCase);
				default:
					return false;
			}
		}

		/// <summary>Gets or sets the operation.</summary>
		public StringFilterOperation Operation { get { return (StringFilterOperation)this.GetValue(OperationProperty); } set { this.SetValue(OperationProperty, value); } }

		/// <summary>Gets or sets the string compared with.</summary>
		public string Value { get { return (string)this.GetValue(ValueProperty); } set { this.SetValue(ValueProperty, value); } }
	}
}
