namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Threading;
	using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
	using QuaneniaSoftware.Windows.Data;


	///////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	///   Provides a column of related data displayed in a <see cref="PropertyGrid"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	[System.Windows.Markup.ContentProperty("Header")]
	[StyleTypedProperty(Property = "CellContainerStyle", StyleTargetType = typeof(TreeListViewCell))]
	[StyleTypedProperty(Property = "HeaderContainerStyle", StyleTargetType = typeof(TreeListViewColumnHeader))]
	public class TreeListViewColumn : DependencyObject, INotifyPropertyChanged {
		
		private const string sharedSizeGroupPattern = "_____tlv{0}";

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="CellContainerStyle"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty CellContainerStyleProperty = DependencyProperty.Register("CellContainerStyle", typeof(Style), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(null));

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="CellContentType"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty CellContentTypeProperty = DependencyProperty.Register("CellContentType", typeof(CellContentType), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(CellContentType.Auto));
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="CellTemplate"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(null));

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="CellTemplateSelector"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty CellTemplateSelectorProperty = DependencyProperty.Register("CellTemplateSelector", typeof(DataTemplateSelector), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(null));

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="HeaderContainerStyle"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty HeaderContainerStyleProperty = DependencyProperty.Register("HeaderContainerStyle", typeof(Style), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(null));

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="Header"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(null));

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="HeaderTemplate"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(null));

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="HeaderTemplateSelector"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty HeaderTemplateSelectorProperty = DependencyProperty.Register("HeaderTemplateSelector", typeof(DataTemplateSelector), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(null));
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="IsResizable"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty IsResizableProperty = DependencyProperty.Register("IsResizable", typeof(bool), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(true));
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="MaxWidth"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty MaxWidthProperty = DependencyProperty.Register("MaxWidth", typeof(double), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(Double.PositiveInfinity), delegate(object value) {
			double doubleValue = (double)value;
			return ((doubleValue >= 0) || Double.IsPositiveInfinity(doubleValue));
		});

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="MinWidth"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register("MinWidth", typeof(double), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(0.0), ValidationHelper.ValidateDoubleIsPositive);
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Identifies the <see cref="Width"/> dependency property.
		///	</summary>
		public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(GridLength), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), OnWidthPropertyChanged), delegate(object value) {
			return ((GridLength)value).Value >= 0;
		});

		private BindingBase displayMemberBinding = null;
		private int index = -1;

		private string sharedSizeGroup = String.Format(System.Globalization.CultureInfo.InvariantCulture, sharedSizeGroupPattern, sharedSizeGroupIndex++);

		private static long sharedSizeGroupIndex = 0;

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Occurs when a property value changes.
		///	</summary>
		[Description("Occurs when a property value changes")]
		public event PropertyChangedEventHandler PropertyChanged;
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		///   Raises a <see cref="PropertyChanged"/> event for the specified property name.
		/// </summary>
		/// <param name="propertyName">
		///   The name of the property that changed.
		/// </param>
		private void FirePropertyChanged(string propertyName) {
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		///   Handles a change of the <see cref="Width"/> property.
		/// </summary>
		/// <param name="d">
		///   The source of the event.
		/// </param>
		/// <param name="e">
		///   A <see cref="DependencyPropertyChangedEventArgs"/> object that contains the
		///   event data.
		/// </param>
		private static void OnWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			TreeListViewColumn column = d as TreeListViewColumn;
			if (column != null) {
				GridLength oldWidth = (GridLength)e.OldValue;
				GridLength newWidth = (GridLength)e.NewValue;

				if (oldWidth.IsAuto != newWidth.IsAuto)
					// Delay update since cached columns will update shared size group after width
					column.Dispatcher.BeginInvoke(DispatcherPriority.Send, new DispatcherOperationCallback(delegate(object value) {
						column.FirePropertyChanged("SharedSizeGroup");
						return null;
					}), null);
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		///   Initializes a new instance of the <see cref="TreeListViewColumn"/> class.
		/// </summary>
		public TreeListViewColumn() {
			this.InitializeColumn();
		}

		internal void InitializeColumn() {
			index = -1;
		}

		/// <summary>
		/// Detaches the column from its collection, so that it can be added to a collection again.
		/// </summary>
		internal void DetachFromTreeListView() {
			this.Index = -1;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///	  Gets or sets the style applied to a cell within the column.
		///	</summary>
		///	<value>
		///	  A <see cref="Style"/> value that represents the style applied to a <see cref="TreeListViewCell"/>. The default is <see langword="null"/>.
		///	</value>
		public Style CellContainerStyle {
			get {
				return (Style)this.GetValue(TreeListViewColumn.CellContainerStyleProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.CellContainerStyleProperty, value);
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///	  Gets or sets the enumeration value describing the type of content displayed in the
		///	  cell.
		///	</summary>
		///	<value>
		///	  A <see cref="CellContentType"/> enumeration value describing the type of cell content
		///	  to display. The default is <see cref="PropertyGrid.CellContentType.Auto"/>.
		///	</value>
		public CellContentType CellContentType {
			get {
				return (CellContentType)this.GetValue(TreeListViewColumn.CellContentTypeProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.CellContentTypeProperty, value);
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///	  Gets or sets the template used to display a cell in the column.
		///	</summary>
		///	<value>
		///	  An object of type <see cref="DataTemplate"/> that describes the template used to display a cell
		///	  in the column. The default is <see langword="null"/>.
		///	</value>
		public DataTemplate CellTemplate {
			get {
				return (DataTemplate)this.GetValue(TreeListViewColumn.CellTemplateProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.CellTemplateProperty, value);
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Gets or sets a custom <see cref="DataTemplateSelector"/> object that provides logic
		///		for selecting templates in the cells.
		///	</summary>
		///	<value>
		///	  A <see cref="DataTemplateSelector"/> object that provides the logic for selecting
		///	  templates in the cells. The default is <see langword="null"/>.
		///	</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTemplateSelector CellTemplateSelector {
			get {
				return (DataTemplateSelector)this.GetValue(TreeListViewColumn.CellTemplateSelectorProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.CellTemplateSelectorProperty, value);
			}
		}

		public BindingBase DisplayMemberBinding {
			get {
				return displayMemberBinding;
			}
			set {
				if (value != displayMemberBinding) {
					displayMemberBinding = value;
					this.FirePropertyChanged("DisplayMemberBinding");
				}
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		///   Returns a <see cref="ColumnDefinition"/> object that is used internally to size
		///   the column.
		/// </summary>
		/// <returns>
		///   An object of type <see cref="ColumnDefinition"/> used internally to size the column.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public ColumnDefinition GetColumnDefinition() {
			ColumnDefinition columnDefintion = new ColumnDefinition();

			Binding binding;

			// Setup minimum width
			binding = new Binding("MinWidth");
			binding.Source = this;
			binding.Mode = BindingMode.TwoWay;
			columnDefintion.SetBinding(ColumnDefinition.MinWidthProperty, binding);

			// Setup maximum width
			binding = new Binding("MaxWidth");
			binding.Source = this;
			binding.Mode = BindingMode.TwoWay;
			columnDefintion.SetBinding(ColumnDefinition.MaxWidthProperty, binding);

			// Setup shared size group
			binding = new Binding("SharedSizeGroup");
			binding.Source = this;
			binding.Mode = BindingMode.OneWay;
			columnDefintion.SetBinding(ColumnDefinition.SharedSizeGroupProperty, binding);

			// Setup width
			binding = new Binding("Width");
			binding.Source = this;
			binding.Mode = BindingMode.TwoWay;
			columnDefintion.SetBinding(ColumnDefinition.WidthProperty, binding);

			return columnDefintion;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Gets or sets the style applied to the column header.
		///	</summary>
		///	<value>
		///	  A <see cref="Style"/> value that represents the style applied to the column header;
		///	  otherwise., <see langword="null"/>. The default value is <see langword="null"/>.
		///	</value>
		public Style HeaderContainerStyle {
			get {
				return (Style)this.GetValue(TreeListViewColumn.HeaderContainerStyleProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.HeaderContainerStyleProperty, value);
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		///   Gets or sets an object used as the content of the column's header.
		/// </summary>
		///	<value>
		///	  An object that provides the content of the column's header; otherwise., <see
		///	  langword="null"/>. The default value is <see langword="null"/>.
		/// </value>
		public object Header {
			get {
				return this.GetValue(TreeListViewColumn.HeaderProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.HeaderProperty, value);
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///	  Gets or sets the template used to display the content of the column header.
		///	</summary>
		///	<value>
		///	  An object of type <see cref="DataTemplate"/> that describes the template used to display the content of
		///	  the column header. The default is <see langword="null"/>.
		///	</value>
		public DataTemplate HeaderTemplate {
			get {
				return (DataTemplate)this.GetValue(TreeListViewColumn.HeaderTemplateProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.HeaderTemplateProperty, value);
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Gets or sets a custom <see cref="DataTemplateSelector"/> object that provides logic
		///		for selecting templates in the column header.
		///	</summary>
		///	<value>
		///	  A <see cref="DataTemplateSelector"/> object that provides the logic for selecting
		///	  templates in the column header. The default is <see langword="null"/>.
		///	</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTemplateSelector HeaderTemplateSelector {
			get {
				return (DataTemplateSelector)this.GetValue(TreeListViewColumn.HeaderTemplateSelectorProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.HeaderTemplateSelectorProperty, value);
			}
		}

		public int Index {
			get {
				return index;
			}
			internal set {
				if (value != index) {
					index = value;
					this.FirePropertyChanged("Index");
				}
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///	  Gets or sets a value indicating whether the column can be resized.
		///	</summary>
		///	<value>
		///	  <see langword="true"/> if the column can be resized; otherwise, <see langword="false"/>.
		///	  The default is <see langword="true"/>.
		///	</value>
		public bool IsResizable {
			get {
				return (bool)this.GetValue(TreeListViewColumn.IsResizableProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.IsResizableProperty, value);
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Gets or sets the maximum possible width that a <see cref="TreeListViewColumn"/> element can attain.
		///	</summary>
		///	<value>
		///	  A <see cref="System.Double"/> that specifies the maximum width of the column. The
		///	  default is <see cref="Double.PositiveInfinity"/>. The value must always be greater
		///	  than or equal to <see cref="MinWidth"/>.
		///	</value>
		[TypeConverter(typeof(LengthConverter))]
		public double MaxWidth {
			get {
				return (double)this.GetValue(TreeListViewColumn.MaxWidthProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.MaxWidthProperty, value);
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Gets or sets the minimum possible width for the <see cref="TreeListViewColumn"/>.
		///	</summary>
		///	<value>
		///	  A <see cref="System.Double"/> that specifies the minimum width of the column. The
		///	  default is 0. The value must always be less than or equal to <see
		///	  cref="MaxWidth"/>.
		///	</value>
		[TypeConverter(typeof(LengthConverter))]
		public double MinWidth {
			get {
				return (double)this.GetValue(TreeListViewColumn.MinWidthProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.MinWidthProperty, value);
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		///   Called when a dependency property changes.
		/// </summary>
		/// <param name="e">
		///   A <see cref="DependencyPropertyChangedEventArgs"/> object that contains the
		///   event data.
		/// </param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
			base.OnPropertyChanged(e);

			this.FirePropertyChanged(e.Property.Name);
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		///   Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">
		///   A <see cref="PropertyChangedEventArgs"/> object that contains the event data.
		/// </param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
				propertyChanged(this, e);
		}

		public string SharedSizeGroup {
			get {
				if (this.Width.IsAuto)
					return sharedSizeGroup;
				return null;
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		///	<summary>
		///		Gets or sets the width of the column.
		///	</summary>
		public GridLength Width {
			get {
				return (GridLength)this.GetValue(TreeListViewColumn.WidthProperty);
			}
			set {
				this.SetValue(TreeListViewColumn.WidthProperty, value);
			}
		}

	}

}
