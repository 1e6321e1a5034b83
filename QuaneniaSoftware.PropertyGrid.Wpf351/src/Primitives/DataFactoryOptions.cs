using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using System;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
    /// <summary>
    /// Provides the options used when producing property data accessors.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public struct DataFactoryOptions
    {
        private bool areAttachedPropertiesBrowsable;
        private bool? areInheritedPropertiesBrowsable;
        private Attribute[] browsableAttributes;
        private CategoryEditor[] categoryEditors;
        private PropertyGridCollectionDisplayMode collectionDisplayMode;
        private bool isCategorized;
        private string miscCategoryTitle;
        private IDataAccessor parentAccessor;
        private IPropertyDataAccessor[] properties;
        private PropertyGridPropertyExpandability propertyExpandability;

        /// <summary>
        /// Gets or sets whether attached properties are browsable.
        /// </summary>
        /// <value>True if attached properties are browsable; otherwise false.</value>
        public bool AreAttachedPropertiesBrowsable
        {
            get { return this.areAttachedPropertiesBrowsable; }
            set { this.areAttachedPropertiesBrowsable = value; }
        }
        
        /// <summary>
        /// Gets or sets whether inherited properties are browsable.
        /// </summary>
        /// <value>True if inherited properties are browsable; otherwise false.  Null indicates globally set behavior should be used.</value>
        public bool? AreInheritedPropertiesBrowsable
        {
            get { return this.areInheritedPropertiesBrowsable; }
            set { this.areInheritedPropertiesBrowsable = value; }
        }
        
        /// <summary>
        /// Gets or sets the attribute array used to filter the properties.
        /// </summary>
        /// <value>A set of attributes.</value>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public Attribute[] BrowsableAttributes
        {
            get { return this.browsableAttributes; }
            set { this.browsableAttributes = value; }
        }
        
        /// <summary>
        /// Gets or sets a list of category predefined editors.
        /// </summary>
        /// <value>A list of category predefined editors.</value>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public CategoryEditor[] CategoryEditors
        {
            get { return this.categoryEditors; }
            set { this.categoryEditors = value; }
        }

        /// <summary>
        /// Gets or sets the display mode to use for collection properties.
        /// </summary>
        /// <value>A <see cref="PropertyGridCollectionDisplayMode" /> value.</value>
        public PropertyGridCollectionDisplayMode CollectionDisplayMode
        {
            get { return this.collectionDisplayMode; }
            set { this.collectionDisplayMode = value; }
        }

        /// <summary>
        /// Gets or sets whether properties are categorized.
        /// </summary>
        /// <value>True if categorized, otherwise false.</value>
        public bool IsCategorized
        {
            get { return this.isCategorized; }
            set { this.isCategorized = value; }
        }
        
        /// <summary>
        /// Gets or sets the title to use for the miscallaneous category.
        /// </summary>
        /// <value>A <see cref="String" /> containing the miscallaneous category title.</value>
        public string MiscCategoryTitle
        {
            get { return this.miscCategoryTitle; }
            set { this.miscCategoryTitle = value; }
        }
        
        /// <summary>
        /// Gets or sets the parent <see cref="IDataAccessor" />.
        /// </summary>
        /// <value>The parent <see cref="IDataAccessor" />.</value>
        public IDataAccessor ParentAccessor
        {
            get { return this.parentAccessor; }
            set { this.parentAccessor = value; }
        }
        
        /// <summary>
        /// Gets or sets the list of properties to include.
        /// </summary>
        /// <value>A list of properties to include.</value>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public IPropertyDataAccessor[] Properties
        {
            get { return this.properties; }
            set { this.properties = value; }
        }
        
        /// <summary>
        /// Gets or sets the property expandability.
        /// </summary>
        /// <value>A <see cref="PropertyGridPropertyExpandability" /> value.</value>
        public PropertyGridPropertyExpandability PropertyExpandability
        {
            get { return this.propertyExpandability; }
            set { this.propertyExpandability = value; }
        }
    }
}
