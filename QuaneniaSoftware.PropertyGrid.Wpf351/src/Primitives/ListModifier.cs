using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Represents a list modifier that may modify the contents of a list.
	/// </summary>
	[ContentProperty("Actions")]
	public class ListModifier<T> {
		#region Fields
		private ListModifierActionCollection<T> actions;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifier{T}"/> class.
		/// </summary>
		/// <param name="parent">The parent list to modify.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is <see langword="null"/>.</exception>
		public ListModifier(IList<T> parent) {
			if (parent == null) throw new ArgumentNullException("");
			Actions = new ListModifierActionCollection<T>(parent);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the actions to perform.
		/// </summary>
		/// <value>The actions.</value>
		public ListModifierActionCollection<T> Actions {
			get { return this.actions; }
			private set { this.actions = value; }
		}
		#endregion

	}

}
