using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.Products.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Automation.Peers;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {

	/// <summary>Represents an implementation of the WPF TreeView that supports multiple columns.</summary>
	[
#if CODE_ANALYSIS
	System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "The contained disposable object is disposed on unload."),
#endif
	DesignTimeVisible(false),
	StyleTypedProperty(Property = "SplitterStyle", StyleTargetType = typeof(TreeListViewSplitter))]
	public class TreeListView : TreeView {

		private QuaneniaLicenseToken licenseToken;
		private bool isLoaded;
		private static DispatcherOperationCallback watermarkCallback;

		/// <summary>Identifies the <c>Columns</c> attached dependency property.</summary>
		public static readonly DependencyProperty ColumnsProperty = DependencyProperty.RegisterAttached(
			"Columns",
			typeof(TreeListViewColumnCollection),
			typeof(TreeListView),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.Inherits,
				null,
				new CoerceValueCallback(OnCoerceColumns)
			)
		);

		/// <summary>Identifies the <c>IndentationIncrement</c> attached dependency property.</summary>
		public static readonly DependencyProperty IndentationIncrementProperty = DependencyProperty.RegisterAttached(
			"IndentationIncrement",
			typeof(double),
			typeof(TreeListView),
			new FrameworkPropertyMetadata(
				0.0,
				FrameworkPropertyMetadataOptions.Inherits
			)
		);
		
		/// <summary>Identifies the <c>IsHeaderVisible</c> dependency property.</summary>
		public static readonly DependencyProperty IsHeaderVisibleProperty = DependencyProperty.Register(
			"IsHeaderVisible",
			typeof(bool),
			typeof(TreeListView),
			new FrameworkPropertyMetadata(true)
		);

		/// <summary>Identifies the <c>SplitterStyle</c> attached dependency property.</summary>
		public static readonly DependencyProperty SplitterStyleProperty = DependencyProperty.RegisterAttached(
			"SplitterStyle",
			typeof(Style),
			typeof(TreeListView),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.Inherits
			)
		);
		
		/// <summary>Initializes static members of the <see cref="TreeListView"/> class.</summary>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
#endif
		static TreeListView() {
			DefaultStyleKeyProperty.OverrideMetadata(
				typeof(TreeListView),
				new FrameworkPropertyMetadata(typeof(TreeListView))
			);
		}
		
		/// <summary>Initializes a new instance of the <see cref="TreeListView"/> class.</summary>
		public TreeListView() {
			Grid.SetIsSharedSizeScope(this, true);
			this.CoerceValue(ColumnsProperty);

			this.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(this.OnLoaded));
			this.AddHandler(FrameworkElement.UnloadedEvent, new RoutedEventHandler(this.OnUnloaded));
			
			// Only register resources when running in a browser to free up garbage collection
			// when the control is removed from the visual tree
			if (BrowserInteropHelper.IsBrowserHosted)
				(new PropertyGridAssemblyThemedResourceDictionaryRegistrar()).Register();
		}

		private static object OnCoerceColumns(DependencyObject d, object baseValue) {
			// Provide a one-time default value for an empty collection
			if ((baseValue == null) && (d is TreeListView))
				return new TreeListViewColumnCollection();
			
			return baseValue;
		}

		private void OnLoaded(object sender, RoutedEventArgs e) {
			this.licenseToken = new PropertyGridLicenseToken(this);
			this.isLoaded = true;
		}

		private void OnUnloaded(object sender, RoutedEventArgs e) {
			this.isLoaded = false;

			if (this.licenseToken != null) {
				this.licenseToken.Dispose();
				this.licenseToken = null;
			}
		}
		
		/// <summary>
		/// Gets or sets a collection of column definitions for the tree view.
		/// </summary>
		/// <value>
		/// A collection of column definitions for the tree view.
		/// </value>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
#endif
		public TreeListViewColumnCollection Columns {
			get { return (TreeListViewColumnCollection)this.GetValue(ColumnsProperty); }
			set { this.SetValue(ColumnsProperty, value); }
		}
		
		/// <summary>
		/// Returns the value of the <see cref="ColumnsProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object on which to query the dependency property.</param>
		/// <returns>
		/// The value of the <see cref="ColumnsProperty"/> dependency property.
		/// </returns>
		/// <exception cref="ArgumentNullException">The <paramref name="obj"/> value is a null reference.</exception>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "This exception is thrown by the GetValue method.")]
#endif
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static TreeListViewColumnCollection GetColumns(DependencyObject obj) {
			if (obj == null) throw new System.ArgumentNullException("obj");
			return (TreeListViewColumnCollection)obj.GetValue(ColumnsProperty);
		}
		
		/// <summary>Creates or identifies the element that is used to display the given item.</summary>
		/// <returns>The element that is used to display the given item.</returns>
		protected override DependencyObject GetContainerForItemOverride() {
			return new TreeListViewItem();
		}
		
		/// <summary>
		/// Returns the value of the <see cref="IndentationIncrementProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object on which to query the dependency property.</param>
		/// <returns>
		/// The value of the <see cref="IndentationIncrementProperty"/> dependency property.
		/// </returns>
		/// <exception cref="ArgumentNullException">The <paramref name="obj"/> value is a null reference.</exception>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "This exception is thrown by the GetValue method.")]
