using QuaneniaSoftware.Products.PropertyGrid;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using QuaneniaSoftware.Windows.Media.Animation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
    /// <summary>
    /// Represents a control that displays the properties of one or more objects using a two-column view similar to that found in development tools such as Microsoft® Visual Studio®.
    /// </summary>
    [StyleTypedProperty(Property="ValueCellContainerStyle", StyleTargetType=typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.TreeListViewCell))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [StyleTypedProperty(Property="NameCellContainerStyle", StyleTargetType=typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.TreeListViewCell))]
    [ContentProperty("Properties")]
    public class PropertyGrid : TreeListView, QuaneniaSoftware.Windows.ILogicalParent
    {
        
        // Private fields
        private QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors.CategoryEditorCollection categoryEditors;
        private ListCollectionView collectionView;
        
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        /// <summary>
        /// Represents the default <see cref="T:System.Attribute">Attributes</see> used to determine if a property is browsable.
        /// </summary>
        public static readonly IEnumerable<Attribute> DefaultBrowsableAttributes;
        
        /// <summary>
        /// Represents the default title for the Misc category.
        /// </summary>
        public static readonly string DefaultMiscCategoryTitle;
        
        /// <summary>
        /// Represents the default duration for summary transitions.
        /// </summary>
        public static readonly Duration DefaultSummaryTransitionDuration;
        
        // Private fields
        private PropertyDataAccessorCollection properties;
        private PropertyEditorCollection propertyEditors;
        private SortDescriptionCollection sortDescriptions;
        private int pendingRefreshCount;
        private int updateCount;
        private static SortDescription primarySortDescription;
        private static SortDescription secondarySortDescription;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.ItemContextMenuOpening">ItemContextMenuOpening</see> routed event.
        /// </summary>
        public static readonly RoutedEvent ItemContextMenuOpeningEvent;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChanged">PropertyChanged</see> routed event.
        /// </summary>
        public static readonly RoutedEvent PropertyChangedEvent;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChanging">PropertyChanging</see> routed event.
        /// </summary>
        public static readonly RoutedEvent PropertyChangingEvent;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildAdded">PropertyChildAdded</see> routed event.
        /// </summary>
        public static readonly RoutedEvent PropertyChildAddedEvent;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildAdding">PropertyChildAdding</see> routed event.
        /// </summary>
        public static readonly RoutedEvent PropertyChildAddingEvent;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildRemoved">PropertyChildRemoved</see> routed event.
        /// </summary>
        public static readonly RoutedEvent PropertyChildRemovedEvent;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildRemoving">PropertyChildRemoving</see> routed event.
        /// </summary>
        public static readonly RoutedEvent PropertyChildRemovingEvent;
        
        /// <summary>
        /// Identifies the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SelectedObjectsChanged">SelectedObjectsChanged</see> routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedObjectsChangedEvent;
        
        /// <summary>Identifies the <c>AreAttachedPropertiesBrowsable</c> dependency property.</summary>
        public static readonly DependencyProperty AreAttachedPropertiesBrowsableProperty;
        
        /// <summary>Identifies the <c>AreCategoriesAutoExpanded</c> dependency property.</summary>
        public static readonly DependencyProperty AreCategoriesAutoExpandedProperty;
        
        /// <summary>Identifies the <c>AreDefaultSortDescriptionsEnabled</c> dependency property.</summary>
        public static readonly DependencyProperty AreDefaultSortDescriptionsEnabledProperty;
        
        /// <summary>Identifies the <c>AreEmptyAccessorsFiltered</c> dependency property.</summary>
        public static readonly DependencyProperty AreEmptyAccessorsFilteredProperty;
        
        /// <summary>Identifies the <c>AreInheritedPropertiesBrowsable</c> dependency property.</summary>
        public static readonly DependencyProperty AreInheritedPropertiesBrowsableProperty;
        
        /// <summary>Identifies the <c>BrowsableAttributes</c> dependency property.</summary>
        public static readonly DependencyProperty BrowsableAttributesProperty;
        
        /// <summary>Identifies the <c>CollectionDisplayMode</c> dependency property.</summary>
        public static readonly DependencyProperty CollectionDisplayModeProperty;
        
        /// <summary>Identifies the <c>DataFactory</c> dependency property.</summary>
        public static readonly DependencyProperty DataFactoryProperty;
        
        /// <summary>Identifies the <c>DataFilter</c> dependency property.</summary>
        public static readonly DependencyProperty DataFilterProperty;
        
        /// <summary>Identifies the <c>EmptyTemplate</c> dependency property.</summary>
        public static readonly DependencyProperty EmptyTemplateProperty;
        
        /// <summary>Identifies the <c>EmptyTemplateSelector</c> dependency property.</summary>
        public static readonly DependencyProperty EmptyTemplateSelectorProperty;
        
        /// <summary>Identifies the <c>IsAsynchronous</c> dependency property.</summary>
        public static readonly DependencyProperty IsAsynchronousProperty;
        
        /// <summary>Identifies the <c>IsCategorized</c> dependency property.</summary>
        public static readonly DependencyProperty IsCategorizedProperty;
        
        /// <summary>Identifies the <c>IsItemDefaultContextMenuEnabled</c> dependency property.</summary>
        public static readonly DependencyProperty IsItemDefaultContextMenuEnabledProperty;
        
        /// <summary>Identifies the <c>IsItemsSourceAutoUpdated</c> dependency property.</summary>
        public static readonly DependencyProperty IsItemsSourceAutoUpdatedProperty;
        
        /// <summary>Identifies the <c>IsReadOnly</c> dependency property.</summary>
        public static readonly DependencyProperty IsReadOnlyProperty;
        
        /// <summary>Identifies the <c>IsSummaryResizable</c> dependency property.</summary>
        public static readonly DependencyProperty IsSummaryResizableProperty;
        
        /// <summary>Identifies the <c>IsSummaryVisible</c> dependency property.</summary>
        public static readonly DependencyProperty IsSummaryVisibleProperty;
        
        /// <summary>Identifies the <c>MiscCategoryTitle</c> dependency property.</summary>
        public static readonly DependencyProperty MiscCategoryTitleProperty;
        
        /// <summary>Identifies the <c>ModifiedPropertyDisplayMode</c> dependency property.</summary>
        public static readonly DependencyProperty ModifiedPropertyDisplayModeProperty;
        
        /// <summary>Identifies the <c>NameCellContainerStyle</c> dependency property.</summary>
        public static readonly DependencyProperty NameCellContainerStyleProperty;
        
        /// <summary>Identifies the <c>NameTemplateSelector</c> dependency property.</summary>
        public static readonly DependencyProperty NameTemplateSelectorProperty;
        
        /// <summary>Identifies the <c>PropertyExpandability</c> dependency property.</summary>
        public static readonly DependencyProperty PropertyExpandabilityProperty;
        
        /// <summary>Identifies the <c>SelectedObject</c> dependency property.</summary>
        public static readonly DependencyProperty SelectedObjectProperty;
        
        /// <summary>Identifies the <c>SelectedObjects</c> dependency property.</summary>
        public static readonly DependencyProperty SelectedObjectsProperty;
        
        /// <summary>Identifies the <c>SortComparer</c> dependency property.</summary>
        public static readonly DependencyProperty SortComparerProperty;
        
        /// <summary>Identifies the <c>SummaryCanAutoSize</c> dependency property.</summary>
        public static readonly DependencyProperty SummaryCanAutoSizeProperty;
        
        /// <summary>Identifies the <c>SummaryHeight</c> dependency property.</summary>
        public static readonly DependencyProperty SummaryHeightProperty;
        
        /// <summary>Identifies the <c>SummaryTemplate</c> dependency property.</summary>
        public static readonly DependencyProperty SummaryTemplateProperty;
        
        /// <summary>Identifies the <c>SummaryTemplateSelector</c> dependency property.</summary>
        public static readonly DependencyProperty SummaryTemplateSelectorProperty;
        
        /// <summary>Identifies the <c>SummaryTransitionDuration</c> dependency property.</summary>
        public static readonly DependencyProperty SummaryTransitionDurationProperty;
        
        /// <summary>Identifies the <c>SummaryTransitionSelector</c> dependency property.</summary>
        public static readonly DependencyProperty SummaryTransitionSelectorProperty;
        
        /// <summary>Identifies the <c>ValueCellContainerStyle</c> dependency property.</summary>
        public static readonly DependencyProperty ValueCellContainerStyleProperty;
        
        /// <summary>Identifies the <c>ValueTemplateSelector</c> dependency property.</summary>
        public static readonly DependencyProperty ValueTemplateSelectorProperty;
        
        // Private static fields
        private static RoutedCommand addPropertyChildCommand;
        private static RoutedCommand removePropertyChildCommand;
        private static RoutedUICommand resetPropertyValueCommand;
        private static RoutedCommand showPropertyDialogCommand;
        private static RoutedUICommand toggleSummaryVisibilityCommand;
        private static TypeConverter collectionConverter;
        private static Dictionary<System.Type, Action<UIElement, System.Windows.Input.TextCompositionEventArgs>> textInputFocusDelegates;
        
        /// <summary>
        /// Occurs when a <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridItem">PropertyGridItem</see> should display a context menu.
        /// </summary>
        [Description("Occurs when a PropertyGrid item should display a context menu.")]
        public event EventHandler<ContextMenuItemRoutedEventArgs> ItemContextMenuOpening
        {
            add { AddHandler(ItemContextMenuOpeningEvent, value); }
            remove { RemoveHandler(ItemContextMenuOpeningEvent, value); }
        }
        
        /// <summary>
        /// Occurs when an associated <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor">IPropertyDataAccessor</see> is changed.
        /// </summary>
        [Description("Occurs when an associated IPropertyDataAccessor is changed.")]
        public event EventHandler<PropertyDataAccessorChangedRoutedEventArgs> PropertyChanged
        {
            add { AddHandler(PropertyChangedEvent, value); }
            remove { RemoveHandler(PropertyChangedEvent, value); }
        }
        
        /// <summary>
        /// Occurs when an associated <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor">IPropertyDataAccessor</see> is changing.
        /// </summary>
        [Description("Occurs when an associated IPropertyDataAccessor is changing.")]
        public event EventHandler<PropertyDataAccessorChangingRoutedEventArgs> PropertyChanging
        {
            add { AddHandler(PropertyChangingEvent, value); }
            remove { RemoveHandler(PropertyChangingEvent, value); }
        }
        
        /// <summary>
        /// Occurs when a child was added to an associated <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor">IPropertyDataAccessor</see>.
        /// </summary>
        [Description("Occurs when a child was added to an associated IPropertyDataAccessor.")]
        public event EventHandler<PropertyDataAccessorChildAddedRoutedEventArgs> PropertyChildAdded
        {
            add { AddHandler(PropertyChildAddedEvent, value); }
            remove { RemoveHandler(PropertyChildAddedEvent, value); }
        }
        
        /// <summary>
        /// Occurs when a child is being added to an associated <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor">IPropertyDataAccessor</see>.
        /// </summary>
        [Description("Occurs when a child is being added to an associated IPropertyDataAccessor.")]
        public event EventHandler<PropertyDataAccessorChildAddingRoutedEventArgs> PropertyChildAdding
        {
            add { AddHandler(PropertyChildAddingEvent, value); }
            remove { RemoveHandler(PropertyChildAddingEvent, value); }
        }
        
        /// <summary>
        /// Occurs when a child was removed from an associated <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor">IPropertyDataAccessor</see>.
        /// </summary>
        [Description("Occurs when a child was removed from an associated IPropertyDataAccessor.")]
        public event EventHandler<PropertyDataAccessorChildRemovedRoutedEventArgs> PropertyChildRemoved
        {
            add { AddHandler(PropertyChildRemovedEvent, value); }
            remove { RemoveHandler(PropertyChildRemovedEvent, value); }
        }
        
        /// <summary>
        /// Occurs when a child is being removed from an associated <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor">IPropertyDataAccessor</see>.
        /// </summary>
        [Description("Occurs when a child is being removed from an associated IPropertyDataAccessor.")]
        public event EventHandler<PropertyDataAccessorChildRemovingRoutedEventArgs> PropertyChildRemoving
        {
            add { AddHandler(PropertyChildRemovingEvent, value); }
            remove { RemoveHandler(PropertyChildRemovingEvent, value); }
        }
        
        /// <summary>
        /// Occurs when the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SelectedObjects">SelectedObjects</see> property is changed.
        /// </summary>
        [Description("Occurs when the SelectedObjects property is changed.")]
        public event EventHandler<IEnumerablePropertyChangedRoutedEventArgs> SelectedObjectsChanged
        {
            add { AddHandler(SelectedObjectsChangedEvent, value); }
            remove { RemoveHandler(SelectedObjectsChangedEvent, value); }
        }
        
        /// <summary>
        /// Gets a value that represents the <see cref="T:System.Windows.Input.RoutedCommand">RoutedCommand</see> that adds an array element or dictionary entry as a child.
        /// </summary>
        public static RoutedCommand AddPropertyChildCommand
        {
            get { return addPropertyChildCommand; }
        }
        
        /// <summary>
        /// Gets a value that represents the <see cref="T:System.Windows.Input.RoutedCommand">RoutedCommand</see> that removes an array element or dictionary entry.
        /// </summary>
        public static RoutedCommand RemovePropertyChildCommand
        {
            get { return removePropertyChildCommand; }
        }
        
        /// <summary>
        /// Gets a value that represents the <see cref="T:System.Windows.Input.RoutedUICommand">RoutedUICommand</see> that resets a property value to its default.
        /// </summary>
        public static RoutedUICommand ResetPropertyValueCommand
        {
            get { return resetPropertyValueCommand; }
        }
        
        /// <summary>
        /// Gets a value that represents the <see cref="T:System.Windows.Input.RoutedCommand">RoutedCommand</see> that shows a picker dialog for a property.
        /// </summary>
        public static RoutedCommand ShowPropertyDialogCommand
        {
            get { return showPropertyDialogCommand; }
        }
        
        /// <summary>
        /// Gets a value that represents the <see cref="T:System.Windows.Input.RoutedUICommand">RoutedUICommand</see> that toggles the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.IsSummaryVisible">IsSummaryVisible</see> property.
        /// </summary>
        public static RoutedUICommand ToggleSummaryVisibilityCommand
        {
            get { return toggleSummaryVisibilityCommand; }
        }
        
        [Obsolete("This command is obsolete, use ResetPropertyValueCommand instead.")]
        /// <summary>
        /// Gets a value that represents the <see cref="T:System.Windows.Input.RoutedUICommand">RoutedUICommand</see> that resets a property value to its default.
        /// </summary>
        /// <remarks>
        /// <para>Obsolete. Use <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.ResetPropertyValueCommand">ResetPropertyValueCommand</see> instead.</para>
        /// </remarks>
        /// <seealso cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.ResetPropertyValueCommand">ResetPropertyValueCommand</seealso>
        public static RoutedUICommand ResetPropertyValue
        {
            get { return resetPropertyValueCommand; }
        }
        
        [Obsolete("This command is obsolete, use ToggleSummaryVisibilityCommand instead.")]
        /// <summary>
        /// Gets a value that represents the <see cref="T:System.Windows.Input.RoutedUICommand">RoutedUICommand</see> that toggles the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.IsSummaryVisible">IsSummaryVisible</see> property.
        /// </summary>
        /// <remarks>
        /// <para>Obsolete. Use <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.ToggleSummaryVisibilityCommand">ToggleSummaryVisibilityCommand</see> instead.</para>
        /// </remarks>
        /// <seealso cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.ToggleSummaryVisibilityCommand">ToggleSummaryVisibilityCommand</seealso>
        public static RoutedUICommand ToggleSummaryVisibility
        {
            get { return toggleSummaryVisibilityCommand; }
        }

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        static PropertyGrid()
        {
                DefaultBrowsableAttributes = new Attribute[] { BrowsableAttribute.Yes };
                DefaultMiscCategoryTitle = "Misc";
                DefaultSummaryTransitionDuration = new Duration(TimeSpan.FromMilliseconds(500.0));
                primarySortDescription = new SortDescription("SortImportance", ListSortDirection.Ascending);
                secondarySortDescription = new SortDescription("DisplayName", ListSortDirection.Ascending);
                ItemContextMenuOpeningEvent = EventManager.RegisterRoutedEvent("ItemContextMenuOpening", RoutingStrategy.Bubble, typeof(EventHandler<ContextMenuItemRoutedEventArgs>), typeof(PropertyGrid));
                PropertyChangedEvent = EventManager.RegisterRoutedEvent("PropertyChanged", RoutingStrategy.Bubble, typeof(EventHandler<PropertyDataAccessorChangedRoutedEventArgs>), typeof(PropertyGrid));
                PropertyChangingEvent = EventManager.RegisterRoutedEvent("PropertyChanging", RoutingStrategy.Bubble, typeof(EventHandler<PropertyDataAccessorChangingRoutedEventArgs>), typeof(PropertyGrid));
                PropertyChildAddedEvent = EventManager.RegisterRoutedEvent("PropertyChildAdded", RoutingStrategy.Bubble, typeof(EventHandler<PropertyDataAccessorChildAddedRoutedEventArgs>), typeof(PropertyGrid));
                PropertyChildAddingEvent = EventManager.RegisterRoutedEvent("PropertyChildAdding", RoutingStrategy.Bubble, typeof(EventHandler<PropertyDataAccessorChildAddingRoutedEventArgs>), typeof(PropertyGrid));
                PropertyChildRemovedEvent = EventManager.RegisterRoutedEvent("PropertyChildRemoved", RoutingStrategy.Bubble, typeof(EventHandler<PropertyDataAccessorChildRemovedRoutedEventArgs>), typeof(PropertyGrid));
                PropertyChildRemovingEvent = EventManager.RegisterRoutedEvent("PropertyChildRemoving", RoutingStrategy.Bubble, typeof(EventHandler<PropertyDataAccessorChildRemovingRoutedEventArgs>), typeof(PropertyGrid));
                SelectedObjectsChangedEvent = EventManager.RegisterRoutedEvent("SelectedObjectsChanged", RoutingStrategy.Bubble, typeof(EventHandler<IEnumerablePropertyChangedRoutedEventArgs>), typeof(PropertyGrid));
                AreAttachedPropertiesBrowsableProperty = DependencyProperty.RegisterAttached("AreAttachedPropertiesBrowsable", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnAreAttachedPropertiesBrowsablePropertyValueChanged)));
                AreCategoriesAutoExpandedProperty = DependencyProperty.RegisterAttached("AreCategoriesAutoExpanded", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));
                AreDefaultSortDescriptionsEnabledProperty = DependencyProperty.Register("AreDefaultSortDescriptionsEnabled", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnAreDefaultSortDescriptionsEnabledPropertyValueChanged)));
                AreEmptyAccessorsFilteredProperty = DependencyProperty.RegisterAttached("AreEmptyAccessorsFiltered", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnAreEmptyAccessorsFilteredPropertyValueChanged)));
                AreInheritedPropertiesBrowsableProperty = DependencyProperty.RegisterAttached("AreInheritedPropertiesBrowsable", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnAreInheritedPropertiesBrowsablePropertyValueChanged)));
                BrowsableAttributesProperty = DependencyProperty.RegisterAttached("BrowsableAttributes", typeof(IEnumerable<System.Attribute>), typeof(PropertyGrid), new FrameworkPropertyMetadata(DefaultBrowsableAttributes, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnBrowsableAttributesPropertyValueChanged)));
                CollectionDisplayModeProperty = DependencyProperty.RegisterAttached("CollectionDisplayMode", typeof(PropertyGridCollectionDisplayMode), typeof(PropertyGrid), new FrameworkPropertyMetadata(PropertyGridCollectionDisplayMode.Default, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnCollectionDisplayModePropertyValueChanged)));
                DataFactoryProperty = DependencyProperty.RegisterAttached("DataFactory", typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnDataFactoryPropertyValueChanged), new CoerceValueCallback(CoerceDataFactory)));
                DataFilterProperty = DependencyProperty.RegisterAttached("DataFilter", typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnDataFilterPropertyValueChanged)));
                EmptyTemplateProperty = DependencyProperty.Register("EmptyTemplate", typeof(DataTemplate), typeof(PropertyGrid), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
                EmptyTemplateSelectorProperty = DependencyProperty.Register("EmptyTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGrid), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
                IsAsynchronousProperty = DependencyProperty.RegisterAttached("IsAsynchronous", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));
                IsCategorizedProperty = DependencyProperty.Register("IsCategorized", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnIsCategorizedPropertyValueChanged)));
                IsItemDefaultContextMenuEnabledProperty = DependencyProperty.RegisterAttached("IsItemDefaultContextMenuEnabled", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));
                IsItemsSourceAutoUpdatedProperty = DependencyProperty.Register("IsItemsSourceAutoUpdated", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true));
                IsReadOnlyProperty = DependencyProperty.RegisterAttached("IsReadOnly", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
                IsSummaryResizableProperty = DependencyProperty.Register("IsSummaryResizable", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true));
                IsSummaryVisibleProperty = DependencyProperty.Register("IsSummaryVisible", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(true));
                MiscCategoryTitleProperty = DependencyProperty.Register("MiscCategoryTitle", typeof(string), typeof(PropertyGrid), new FrameworkPropertyMetadata(DefaultMiscCategoryTitle, new PropertyChangedCallback(OnMiscCategoryTitlePropertyValueChanged)));
                ModifiedPropertyDisplayModeProperty = DependencyProperty.Register("ModifiedPropertyDisplayMode", typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.ModifiedPropertyDisplayMode), typeof(PropertyGrid), new FrameworkPropertyMetadata(QuaneniaSoftware.Windows.Controls.PropertyGrid.ModifiedPropertyDisplayMode.BoldValue));
                NameCellContainerStyleProperty = DependencyProperty.Register("NameCellContainerStyle", typeof(Style), typeof(PropertyGrid), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
                NameTemplateSelectorProperty = DependencyProperty.Register("NameTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, (PropertyChangedCallback)null, new CoerceValueCallback(CoerceNameTemplateSelector)));
                PropertyExpandabilityProperty = DependencyProperty.RegisterAttached("PropertyExpandability", typeof(PropertyGridPropertyExpandability), typeof(PropertyGrid), new FrameworkPropertyMetadata(PropertyGridPropertyExpandability.Default, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnPropertyExpandabilityPropertyValueChanged)));
                SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedObjectPropertyValueChanged)));
                SelectedObjectsProperty = DependencyProperty.Register("SelectedObjects", typeof(IEnumerable), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedObjectsPropertyValueChanged)));
                SortComparerProperty = DependencyProperty.RegisterAttached("SortComparer", typeof(IComparer), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnSortComparerPropertyValueChanged)));
                SummaryCanAutoSizeProperty = DependencyProperty.Register("SummaryCanAutoSize", typeof(bool), typeof(PropertyGrid), new FrameworkPropertyMetadata(false));
                SummaryHeightProperty = DependencyProperty.Register("SummaryHeight", typeof(double), typeof(PropertyGrid), new FrameworkPropertyMetadata(75.0));
                SummaryTemplateProperty = DependencyProperty.Register("SummaryTemplate", typeof(DataTemplate), typeof(PropertyGrid), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
                SummaryTemplateSelectorProperty = DependencyProperty.Register("SummaryTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGrid), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
                SummaryTransitionDurationProperty = DependencyProperty.Register("SummaryTransitionDuration", typeof(Duration), typeof(PropertyGrid), new FrameworkPropertyMetadata(DefaultSummaryTransitionDuration));
                SummaryTransitionSelectorProperty = DependencyProperty.Register("SummaryTransitionSelector", typeof(TransitionSelector), typeof(PropertyGrid), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
                ValueCellContainerStyleProperty = DependencyProperty.Register("ValueCellContainerStyle", typeof(Style), typeof(PropertyGrid), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
                ValueTemplateSelectorProperty = DependencyProperty.Register("ValueTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, (PropertyChangedCallback)null, new CoerceValueCallback(CoerceValueTemplateSelector)));
                addPropertyChildCommand = new RoutedCommand("AddPropertyChild", typeof(PropertyGrid));
                removePropertyChildCommand = new RoutedCommand("RemovePropertyChild", typeof(PropertyGrid));
                resetPropertyValueCommand = new RoutedUICommand(SR.GetString(SRName.UIPropertyGridContextMenuResetPropertyValueText), "ResetPropertyValue", typeof(PropertyGrid));
                showPropertyDialogCommand = new RoutedCommand("ShowPropertyDialog", typeof(PropertyGrid));
                toggleSummaryVisibilityCommand = new RoutedUICommand(SR.GetString(SRName.UIPropertyGridContextMenuToggleSummaryVisibilityText), "ToggleSummaryVisibility", typeof(PropertyGrid));
                DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGrid), new FrameworkPropertyMetadata(typeof(PropertyGrid)));
                CommandManager.RegisterClassCommandBinding(typeof(PropertyGrid), new CommandBinding(AddPropertyChildCommand, new ExecutedRoutedEventHandler(OnAddPropertyChildCommand), new CanExecuteRoutedEventHandler(CanExecuteAddPropertyChildCommand)));
                CommandManager.RegisterClassCommandBinding(typeof(PropertyGrid), new CommandBinding(RemovePropertyChildCommand, new ExecutedRoutedEventHandler(OnRemovePropertyChildCommand), new CanExecuteRoutedEventHandler(CanExecuteRemovePropertyChildCommand)));
                CommandManager.RegisterClassCommandBinding(typeof(PropertyGrid), new CommandBinding(ResetPropertyValueCommand, new ExecutedRoutedEventHandler(OnResetPropertyValueCommand), new CanExecuteRoutedEventHandler(CanExecuteResetPropertyValueCommand)));
                CommandManager.RegisterClassCommandBinding(typeof(PropertyGrid), new CommandBinding(ToggleSummaryVisibilityCommand, new ExecutedRoutedEventHandler(OnToggleSummaryVisibilityCommand)));
                EventManager.RegisterClassHandler(typeof(PropertyGrid), ItemContextMenuOpeningEvent, new EventHandler<ContextMenuItemRoutedEventArgs>(OnItemContextMenuOpeningEvent));
                EventManager.RegisterClassHandler(typeof(PropertyGrid), PropertyChangedEvent, new EventHandler<PropertyDataAccessorChangedRoutedEventArgs>(OnPropertyChangedEvent));
                EventManager.RegisterClassHandler(typeof(PropertyGrid), PropertyChangingEvent, new EventHandler<PropertyDataAccessorChangingRoutedEventArgs>(OnPropertyChangingEvent));
                EventManager.RegisterClassHandler(typeof(PropertyGrid), PropertyChildAddedEvent, new EventHandler<PropertyDataAccessorChildAddedRoutedEventArgs>(OnPropertyChildAddedEvent));
                EventManager.RegisterClassHandler(typeof(PropertyGrid), PropertyChildAddingEvent, new EventHandler<PropertyDataAccessorChildAddingRoutedEventArgs>(OnPropertyChildAddingEvent));
                EventManager.RegisterClassHandler(typeof(PropertyGrid), PropertyChildRemovedEvent, new EventHandler<PropertyDataAccessorChildRemovedRoutedEventArgs>(OnPropertyChildRemovedEvent));
                EventManager.RegisterClassHandler(typeof(PropertyGrid), PropertyChildRemovingEvent, new EventHandler<PropertyDataAccessorChildRemovingRoutedEventArgs>(OnPropertyChildRemovingEvent));
                TextInputFocusDelegates = new Dictionary<System.Type, Action<UIElement, System.Windows.Input.TextCompositionEventArgs>>();
                TextInputFocusDelegates.Add(typeof(TextBox), FocusTextBox);
                TextInputFocusDelegates.Add(typeof(ToggleButton), FocusToggleButton);
                TextInputFocusDelegates.Add(typeof(UIElement), FocusElement);
                CollectionConverter = new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ExpandableCollectionConverter();
        }

        public PropertyGrid()
        {
            categoryEditors = new QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors.CategoryEditorCollection();
            categoryEditors.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCategoryEditorsCollectionChanged);
            propertyEditors = new PropertyEditorCollection();
            propertyEditors.CollectionChanged += new NotifyCollectionChangedEventHandler(OnPropertyEditorsCollectionChanged);
            properties = new PropertyDataAccessorCollection(this);
            properties.CollectionChanged += new NotifyCollectionChangedEventHandler(OnPropertiesCollectionChanged);
            this.InitializeColumns();
            this.InitializeSortDescriptions();
            IsItemsSourceDirty = true;
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.CoerceValue(PropertyGrid.DataFactoryProperty);
            this.CoerceValue(PropertyGrid.NameTemplateSelectorProperty);
            this.CoerceValue(PropertyGrid.ValueTemplateSelectorProperty);
        }
        
        #region PropertyGrid.Flags
        
        [FlagsAttribute]
        private enum Flags
        {
            ItemsSourceDirty = 1,
            SynchronizingSelectedObjects = 2
        }
        #endregion
        
        #region FlagManager
        
        private class FlagManager
        {
            
            private PropertyGrid.Flags currentFlags;
            
            internal bool IsSet(PropertyGrid.Flags flag)
            {
                return ((this.currentFlags & flag) == flag);
            }
            
            internal void Set(PropertyGrid.Flags flag, bool value)
            {
                if (value)
                {
                    this.currentFlags |= flag;
                }
                else
                {
                    this.currentFlags &= ~flag;
                }
            }
        }
        #endregion
        
        #region UpdateItemsSourceData
        
        private struct UpdateItemsSourceData
        {
            
            public IDataFactory DataFactory;
            
            public DataFactoryOptions Options;
            
            public object[] SelectedObjects;
        }
        #endregion

        private FlagManager flagManager = new FlagManager();

        void ILogicalParent.AddLogicalChild(object child)
        {
            this.AddLogicalChild(child);
        }
        
        void ILogicalParent.RemoveLogicalChild(object child)
        {
            this.RemoveLogicalChild(child);
        }
        
        private void UpdateItemsSourceIfAutoUpdated()
        {
            if (!IsItemsSourceAutoUpdated)
                return;
            this.UpdateItemsSource();
        }
        
        private static void CanExecuteAddPropertyChildCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = sender as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.CanExecuteAddPropertyChild(e);
        }
        
        private static void CanExecuteRemovePropertyChildCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = sender as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.CanExecuteRemovePropertyChild(e);
        }
        
        private static void CanExecuteResetPropertyValueCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = sender as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.CanExecuteResetPropertyValue(e);
        }
        
        private static object CoerceDataFactory(DependencyObject d, object value)
        {
            if (value == null)
            {
                if (d is PropertyGrid)
                    return new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.TypeDescriptorFactory();
            }
            return value;
        }
        
        private static object CoerceNameTemplateSelector(DependencyObject d, object value)
        {
            return (value ?? new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.NameTemplateSelector(d as PropertyGrid));
        }
        
        private static object CoerceValueTemplateSelector(DependencyObject d, object value)
        {
            return (value ?? new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ValueTemplateSelector(d as PropertyGrid));
        }
        
        internal static object[] ToArray(IEnumerable items)
        {
            List<object> list;
            if (items != null)
            {
                list = new List<object>();
                foreach (object item in items)
                    list.Add(item);
                return list.ToArray();
            }
            return null;
        }
        
        internal static T[] ToArray<T>(IEnumerable<T> items)
        {
            List<T> list;
            if (items != null)
            {
                list = new List<T>();
                foreach (T item in items)
                    list.Add(item);
                return list.ToArray();
            }
            return null;
        }
        
        private DataFactoryOptions CreateDataFactoryOptions()
        {
            return new DataFactoryOptions() { AreAttachedPropertiesBrowsable = this.AreAttachedPropertiesBrowsable, AreInheritedPropertiesBrowsable = this.AreInheritedPropertiesBrowsable, BrowsableAttributes = PropertyGrid.ToArray<System.Attribute>(this.BrowsableAttributes), CategoryEditors = this.CategoryEditors.ToArray(), CollectionDisplayMode = this.CollectionDisplayMode, IsCategorized = this.IsCategorized, MiscCategoryTitle = this.MiscCategoryTitle, ParentAccessor = null, Properties = this.Properties.ToArray(), PropertyExpandability = this.PropertyExpandability };
        }

        private bool IsItemsSourceDirty
        {
            get { return flagManager.IsSet(PropertyGrid.Flags.ItemsSourceDirty); }
            set { flagManager.Set(PropertyGrid.Flags.ItemsSourceDirty, value); }
        }
        
        private static void OnAddPropertyChildCommand(object sender, ExecutedRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = sender as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.OnAddPropertyChild(e);
        }
        
        private static void OnAreAttachedPropertiesBrowsablePropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.IsItemsSourceDirty = true;
                propertyGrid.UpdateItemsSourceIfAutoUpdated();
            }
        }
        
        private static void OnAreDefaultSortDescriptionsEnabledPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.BeginUpdate();
                try
                {
                    propertyGrid.SortDescriptions.Remove(primarySortDescription);
                    propertyGrid.SortDescriptions.Remove(secondarySortDescription);
                    if ((bool)e.NewValue)
                    {
                        propertyGrid.SortDescriptions.Insert(0, secondarySortDescription);
                        propertyGrid.SortDescriptions.Insert(0, primarySortDescription);
                    }
                }
                finally
                {
                    propertyGrid.EndUpdate();
                }
            }
        }
        
        private static void OnAreEmptyAccessorsFilteredPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.QueueCollectionViewRefresh();
        }
        
        private static void OnAreInheritedPropertiesBrowsablePropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.IsItemsSourceDirty = true;
                propertyGrid.UpdateItemsSourceIfAutoUpdated();
            }
        }
        
        private void OnCategoryEditorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsItemsSourceDirty = true;
            this.UpdateItemsSourceIfAutoUpdated();
        }
        
        private static void OnBrowsableAttributesPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.IsItemsSourceDirty = true;
                propertyGrid.UpdateItemsSourceIfAutoUpdated();
            }
        }
        
        private static void OnCollectionDisplayModePropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.IsItemsSourceDirty = true;
                propertyGrid.UpdateItemsSourceIfAutoUpdated();
            }
        }
        
        private bool FilterDataAccessor(object item)
        {
            QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataAccessor dataAccessor = item as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataAccessor;
            if (dataAccessor == null)
                return true;
            QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter dataFilter = DataFilter;
            if (AreEmptyAccessorsFiltered)
            {
                QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.EmptyAccessorFilterGroup filterGroup = new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.EmptyAccessorFilterGroup(false);
                filterGroup.DataFilter = dataFilter;
                dataFilter = filterGroup;
            }
            else
            {
                if (DataFilter == null)
                    return true;
            }
            return !dataFilter.Filter(dataAccessor);
        }

        private static void OnDataFactoryPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.IsItemsSourceDirty = true;
                propertyGrid.UpdateItemsSourceIfAutoUpdated();
            }
        }
        
        private void OnDataFilterChanged(object sender, RoutedEventArgs e)
        {
            this.QueueCollectionViewRefresh();
        }
        
        private static void OnDataFilterPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter dataFilter = e.OldValue as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter;
                if (dataFilter != null)
                {
                    dataFilter.FilterChanged -= new EventHandler<RoutedEventArgs>(propertyGrid.OnDataFilterChanged);
                    propertyGrid.RemoveLogicalChild(dataFilter);
                }
                dataFilter = e.NewValue as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter;
                if (dataFilter != null)
                {
                    propertyGrid.AddLogicalChild(dataFilter);
                    dataFilter.FilterChanged += new EventHandler<RoutedEventArgs>(propertyGrid.OnDataFilterChanged);
                }
                propertyGrid.QueueCollectionViewRefresh();
            }
        }
        
        private static void OnIsCategorizedPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)d;
            propertyGrid.IsItemsSourceDirty = true;
            propertyGrid.UpdateItemsSourceIfAutoUpdated();
        }
        
        private static void OnItemContextMenuOpeningEvent(object sender, ContextMenuItemRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)sender;
            propertyGrid.OnItemContextMenuOpening(e);
        }
        
        internal void OnItemContextMenuOpening(QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyGridDataAccessorItem dataAccessorItem, ContextMenuEventArgs e)
        {
            if (dataAccessorItem == null)
                throw new ArgumentNullException("dataAccessorItem");
            ContextMenuItemRoutedEventArgs eventArgs = new ContextMenuItemRoutedEventArgs(dataAccessorItem.ContextMenu, PropertyGrid.ItemContextMenuOpeningEvent, dataAccessorItem);
            this.RaiseEvent(eventArgs);
            e.Handled = eventArgs.Handled;
            if (dataAccessorItem.ContextMenu != eventArgs.Item)
                dataAccessorItem.ContextMenu = eventArgs.Item;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.UpdateItemsSourceIfAutoUpdated();
        }

        private static void OnMiscCategoryTitlePropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)d;
            propertyGrid.IsItemsSourceDirty = true;
            propertyGrid.UpdateItemsSourceIfAutoUpdated();
        }
        
        private static void OnPropertyChangedEvent(object sender, PropertyDataAccessorChangedRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)sender;
            propertyGrid.OnPropertyChanged(e);
        }
        
        private static void OnPropertyChangingEvent(object sender, PropertyDataAccessorChangingRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)sender;
            propertyGrid.OnPropertyChanging(e);
        }
        
        private static void OnPropertyChildAddedEvent(object sender, PropertyDataAccessorChildAddedRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)sender;
            propertyGrid.OnPropertyChildAdded(e);
        }
        
        private static void OnPropertyChildAddingEvent(object sender, PropertyDataAccessorChildAddingRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)sender;
            propertyGrid.OnPropertyChildAdding(e);
        }
        
        private static void OnPropertyChildRemovedEvent(object sender, PropertyDataAccessorChildRemovedRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)sender;
            propertyGrid.OnPropertyChildRemoved(e);
        }
        
        private static void OnPropertyChildRemovingEvent(object sender, PropertyDataAccessorChildRemovingRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)sender;
            propertyGrid.OnPropertyChildRemoving(e);
        }
        
        private void OnPropertyEditorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsItemsSourceDirty = true;
            this.UpdateItemsSourceIfAutoUpdated();
        }
        
        private static void OnPropertyExpandabilityPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.IsItemsSourceDirty = true;
                propertyGrid.UpdateItemsSourceIfAutoUpdated();
            }
        }
        
        private void OnPropertiesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsItemsSourceDirty = true;
            this.UpdateItemsSourceIfAutoUpdated();
        }
        
        private static void OnRemovePropertyChildCommand(object sender, ExecutedRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = sender as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.OnRemovePropertyChild(e);
        }
        
        private static void OnResetPropertyValueCommand(object sender, ExecutedRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = sender as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.OnResetPropertyValue(e);
        }
        
        private static void OnSelectedObjectPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)d;
            if (!propertyGrid.SynchronizingSelectedObjects)
            {
                propertyGrid.SynchronizingSelectedObjects = true;
                try
                {
                    if (e.NewValue != null)
                        propertyGrid.SelectedObjects = new object[] { e.NewValue };
                    else if (propertyGrid.SelectedObjects != null)
                        propertyGrid.SelectedObjects = null;
                }
                finally
                {
                    propertyGrid.SynchronizingSelectedObjects = false;
                }
            }
        }
        
        private void OnSelectedObjectsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsItemsSourceDirty = true;
            this.UpdateItemsSourceIfAutoUpdated();
        }
        
        private static void OnSelectedObjectsPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = (PropertyGrid)d;
            if (!propertyGrid.SynchronizingSelectedObjects)
            {
                propertyGrid.SynchronizingSelectedObjects = true;
                try
                {
                    object selectedObject = null;
                    IEnumerable newObjects = e.NewValue as IEnumerable;
                    if (newObjects != null)
                    {
                        foreach (object item in newObjects)
                        {
                            selectedObject = item;
                            break;
                        }
                    }
                    propertyGrid.SelectedObject = selectedObject;
                }
                finally
                {
                    propertyGrid.SynchronizingSelectedObjects = false;
                }
            }
            propertyGrid.OnSelectedObjectsChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
            INotifyCollectionChanged notifyCollection = e.OldValue as INotifyCollectionChanged;
            if (notifyCollection != null)
                notifyCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(propertyGrid.OnSelectedObjectsCollectionChanged);
            notifyCollection = e.NewValue as INotifyCollectionChanged;
            if (notifyCollection != null)
                notifyCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(propertyGrid.OnSelectedObjectsCollectionChanged);
            propertyGrid.IsItemsSourceDirty = true;
            propertyGrid.UpdateItemsSourceIfAutoUpdated();
        }
        
        private static void OnSortComparerPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = d as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.UpdateSorting();
        }
        
        private void OnSortDescriptionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateSorting();
        }
        
        private static void OnToggleSummaryVisibilityCommand(object sender, ExecutedRoutedEventArgs e)
        {
            PropertyGrid propertyGrid = sender as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.OnToggleSummaryVisibility(e);
        }
        
        private void QueueCollectionViewRefresh()
        {
            if (this.IsLoaded)
            {
                if (updateCount == 0)
                {
                    if (collectionView != null)
                    {
                        pendingRefreshCount++;
                        base.Dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(this.RefreshCollectionView), null);
                    }
                }
            }
        }
        
        private void SetItemsSourceBinding(object source)
        {
            if (source == null)
                this.ClearValue(PropertyGrid.ItemsSourceProperty);
            else
            {
                Binding binding = new Binding();
                binding.Source = source;
                this.SetBinding(PropertyGrid.ItemsSourceProperty, binding);
            }
        }
        
        private void InitializeColumns()
        {
            TreeListViewColumnCollection columns = new TreeListViewColumnCollection();
            TreeListViewColumn nameColumn = new TreeListViewColumn() { Header = "Name", MinWidth = 25.0 };
            BindingOperations.SetBinding(nameColumn, TreeListViewColumn.CellContainerStyleProperty, new Binding("NameCellContainerStyle") { Source = this });
            columns.Add(nameColumn);
            TreeListViewColumn valueColumn = new TreeListViewColumn() { Header = "Value", MinWidth = 25.0, IsResizable = false, CellContentType = CellContentType.None };
            BindingOperations.SetBinding(valueColumn, TreeListViewColumn.CellContainerStyleProperty, new Binding("ValueCellContainerStyle") { Source = this });
            columns.Add(valueColumn);
            Columns = columns;
        }

        private void InitializeSortDescriptions()
        {
            sortDescriptions = new SortDescriptionCollection();
            if (AreDefaultSortDescriptionsEnabled)
            {
                sortDescriptions.Add(primarySortDescription);
                sortDescriptions.Add(secondarySortDescription);
            }
            ((INotifyCollectionChanged)sortDescriptions).CollectionChanged += new NotifyCollectionChangedEventHandler(OnSortDescriptionsCollectionChanged);
        }
        
        private bool SynchronizingSelectedObjects
        {
            get { return flagManager.IsSet(PropertyGrid.Flags.SynchronizingSelectedObjects); }
            set { flagManager.Set(PropertyGrid.Flags.SynchronizingSelectedObjects, value); }
        }
        private void UpdateSorting()
        {
            if (collectionView != null)
            {
                IDisposable deferral = collectionView.DeferRefresh(); 
                try
                {
                    if (SortComparer != null)
                    {
                        collectionView.CustomSort = SortComparer;
                    }
                    else
                    {
                        collectionView.SortDescriptions.Clear();
                        foreach (SortDescription sortDescription in SortDescriptions)
                        {
                            collectionView.SortDescriptions.Add(sortDescription);
                        }
                    }
                }
                finally
                {
                    deferral.Dispose();
                }
            }
        }
        
        private void UpdateItemsSource()
        {
            if (IsLoaded)
            {
                if (IsItemsSourceDirty)
                {
                    if (updateCount == 0)
                    {
                        IsItemsSourceDirty = false;
                        PropertyGrid.UpdateItemsSourceData data = new PropertyGrid.UpdateItemsSourceData();
                        data.DataFactory = DataFactory;
                        data.Options = this.CreateDataFactoryOptions();
                        data.SelectedObjects = PropertyGrid.ToArray(SelectedObjects);
                        if (IsAsynchronous)
                            ThreadPool.QueueUserWorkItem( new WaitCallback(this.GenerateDataAccessors), data);
                        else
                            this.GenerateDataAccessors(data);
                    }
                }
            }
        }
        
        private void GenerateDataAccessors(object state)
        {
            PropertyGrid.UpdateItemsSourceData data = (PropertyGrid.UpdateItemsSourceData)state;
            IList<QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataAccessor> dataAccessors = null;
            if (data.DataFactory != null)
            {
                dataAccessors = data.DataFactory.GetDataAccessors(data.SelectedObjects, data.Options);
            }
            Action<IList<QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataAccessor>> callback = new Action<IList<QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataAccessor>>(this.SetDataAccessors);
            if (Dispatcher.CheckAccess())
                callback(dataAccessors);
            else
                Dispatcher.BeginInvoke(DispatcherPriority.DataBind, callback, dataAccessors);
        }
        
        /// <summary>
        /// Gets or sets whether attached properties are browsable.
        /// </summary>
        public bool AreAttachedPropertiesBrowsable
        {
            get { return (bool)GetValue(PropertyGrid.AreAttachedPropertiesBrowsableProperty); }
            set { SetValue(PropertyGrid.AreAttachedPropertiesBrowsableProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether categories are automatically expanded.
        /// </summary>
        public bool AreCategoriesAutoExpanded
        {
            get { return (bool)GetValue(PropertyGrid.AreCategoriesAutoExpandedProperty); }
            set { SetValue(PropertyGrid.AreCategoriesAutoExpandedProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether default <see cref="T:System.ComponentModel.SortDescription">SortDescription</see> instances are used to sort the current accessors.
        /// </summary>
        /// <returns>True if default sort descriptions are used; otherwise false.</returns>
        public bool AreDefaultSortDescriptionsEnabled
        {
            get { return (bool)GetValue(PropertyGrid.AreDefaultSortDescriptionsEnabledProperty); }
            set { SetValue(PropertyGrid.AreDefaultSortDescriptionsEnabledProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether empty accessors are filtered.
        /// </summary>
        public bool AreEmptyAccessorsFiltered
        {
            get { return (bool)GetValue(PropertyGrid.AreEmptyAccessorsFilteredProperty); }
            set { SetValue(PropertyGrid.AreEmptyAccessorsFilteredProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether inherited properties are browsable.
        /// </summary>
        public bool AreInheritedPropertiesBrowsable
        {
            get { return (bool)GetValue(PropertyGrid.AreInheritedPropertiesBrowsableProperty); }
            set { SetValue(PropertyGrid.AreInheritedPropertiesBrowsableProperty, value); }
        }
        
        /// <summary>
        /// Begins an update.
        /// </summary>
        public void BeginUpdate()
        {
            updateCount = Math.Min(0x7ffffffe, updateCount + 1);
        }
        
        /// <summary>
        /// Gets or sets the <see cref="T:System.Attribute">Attributes</see> used to determine if a property is browsable.
        /// </summary>
        public IEnumerable<Attribute> BrowsableAttributes
        {
            get { return (IEnumerable<Attribute>)GetValue(PropertyGrid.BrowsableAttributesProperty); }
            set { SetValue(PropertyGrid.BrowsableAttributesProperty, value); }
        }
        
        /// <summary>
        /// Determines whether an array element or dictionary entry can be added as a child.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Input.CanExecuteRoutedEventArgs">CanExecuteRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void CanExecuteAddPropertyChild(CanExecuteRoutedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (IsReadOnly)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor dataAccessor = e.Parameter as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor;
            if (dataAccessor != null)
            {
                e.Handled = true;
                e.CanExecute = dataAccessor.CanAddChild;
            }
        }
        
        /// <summary>
        /// Determines whether an array element or dictionary entry can be removed.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Input.CanExecuteRoutedEventArgs">CanExecuteRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void CanExecuteRemovePropertyChild(CanExecuteRoutedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (IsReadOnly)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor dataAccessor = e.Parameter as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor;
            if (dataAccessor != null)
            {
                e.Handled = true;
                e.CanExecute = dataAccessor.CanRemove;
            }
        }
        
        /// <summary>
        /// Determines whether a property value can be reset to its default.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Input.CanExecuteRoutedEventArgs">CanExecuteRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void CanExecuteResetPropertyValue(CanExecuteRoutedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (IsReadOnly)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor dataAccessor = e.Parameter as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor;
            if (dataAccessor != null)
            {
                e.Handled = true;
                bool canReset;
                if (dataAccessor.IsReadOnly)
                    canReset = false;
                else
                    canReset = dataAccessor.CanReset;
                e.CanExecute = canReset;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.CategoryEditors">CategoryEditorCollection</see> of <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors.CategoryEditor">CategoryEditor</see> instances to be used to provide special editing features for categories.
        /// </summary>
        /// <returns>A <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.CategoryEditors">CategoryEditorCollection</see>.</returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors.CategoryEditorCollection CategoryEditors
        {
            get { return categoryEditors; }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.ComponentModel.TypeConverter">TypeConverter</see> to use to display elements in collections.
        /// </summary>
        /// <returns>A <see cref="T:System.ComponentModel.TypeConverter">TypeConverter</see>.</returns>
        public static TypeConverter CollectionConverter
        {
            get { return collectionConverter; }
            set { collectionConverter = value; }
        }
        
        /// <summary>
        /// Gets or sets the display mode of collections and dictionaries.
        /// </summary>
        /// <returns>A <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.CollectionDisplayMode">CollectionDisplayMode</see>.</returns>
        public PropertyGridCollectionDisplayMode CollectionDisplayMode
        {
            get { return (PropertyGridCollectionDisplayMode)GetValue(PropertyGrid.CollectionDisplayModeProperty); }
            set { SetValue(PropertyGrid.CollectionDisplayModeProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory">IDataFactory</see> used to generate property accessors.
        /// </summary>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory">IDataFactory</see>.</returns>
        public QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory DataFactory
        {
            get { return (QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory)GetValue(PropertyGrid.DataFactoryProperty); }
            set { SetValue(PropertyGrid.DataFactoryProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter">IDataFilter</see> used to filter property accessors.
        /// </summary>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter">IDataFilter</see>.</returns>
        public QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter DataFilter
        {
            get { return (QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter)GetValue(PropertyGrid.DataFilterProperty); }
            set { SetValue(PropertyGrid.DataFilterProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.DataTemplate">DataTemplate</see> that describes the visual structure of a item when there are no accessors.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.DataTemplate">DataTemplate</see>.</returns>
        public System.Windows.DataTemplate EmptyTemplate
        {
            get { return (System.Windows.DataTemplate)GetValue(PropertyGrid.EmptyTemplateProperty); }
            set { SetValue(PropertyGrid.EmptyTemplateProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see> that is used to select a <see cref="T:System.Windows.DataTemplate">DataTemplate</see> based on when there are no accessors.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see>.</returns>
        public System.Windows.Controls.DataTemplateSelector EmptyTemplateSelector
        {
            get { return (System.Windows.Controls.DataTemplateSelector)GetValue(PropertyGrid.EmptyTemplateSelectorProperty); }
            set { SetValue(PropertyGrid.EmptyTemplateSelectorProperty, value); }
        }
        
        /// <summary>
        /// Ends an update.
        /// </summary>
        public void EndUpdate()
        {
            if (updateCount > 0)
            {
                updateCount = Math.Max(0, updateCount - 1);
                if (updateCount == 0)
                    this.UpdateItemsSourceIfAutoUpdated();
            }
        }
        
        /// <summary>
        /// Gets whether attached properties are browsable.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>True if attached properties are browsable; otherwise false.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static bool GetAreAttachedPropertiesBrowsable(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(PropertyGrid.AreAttachedPropertiesBrowsableProperty);
        }
        
        /// <summary>
        /// Gets whether categories are automatically expanded.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>True if categories are automatically expanded; otherwise false.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static bool GetAreCategoriesAutoExpanded(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(PropertyGrid.AreCategoriesAutoExpandedProperty);
        }
        
        /// <summary>
        /// Gets whether empty accessors are filtered.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>True if empty accessors are filtered; otherwise false.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static bool GetAreEmptyAccessorsFiltered(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(PropertyGrid.AreEmptyAccessorsFilteredProperty);
        }
        
        /// <summary>
        /// Gets whether inherited properties are browsable.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>True if inherited properties are browsable; otherwise false.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static bool GetAreInheritedPropertiesBrowsable(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(PropertyGrid.AreInheritedPropertiesBrowsableProperty);
        }
        
        /// <summary>
        /// Gets the <see cref="T:System.Attribute">Attributes</see> used to determine if a property is browsable.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>An array of <see cref="T:System.Attribute">Attribute</see> instances.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static IEnumerable<Attribute> GetBrowsableAttributes(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (IEnumerable<Attribute>)obj.GetValue(PropertyGrid.BrowsableAttributesProperty);
        }
        
        /// <summary>
        /// Gets the display mode of collections and dictionaries.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridCollectionDisplayMode">PropertyGridCollectionDisplayMode</see>.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static PropertyGridCollectionDisplayMode GetCollectionDisplayMode(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (PropertyGridCollectionDisplayMode)obj.GetValue(PropertyGrid.CollectionDisplayModeProperty);
        }
        
        /// <summary>
        /// Creates the element that is used to display an item.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.DependencyObject">DependencyObject</see>.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyGridDataAccessorItem();
        }
        
        /// <summary>
        /// Gets the <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory">IDataFactory</see> used to generate property accessors.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory">IDataFactory</see>.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory GetDataFactory(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory)obj.GetValue(PropertyGrid.DataFactoryProperty);
        }
        
        /// <summary>
        /// Gets the <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter">IDataFilter</see> used to filter property accessors.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter">IDataFilter</see>.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter GetDataFilter(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter)obj.GetValue(PropertyGrid.DataFilterProperty);
        }
        
        /// <summary>
        /// Gets whether the asynchronous updates are used.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>True if asynchronous updates are used; otherwise false.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static bool GetIsAsynchronous(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(PropertyGrid.IsAsynchronousProperty);
        }
        
        /// <summary>
        /// Gets whether the default context menu is enabled for an item.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>True if the default context menu is enabled for the item; otherwise false.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static bool GetIsItemDefaultContextMenuEnabled(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(PropertyGrid.IsItemDefaultContextMenuEnabledProperty);
        }
        
        /// <summary>
        /// Gets whether to force all child accessors to be read-only.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>True if to force all child accessors to be read-only; otherwise false.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static bool GetIsReadOnly(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(PropertyGrid.IsReadOnlyProperty);
        }
        
        /// <summary>
        /// Gets whether accessor expandability to enable, disable or use a default.
        /// </summary>
        /// <param name="obj">The object to get the value of the property from.</param>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridPropertyExpandability">PropertyGridPropertyExpandability</see>.</returns>
        [AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
        public static PropertyGridPropertyExpandability GetPropertyExpandability(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (PropertyGridPropertyExpandability)obj.GetValue(PropertyGrid.PropertyExpandabilityProperty);
        }
        
        /// <summary>
        /// Gets or sets whether asynchronous updates are used.
        /// </summary>
        /// <returns>True if asynchronous updates are used; otherwise false.</returns>
        public bool IsAsynchronous
        {
            get { return (bool)GetValue(PropertyGrid.IsAsynchronousProperty); }
            set { SetValue(PropertyGrid.IsAsynchronousProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether the data is categorized.
        /// </summary>
        /// <returns>True if the data is categorized; otherwise false.</returns>
        public bool IsCategorized
        {
            get { return (bool)GetValue(PropertyGrid.IsCategorizedProperty); }
            set { SetValue(PropertyGrid.IsCategorizedProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether the default context menu is enabled for an item.
        /// </summary>
        /// <returns>True if the default context menu is enabled for the item; otherwise false.</returns>
        public bool IsItemDefaultContextMenuEnabled
        {
            get { return (bool)GetValue(PropertyGrid.IsItemDefaultContextMenuEnabledProperty); }
            set { SetValue(PropertyGrid.IsItemDefaultContextMenuEnabledProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether the <see cref="P:System.Windows.Controls.ItemsControl.ItemsSource">ItemsSource</see> is automatically updated whenever a <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SelectedObject">SelectedObject</see> or <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SelectedObjects">SelectedObjects</see> change.
        /// </summary>
        /// <returns>True if the <see cref="P:System.Windows.Controls.ItemsControl.ItemsSource">ItemsSource</see> is automatically updated whenever a <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SelectedObject">SelectedObject</see> or <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SelectedObjects">SelectedObjects</see> change; otherwise false.</returns>
        public bool IsItemsSourceAutoUpdated
        {
            get { return (bool)GetValue(PropertyGrid.IsItemsSourceAutoUpdatedProperty); }
            set { SetValue(PropertyGrid.IsItemsSourceAutoUpdatedProperty, value); }
        }
        
        /// <summary>
        /// Determines whether an item is its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>True if the item is its own container; otherwise false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return (item is QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyGridDataAccessorItem);
        }
        
        /// <summary>
        /// Gets or sets whether to force all child accessors to be read-only.
        /// </summary>
        /// <returns>True if to force all child accessors to be read-only; otherwise false.</returns>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(PropertyGrid.IsReadOnlyProperty); }
            set { SetValue(PropertyGrid.IsReadOnlyProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Summary">Summary</see> is resizable.
        /// </summary>
        /// <returns>True if the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Summary">Summary</see> is resizable; otherwise false.</returns>
        public bool IsSummaryResizable
        {
            get { return (bool)GetValue(PropertyGrid.IsSummaryResizableProperty); }
            set { SetValue(PropertyGrid.IsSummaryResizableProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets whether the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Summary">Summary</see> is visible.
        /// </summary>
        /// <returns>True if the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Summary">Summary</see> is visible; otherwise false.</returns>
        public bool IsSummaryVisible
        {
            get { return (bool)GetValue(PropertyGrid.IsSummaryVisibleProperty); }
            set { SetValue(PropertyGrid.IsSummaryVisibleProperty, value); }
        }
        
        /// <summary>
        /// Gets a enumerator to the logical child elements of this element.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator">IEnumerator</see>.</returns>
        protected override IEnumerator LogicalChildren
        {
            get { return LogicalTreeHelperExtended.Merge(new object[] {base.LogicalChildren, this.Properties}); }
        }
        
        /// <summary>
        /// Gets or sets the title of the Misc category.
        /// </summary>
        /// <returns>A string.</returns>
        [Localizability(LocalizationCategory.Title)]
        public string MiscCategoryTitle
        {
            get { return (string)GetValue(PropertyGrid.MiscCategoryTitleProperty); }
            set { SetValue(PropertyGrid.MiscCategoryTitleProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.ModifiedPropertyDisplayMode">ModifiedPropertyDisplayMode</see> determining how modified properties are displayed.
        /// </summary>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.ModifiedPropertyDisplayMode">ModifiedPropertyDisplayMode</see>.</returns>
        public ModifiedPropertyDisplayMode ModifiedPropertyDisplayMode
        {
            get { return (ModifiedPropertyDisplayMode)GetValue(PropertyGrid.ModifiedPropertyDisplayModeProperty); }
            set { SetValue(PropertyGrid.ModifiedPropertyDisplayModeProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.Style">Style</see> used for each cell in the property name column.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Style">Style</see>.</returns>
        public Style NameCellContainerStyle
        {
            get { return (Style)GetValue(PropertyGrid.NameCellContainerStyleProperty); }
            set { SetValue(PropertyGrid.NameCellContainerStyleProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see> that is used to select a <see cref="T:System.Windows.DataTemplate">DataTemplate</see> for a property name.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see>.</returns>
        public System.Windows.Controls.DataTemplateSelector NameTemplateSelector
        {
            get { return (System.Windows.Controls.DataTemplateSelector)GetValue(PropertyGrid.NameTemplateSelectorProperty); }
            set { SetValue(PropertyGrid.NameTemplateSelectorProperty, value); }
        }
        
        /// <summary>
        /// Executes the AddPropertyChild command.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Input.ExecutedRoutedEventArgs">ExecutedRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnAddPropertyChild(ExecutedRoutedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (!IsReadOnly)
            {
                QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor dataAccessor = e.Parameter as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor;
                if (dataAccessor != null)
                {
                    if (dataAccessor.CanAddChild)
                    {
                        e.Handled = true;
                        dataAccessor.AddChild();
                    }
                }
            }
        }
        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.TryFindResource(QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors.BuiltinEditors.PropertyEditorsModifierKey);
        }
        
        /// <summary>
        /// Occurs when an item should display a context menu.
        /// </summary>
        /// <param name="e">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.ContextMenuItemRoutedEventArgs">ContextMenuItemRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnItemContextMenuOpening(ContextMenuItemRoutedEventArgs e)
        {
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (e.Key != Key.Tab)
                base.OnKeyDown(e);
        }
        
        /// <summary>
        /// Called before the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChanged">PropertyChanged</see> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorChangedRoutedEventArgs">PropertyDataAccessorChangedRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnPropertyChanged(PropertyDataAccessorChangedRoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Called before the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChanging">PropertyChanging</see> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorChangingRoutedEventArgs">PropertyDataAccessorChangingRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnPropertyChanging(PropertyDataAccessorChangingRoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Called before the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildAdded">PropertyChildAdded</see> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorChildAddedRoutedEventArgs">PropertyDataAccessorChildAddedRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnPropertyChildAdded(PropertyDataAccessorChildAddedRoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Called before the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildAdding">PropertyChildAdding</see> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorChildAddingRoutedEventArgs">PropertyDataAccessorChildAddingRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnPropertyChildAdding(PropertyDataAccessorChildAddingRoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Called before the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildRemoved">PropertyChildRemoved</see> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorChildRemovedRoutedEventArgs">PropertyDataAccessorChildRemovedRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnPropertyChildRemoved(PropertyDataAccessorChildRemovedRoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Called before the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyChildRemoving">PropertyChildRemoving</see> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorChildRemovingRoutedEventArgs">PropertyDataAccessorChildRemovingRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnPropertyChildRemoving(PropertyDataAccessorChildRemovingRoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Executes the RemovePropertyChild command.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Input.ExecutedRoutedEventArgs">ExecutedRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnRemovePropertyChild(ExecutedRoutedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (!IsReadOnly)
            {
                QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor dataAccessor = e.Parameter as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor;
                if (dataAccessor != null)
                {
                    if (dataAccessor.CanRemove)
                    {
                        e.Handled = true;
                        dataAccessor.Remove();
                    }
                }
            }
        }
        
        /// <summary>
        /// Executes the ResetPropertyValue command.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Input.ExecutedRoutedEventArgs">ExecutedRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnResetPropertyValue(ExecutedRoutedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (!IsReadOnly)
            {
                QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor dataAccessor = e.Parameter as QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor;
                if (dataAccessor != null)
                {
                    if (!dataAccessor.IsReadOnly)
                    {
                        e.Handled = true;
                        dataAccessor.Reset();
                    }
                }
            }
        }
        
        /// <summary>
        /// Raises the <see cref="E:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SelectedObjectsChanged">SelectedObjectsChanged</see> event.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSelectedObjectsChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            IEnumerablePropertyChangedRoutedEventArgs eventArgs = new IEnumerablePropertyChangedRoutedEventArgs(PropertyGrid.SelectedObjectsChangedEvent, oldValue, newValue);
            eventArgs.Source = this;
            this.RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Executes the ToggleSummaryVisibility command.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Input.ExecutedRoutedEventArgs">ExecutedRoutedEventArgs</see> that contains the event data.</param>
        protected virtual void OnToggleSummaryVisibility(ExecutedRoutedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            e.Handled = true;
            IsSummaryVisible = !IsSummaryVisible;
        }
        
        /// <summary>
        /// Gets the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Properties">PropertyDataAccessorCollection</see> of <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor">IPropertyDataAccessor</see> instances to edit.
        /// </summary>
        /// <returns>A <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Properties">PropertyDataAccessorCollection</see>.</returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorCollection Properties
        {
            get { return properties; }
        }
        
        /// <summary>
        /// Gets the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyEditors">PropertyEditorCollection</see> of <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors.PropertyEditor">PropertyEditor</see> instances to be used to provide special editing features for properties.
        /// </summary>
        /// <returns>A <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.PropertyEditors">PropertyEditorCollection</see>.</returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors.PropertyEditorCollection PropertyEditors
        {
            get { return propertyEditors; }
        }
        
        /// <summary>
        /// Gets or sets an <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridPropertyExpandability">PropertyGridPropertyExpandability</see> value to enable, disable or use a default.
        /// </summary>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridPropertyExpandability">PropertyGridPropertyExpandability</see>.</returns>
        public PropertyGridPropertyExpandability PropertyExpandability
        {
            get { return (PropertyGridPropertyExpandability)GetValue(PropertyGrid.PropertyExpandabilityProperty); }
            set { SetValue(PropertyGrid.PropertyExpandabilityProperty, value); }
        }
        
        /// <summary>
        /// Refreshes the data in the property grid.
        /// </summary>
        public void Refresh()
        {
            IsItemsSourceDirty = true;
            this.UpdateItemsSource();
        }
        
        /// <summary>
        /// Gets or sets the object.
        /// </summary>
        /// <returns>An object.</returns>
        public object SelectedObject
        {
            get { return GetValue(PropertyGrid.SelectedObjectProperty); }
            set { SetValue(PropertyGrid.SelectedObjectProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets one or more objects.
        /// </summary>
        /// <returns>One or more objects.</returns>
        public IEnumerable SelectedObjects
        {
            get { return (IEnumerable)GetValue(PropertyGrid.SelectedObjectsProperty); }
            set { SetValue(PropertyGrid.SelectedObjectsProperty, value); }
        }
        
        /// <summary>
        /// Sets whether attached properties are browsable.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">True to specify that attached properties are browsable; otherwise false.</param>
        public static void SetAreAttachedPropertiesBrowsable(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.AreAttachedPropertiesBrowsableProperty, value);
        }
        
        /// <summary>
        /// Sets whether categories are automatically expanded.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">True to automatically expand categories; otherwise false.</param>
        public static void SetAreCategoriesAutoExpanded(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.AreCategoriesAutoExpandedProperty, value);
        }
        
        /// <summary>
        /// Sets whether empty accessors are filtered.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">True to specify that empty accessors are filtered; otherwise false.</param>
        public static void SetAreEmptyAccessorsFiltered(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.AreEmptyAccessorsFilteredProperty, value);
        }
        
        /// <summary>
        /// Sets whether inherited properties are browsable.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">True to specify that inherited properties are browsable; otherwise false.</param>
        public static void SetAreInheritedPropertiesBrowsable(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.AreInheritedPropertiesBrowsableProperty, value);
        }
        
        /// <summary>
        /// Sets the <see cref="T:System.Attribute">Attributes</see> used to determine if a property is browsable.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">An array of <see cref="T:System.Attribute">Attribute</see> instances.</param>
        public static void SetBrowsableAttributes(DependencyObject obj, IEnumerable<System.Attribute> value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.BrowsableAttributesProperty, value);
        }
        
        /// <summary>
        /// Sets the display mode of collections and dictionaries.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">A <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.CollectionDisplayMode">CollectionDisplayMode</see>.</param>
        public static void SetCollectionDisplayMode(DependencyObject obj, PropertyGridCollectionDisplayMode value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.CollectionDisplayModeProperty, value);
        }
        
        /// <summary>
        /// Sets the <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory">IDataFactory</see> used to generate property accessors.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory">IDataFactory</see>.</param>
        public static void SetDataFactory(DependencyObject obj, QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFactory value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.DataFactoryProperty, value);
        }
        
        /// <summary>
        /// Sets the <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter">IDataFilter</see> used to filter property accessors.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter">IDataFilter</see>.</param>
        public static void SetDataFilter(DependencyObject obj, QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataFilter value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.DataFilterProperty, value);
        }
        
        /// <summary>
        /// Sets whether asynchronous updates are used.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">True to specify that asynchronous updates are used; otherwise false.</param>
        public static void SetIsAsynchronous(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.IsAsynchronousProperty, value);
        }
        
        /// <summary>
        /// Sets whether the default context menu is enabled for an item.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">True to specify that the default context menu is enabled for the item; otherwise false.</param>
        public static void SetIsItemDefaultContextMenuEnabled(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.IsItemDefaultContextMenuEnabledProperty, value);
        }
        
        /// <summary>
        /// Sets whether to force all child accessors to be read-only.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">True to specify that to force all child accessors to be read-only; otherwise false.</param>
        public static void SetIsReadOnly(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.IsReadOnlyProperty, value);
        }
        
        /// <summary>
        /// Sets whether accessor expandability to enable, disable or use a default.
        /// </summary>
        /// <param name="obj">The object to set the property on.</param>
        /// <param name="value">A <see cref="T:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridPropertyExpandability">PropertyGridPropertyExpandability</see>.</param>
        public static void SetPropertyExpandability(DependencyObject obj, PropertyGridPropertyExpandability value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(PropertyGrid.PropertyExpandabilityProperty, value);
        }
        
        /// <summary>
        /// Gets or sets the <see cref="T:System.Collections.IComparer">IComparer</see> used to sort the accessors.  When set, it is used instead of the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.SortDescriptions">SortDescriptions</see>.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IComparer">IComparer</see>.</returns>
        public IComparer SortComparer
        {
            get { return (IComparer)GetValue(PropertyGrid.SortComparerProperty); }
            set { SetValue(PropertyGrid.SortComparerProperty, value); }
        }
        
        /// <summary>
        /// Gets the <see cref="T:System.ComponentModel.SortDescription">SortDescription</see> collection to determine if the current accessors are sorted.
        /// </summary>
        /// <returns>A <see cref="T:System.ComponentModel.SortDescription">SortDescription</see> collection.</returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SortDescriptionCollection SortDescriptions
        {
            get { return sortDescriptions; }
        }
        
        /// <summary>
        /// Gets or sets whether the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Summary">Summary</see> can be automatically sized.
        /// </summary>
        /// <returns>True if the <see cref="P:QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid.Summary">Summary</see> can be automatically sized; otherwise false.</returns>
        public bool SummaryCanAutoSize
        {
            get { return (bool)GetValue(PropertyGrid.SummaryCanAutoSizeProperty); }
            set { SetValue(PropertyGrid.SummaryCanAutoSizeProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the height of the summary region.
        /// </summary>
        /// <returns>The height of the summary region.</returns>
        [TypeConverter(typeof(LengthConverter))]
        public double SummaryHeight
        {
            get { return (double)GetValue(PropertyGrid.SummaryHeightProperty); }
            set { SetValue(PropertyGrid.SummaryHeightProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.DataTemplate">DataTemplate</see> that describes the visual structure of the summary of a selected property.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.DataTemplate">DataTemplate</see>.</returns>
        public System.Windows.DataTemplate SummaryTemplate
        {
            get { return (System.Windows.DataTemplate)GetValue(PropertyGrid.SummaryTemplateProperty); }
            set { SetValue(PropertyGrid.SummaryTemplateProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see> that is used to select a <see cref="T:System.Windows.DataTemplate">DataTemplate</see> for the summary of a selected property.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see>.</returns>
        public System.Windows.Controls.DataTemplateSelector SummaryTemplateSelector
        {
            get { return (System.Windows.Controls.DataTemplateSelector)GetValue(PropertyGrid.SummaryTemplateSelectorProperty); }
            set { SetValue(PropertyGrid.SummaryTemplateSelectorProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the duration of a transition used to display summaries.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Duration">Duration</see>.</returns>
        public Duration SummaryTransitionDuration
        {
            get { return (Duration)GetValue(PropertyGrid.SummaryTransitionDurationProperty); }
            set { SetValue(PropertyGrid.SummaryTransitionDurationProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:QuaneniaSoftware.Windows.Media.Animation.TransitionSelector">TransitionSelector</see> that is used to select a <see cref="T:QuaneniaSoftware.Windows.Media.Animation.Transition">Transition</see> used to display summaries.
        /// </summary>
        /// <returns>A <see cref="T:QuaneniaSoftware.Windows.Media.Animation.TransitionSelector">TransitionSelector</see>.</returns>
        public TransitionSelector SummaryTransitionSelector
        {
            get { return (TransitionSelector)GetValue(PropertyGrid.SummaryTransitionSelectorProperty); }
            set { SetValue(PropertyGrid.SummaryTransitionSelectorProperty, value); }
        }
        
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        /// <summary>
        /// Gets or sets a collection of delegates used to focus the text input control when the focused element receives a <see cref="E:System.Windows.UIElement.TextInput">TextInput</see> event routed event.
        /// </summary>
        /// <returns>A collection of <see cref="T:System.Action`2">Action`2</see> delegates.</returns>
        public static Dictionary<System.Type, Action<UIElement, System.Windows.Input.TextCompositionEventArgs>> TextInputFocusDelegates
        {
            get { return textInputFocusDelegates; }
            private set { textInputFocusDelegates = value; }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.Style">Style</see> used for each cell in the value column.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Style">Style</see>.</returns>
        public Style ValueCellContainerStyle
        {
            get { return (Style)GetValue(PropertyGrid.ValueCellContainerStyleProperty); }
            set { SetValue(PropertyGrid.ValueCellContainerStyleProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see> that is used to select a <see cref="T:System.Windows.DataTemplate">DataTemplate</see> for a property value.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Controls.DataTemplateSelector">DataTemplateSelector</see>.</returns>
        public System.Windows.Controls.DataTemplateSelector ValueTemplateSelector
        {
            get { return (System.Windows.Controls.DataTemplateSelector)GetValue(PropertyGrid.ValueTemplateSelectorProperty); }
            set { SetValue(PropertyGrid.ValueTemplateSelectorProperty, value); }
        }
        
        private static void FocusTextBox(UIElement element, System.Windows.Input.TextCompositionEventArgs e)
        {
            TextBox textBox = element as TextBox;
            if ((textBox != null) && textBox.IsEnabled)
            {
                if (textBox.IsReadOnly)
                    return;
                textBox.Focus();
                textBox.SelectAll();
            }
        }
        
        private static void FocusToggleButton(UIElement element, System.Windows.Input.TextCompositionEventArgs e)
        {
            ToggleButton toggleButton = element as ToggleButton;
            if ((toggleButton != null) && toggleButton.IsEnabled)
            {
                toggleButton.Focus();
                if ((e == null) || ("TOGGLE_INPUT_TEXT" != e.Text))
                    return;
                e.Handled = true;
                if (toggleButton.IsChecked == true)
                {
                    if (toggleButton.IsThreeState)
                        toggleButton.IsChecked = null;
                    else
                        toggleButton.IsChecked = false;
                    return;
                }
                toggleButton.IsChecked = toggleButton.IsChecked.HasValue;
            }
        }
        
        private static void FocusElement(UIElement element, System.Windows.Input.TextCompositionEventArgs e)
        {
            if ((element != null) && element.IsEnabled)
                element.Focus();
        }
        
        private object RefreshCollectionView(object state)
        {
            if (this.pendingRefreshCount != 0)
            {
                this.pendingRefreshCount = 0;
                if (this.IsLoaded)
                {
                    if (this.updateCount == 0)
                    {
                        if (this.collectionView != null)
                            this.collectionView.Refresh();
                    }
                }
            }
            return null;
        }
        
        private void SetDataAccessors(IList<QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IDataAccessor> dataAccessors)
        {
            if (dataAccessors != null)
            {
                this.collectionView = new ListCollectionView( (IList)dataAccessors);
                IDisposable deferral = this.collectionView.DeferRefresh(); 
                try
                {
                    this.collectionView.Filter = new Predicate<object>(this.FilterDataAccessor);
                    this.UpdateSorting();
                }
                finally
                {
                    deferral.Dispose();
                }
            }
            else
                this.collectionView = null;
            this.SetItemsSourceBinding(this.collectionView);
        }
    }
}
