using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Represents a base class for custom defined filters.
	/// </summary>
	public abstract class DataFilter : FrameworkElement, IDataFilter, ILogicalParent {

		#region Static Fields

		/// <summary>
		/// Identifies the <see cref="FilterChanged"/> routed event.
		/// </summary>
		public static readonly RoutedEvent FilterChangedEvent;

		#endregion

		#region Base Overrides

		/// <summary>
		/// Determines whether a data accessor should be included when the filter is applied.
		/// </summary>
		/// <param name="dataAccessor">The data accessor.</param>
		/// <returns>
		///   <c>true</c> if the data accessor should be included when the filter is applied; otherwise, <c>false</c>.
		/// </returns>
		public abstract bool Filter(IDataAccessor dataAccessor);

		#endregion

		#region Public Events

		/// <summary>
		/// Occurs when a DataFilter has changed and it should be reapplied.
		/// </summary>
		[Description("Occurs when a DataFilter has changed and it should be reapplied.")]
		public event EventHandler<RoutedEventArgs> FilterChanged { add { AddHandler(FilterChangedEvent, value); } remove { RemoveHandler(FilterChangedEvent, value); } }

		#endregion

		#region Cctor

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static DataFilter() {
			FilterChangedEvent = EventManager.RegisterRoutedEvent("FilterChanged", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(DataFilter));
			UIElement.IsEnabledProperty.OverrideMetadata(typeof(DataFilter), new FrameworkPropertyMetadata(true, (d, e) => { DataFilter dataFilter = (DataFilter)d; if (!dataFilter.IsParentFilterChangedEventSuppressed) dataFilter.OnFilterChanged(true); }));
		}

		#endregion

		#region ILogicalParent Members

		void ILogicalParent.AddLogicalChild(object child) { this.AddLogicalChild(child); }

		void ILogicalParent.RemoveLogicalChild(object child) { this.RemoveLogicalChild(child); }

		#endregion

		#region Protected Properties

		private bool IsParentFilterChangedEventSuppressed { get { DataFilter dataFilter = (Parent as DataFilter); return (dataFilter != null ? dataFilter.IsFilterChangedEventSuppressed : false); } }

		/// <summary>
		/// Gets a value indicating whether the FilterChanged event has been suppressed.
		/// </summary>
		/// <value>
		/// <c>true</c> if the FilterChanged event has been suppressed; otherwise, <c>false</c>.
		/// </value>
		protected virtual bool IsFilterChangedEventSuppressed { get { return (!this.IsEnabled || this.IsParentFilterChangedEventSuppressed); } }

		#endregion

		#region Protected Methods

		/// <summary>
		/// Raises the <see cref="FilterChanged"/> event.
		/// </summary>
		protected void OnFilterChanged() { OnFilterChanged(false); }

		/// <summary>
		/// Raises the <see cref="FilterChanged"/> event.
		/// </summary>
		/// <param name="force">If <c>true</c>, the event is always raised; otherwise, the event is not raised while <see cref="IsFilterChangedEventSuppressed"/> is <c>true</c>.</param>
		protected virtual void OnFilterChanged(bool force) {
			if (!force && this.IsFilterChangedEventSuppressed) return;
			this.RaiseEvent(new RoutedEventArgs(FilterChangedEvent, this));
		}

		#endregion

	}

	/// <summary>
	/// Acts as the base class for data filters that may contain children and participate in a hierarchy.
	/// </summary>
	[ContentProperty("DataFilters")]
	public abstract class DataFilterMultipleChildBase : DataFilter {

		#region Fields

		private DataFilterCollection dataFilters;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterMultipleChildBase"/> class.
		/// </summary>
		protected DataFilterMultipleChildBase() {
			this.dataFilters = new DataFilterCollection(this);
			this.dataFilters.CollectionChanged += OnDataFiltersCollectionChanged;
		}

		#endregion

		#region Private Event Handlers

		private void OnDataFiltersCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) { this.OnFilterChanged(); }

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the <see cref="IDataFilter"/> objects that are contained by this filter.
		/// </summary>
		/// <value>A collection of <see cref="IDataFilter"/> objects.</value>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public DataFilterCollection DataFilters { get { return this.dataFilters; } }

		/// <summary>
		/// Returns an enumerator that allows for iteration of logical child objects.
		/// </summary>
		/// <returns>An enumerator for the logical children.</returns>
		protected override System.Collections.IEnumerator LogicalChildren { get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.DataFilters); } }

		#endregion

	}

}
