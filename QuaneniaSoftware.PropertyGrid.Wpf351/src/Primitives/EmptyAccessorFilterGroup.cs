using System.ComponentModel;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a filter that filters accessors with no children matching the inner filter
	/// </summary>
	[DesignTimeVisible(false)]
	public class EmptyAccessorFilterGroup : DataFilterSingleChildBase {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EmptyAccessorFilterGroup" /> class.
		/// </summary>
		public EmptyAccessorFilterGroup() : base(true) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="EmptyAccessorFilterGroup" /> class.
		/// </summary>
		public EmptyAccessorFilterGroup(bool setDataFilterAsLogicalChild) : base(setDataFilterAsLogicalChild) {}

		/// <summary>
		/// Returns a value indicating whether the data accessor should be filtered.
		/// </summary>
		/// <param name="dataAccessor">The <see cref="IDataAccessor" /> to inspect.</param>
		/// <returns>
		/// <c>true</c> if the data accessor should be kept; otherwise <c>false</c>.
		/// </returns>
		public override bool Filter(IDataAccessor dataAccessor) {
			if ((dataAccessor != null) && (this.DataFilter != null) && (this.IsEnabled)) {
				// The group accessor
				ICategoryDataAccessor groupAccessor = dataAccessor as ICategoryDataAccessor;
				if (groupAccessor != null) {
					bool atLeastOneRejected = false;
					foreach (var childAccessor in groupAccessor.Accessors) {
						// Filter on the child accessor
						if (!this.DataFilter.Filter(childAccessor)) {
							atLeastOneRejected = true;
							break;
						}
					}
					if (!atLeastOneRejected) return true;
					return this.DataFilter.Filter(groupAccessor);
				}

				// The editor accessor
				ICategoryEditorDataAccessor categoryEditorDataAccessor = dataAccessor as ICategoryEditorDataAccessor;
				if (categoryEditorDataAccessor != null) {
					// Step through the property accessors
					bool atLeastOneRejected = false;
					foreach (var childAccessor in categoryEditorDataAccessor.Properties) {
						// Filter on the child property accessor
						if (!this.DataFilter.Filter(childAccessor)) {
							atLeastOneRejected = true;
							break;
						}
					}
					if (!atLeastOneRejected) return true;
					return this.DataFilter.Filter(categoryEditorDataAccessor);
				}
					
				// The property accessor
				return this.DataFilter.Filter(dataAccessor);
			}
			return false;
		}
	}
}