#endif
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static double GetIndentationIncrement(DependencyObject obj) {
			if (obj == null) throw new System.ArgumentNullException("obj");
			return (double)obj.GetValue(IndentationIncrementProperty);
		}

		/// <summary>
		/// Returns the value of the <see cref="SplitterStyleProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object on which to query the dependency property.</param>
		/// <returns>
		/// The value of the <see cref="SplitterStyleProperty"/> dependency property.
		/// </returns>
		/// <exception cref="ArgumentNullException">The <paramref name="obj"/> value is a null reference.</exception>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "This exception is thrown by the GetValue method.")]
#endif
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static Style GetSplitterStyle(DependencyObject obj) {
			if (obj == null) throw new System.ArgumentNullException("obj");
			return (Style)obj.GetValue(SplitterStyleProperty);
		}

		/// <summary>
		/// Gets or sets the width, in density-independent pixels, of the indentation for each hierarchy level after the first.
		/// </summary>
		/// <value>
		/// The width, in density-independent pixels, of the indentation for each hierarchy level after the first.
		/// </value>
		public double IndentationIncrement {
			get { return (double)this.GetValue(IndentationIncrementProperty); }
			set { this.SetValue(IndentationIncrementProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets whether the tree view's header is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if the tree view's header is visible; otherwise, <c>false</c>.
		/// </value>
		public bool IsHeaderVisible {
			get { return (bool)this.GetValue(IsHeaderVisibleProperty); }
			set { this.SetValue(IsHeaderVisibleProperty, value); }
		}
		
		/// <summary>
		/// Returns whether the specified item is its own item container.
		/// </summary>
		/// <param name="item">The item to evaluate.</param>
		/// <returns>
		/// <c>true</c> if the item is its own item container; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsItemItsOwnContainerOverride(object item) {
			return (item is TreeListViewItem);
		}
		
		/// <summary>
		/// Returns class-specific <see cref="AutomationPeer"/> implementations for the WPF automation infrastructure.
		/// </summary>
		/// <returns>
		/// The class-specific subclass of <see cref="AutomationPeer"/>.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer() {
			return new TreeListViewAutomationPeer(this);
		}
		
		/// <summary>
		/// Called when <see cref="TreeView.SelectedItem"/> property changes.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="e"/> value is a null reference.</exception>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "Quanenia")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "PropertyGrid")]
#endif
		protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e) {
			if (e == null) throw new System.ArgumentNullException("e");
			
			if (this.IsLoaded) {
				if (e.NewValue != null) {
					// Simulate loaded event
					if (!this.isLoaded) {
						this.OnLoaded(null, null);
					}

					if ((this.licenseToken != null) && (!this.licenseToken.IsValid)) {
						if (!this.licenseToken.IsUnlicensedProduct) {
							Dispatcher dispatcher = this.Dispatcher;
							DispatcherPriority assignValue = DispatcherPriority.Send;

							if (watermarkCallback == null)
								watermarkCallback = new DispatcherOperationCallback(OnWatermark);

							dispatcher.BeginInvoke(assignValue, watermarkCallback, null);
						}
					}
				}
			}

			base.OnSelectedItemChanged(e);
		}
		
		/// <summary>
		/// Sets the value of the <see cref="ColumnsProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object to which to write the dependency property.</param>
		/// <param name="value">The new dependency property value.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="obj"/> value is a null reference.</exception>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "This exception is thrown by the SetValue method.")]
#endif
		public static void SetColumns(DependencyObject obj, TreeListViewColumnCollection value) {
			if (obj == null) throw new System.ArgumentNullException("obj");
			obj.SetValue(ColumnsProperty, value);
		}

		/// <summary>
		/// Sets the value of the <see cref="IndentationIncrementProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object to which to write the dependency property.</param>
		/// <param name="value">The new dependency property value.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="obj"/> value is a null reference.</exception>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "This exception is thrown by the SetValue method.")]
#endif
		public static void SetIndentationIncrement(DependencyObject obj, double value) {
			if (obj == null) throw new System.ArgumentNullException("obj");
			obj.SetValue(IndentationIncrementProperty, value);
		}

		/// <summary>
		/// Sets the value of the <see cref="SplitterStyleProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object to which to write the dependency property.</param>
		/// <param name="value">The new dependency property value.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="obj"/> value is a null reference.</exception>
#if CODE_ANALYSIS
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "This exception is thrown by the SetValue method.")]
#endif
		public static void SetSplitterStyle(DependencyObject obj, Style value) {
			if (obj == null) throw new System.ArgumentNullException("obj");
			obj.SetValue(SplitterStyleProperty, value);
		}
		
		/// <summary>
		/// Shows the About window to view licensing and/or evaluation details for this product.
		/// </summary>
		/// <remarks>The About window is completely optional and can be excluded.  Simply do not call this method of the control from your code.</remarks>
		public void ShowAboutWindow() {
			if (this.licenseToken != null) this.licenseToken.ShowAboutWindow();
		}

		/// <summary>
		/// Gets or sets the style to apply to column splitters.
		/// </summary>
		/// <value>
		/// The style to apply to column splitters.
		/// </value>
		public Style SplitterStyle {
			get { return (Style)this.GetValue(SplitterStyleProperty); }
			set { this.SetValue(SplitterStyleProperty, value); }
		}

		private static object OnWatermark(object arg) {
			String text = PropertyGridLicenseToken.EvaluationModeText;
			if (BrowserInteropHelper.IsBrowserHosted)
				text = text + Environment.NewLine + Environment.NewLine + PropertyGridLicenseToken.AlternativeEvaluationModeText;

			MessageBox.Show(text, PropertyGridLicenseToken.EvaluationModeTitle, MessageBoxButton.OK, MessageBoxImage.Information);

			return null;
		}

	}
}
