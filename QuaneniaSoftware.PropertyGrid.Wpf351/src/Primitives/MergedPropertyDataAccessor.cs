using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
    /// <summary>
    /// Provides the data for a MergedPropertyDataAccessor item.
    /// </summary>
    public class MergedPropertyDataAccessor : CachedPropertyDataAccessorBase, System.ComponentModel.IDataErrorInfo
    {
        
        [Flags()]
        private enum Flags
        {
            UpdatingValue = 1
        }
        
        private class FlagManager
        {
            
            private MergedPropertyDataAccessor.Flags flags;
            
            internal bool IsFlagSet(MergedPropertyDataAccessor.Flags flag)
            {
                return (this.flags & flag) == flag;
            }
            
            internal void SetFlag(MergedPropertyDataAccessor.Flags flag, bool value)
            {
                if (value)
                {
                    this.flags = this.flags | flag;
                }
                else
                {
                    this.flags &= ~flag;
                }
            }
        }
        
        private IPropertyDataAccessor parent;
        
        private PropertyChangedEventHandler propertyChangedHandler;
        
        private IList<IPropertyDataAccessor> propertyDataAccessors;
        private MergedPropertyDataAccessor.FlagManager flagManager = new MergedPropertyDataAccessor.FlagManager();
        
        /// <summary>
        /// Initializes a new instance of the MergedPropertyDataAccessor class.
        /// </summary>
        /// <param name="propertyDataAccessors">A collection of IPropertyDataAccessor objects.</param>
        public MergedPropertyDataAccessor(IList<IPropertyDataAccessor> propertyDataAccessors) : 
                this(null, propertyDataAccessors)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the MergedPropertyDataAccessor class.
        /// </summary>
        /// <param name="parent">The parent <see cref="IPropertyDataAccessor" />.</param>
        /// <param name="propertyDataAccessors">A collection of IPropertyDataAccessor objects.</param>
        public MergedPropertyDataAccessor(IPropertyDataAccessor parent, IList<IPropertyDataAccessor> propertyDataAccessors)
        {
            if (propertyDataAccessors == null)
            {
                throw new System.ArgumentNullException("propertyDataAccessors");
            }
            if (propertyDataAccessors.Count <= 0)
            {
                throw new System.ArgumentException("A MergedPropertyDataAccessor cannot be created from an empty IList<IPropertyDataAccessor>.", "propertyDataAccessors");
            }
            foreach (IPropertyDataAccessor propertyDataAccessor in propertyDataAccessors)
            {
                if (propertyDataAccessor == null)
                {
                    throw new System.ArgumentNullException("propertyDataAccessors", "A MergedPropertyDataAccessor cannot be created from an IList<IPropertyDataAccessor> containing null references.");
                }
            }
            this.parent = parent;
            this.PropertyDataAccessors = propertyDataAccessors;
            this.propertyChangedHandler = new PropertyChangedEventHandler(this.OnSubPropertyChanged);
            foreach (IPropertyDataAccessor propertyDataAccessor in propertyDataAccessors)
            {
                System.ComponentModel.INotifyPropertyChanged notifier = propertyDataAccessor as System.ComponentModel.INotifyPropertyChanged;
                if (notifier != null)
                {
                    notifier.PropertyChanged += this.propertyChangedHandler;
                }
            }
        }
        
        /// <summary>
        /// Gets the validation error message.
        /// </summary>
        /// <returns>
        /// The validation error message for the object.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get
            {
                System.ComponentModel.IDataErrorInfo errorInfo;
                string result;
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                {
                    errorInfo = propertyDataAccessor as System.ComponentModel.IDataErrorInfo;
                    if (errorInfo != null)
                    {
                        result = errorInfo.Error;
                        if (!string.IsNullOrEmpty(result))
                        {
                            return result;
                        }
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="System.String" /> with the specified column name.
        /// </summary>
        /// <value>The property value for the given column name.</value>
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                System.ComponentModel.IDataErrorInfo errorInfo;
                string result;
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                {
                    errorInfo = propertyDataAccessor as System.ComponentModel.IDataErrorInfo;
                    if (errorInfo != null)
                    {
                        result = errorInfo[columnName];
                        if (!string.IsNullOrEmpty(result))
                        {
                            return result;
                        }
                    }
                }
                return null;
            }
        }
        
        private void OnSubPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.UpdatingValue)
            {
                return;
            }
            this.OnIsModifiedChanged();
            this.OnValueChanged();
        }
        
        private bool UpdatingValue
        {
            get
            {
                return this.flagManager.IsFlagSet(Flags.UpdatingValue);
            }
            set
            {
                this.flagManager.SetFlag(Flags.UpdatingValue, value);
            }
        }
        
        /// <summary>
        /// Gets whether the <see cref="MergedPropertyDataAccessor" /> can be reset.
        /// </summary>
        public override bool CanReset
        {
            get
            {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                {
                    if (!(propertyDataAccessor.CanReset))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        
        /// <summary>
        /// Gets the internal category.
        /// </summary>
        /// <returns>The <see cref="String" /> containing the category.</returns>
        protected override string CategoryInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].Category;
            }
        }
        
        /// <summary>
        /// Gets the internal value converter.
        /// </summary>
        /// <returns>The <see cref="TypeConverter" /> used to convert to and from the underlying value type and string values for display.</returns>
        protected override System.ComponentModel.TypeConverter ConverterInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].Converter;
            }
        }
        
        /// <summary>
        /// Gets the internal description.
        /// </summary>
        /// <returns>The <see cref="String" /> containing the description.</returns>
        protected override string DescriptionInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].Description;
            }
        }
        
        /// <summary>
        /// Gets the internal display name.
        /// </summary>
        /// <returns>The <see cref="String" /> containing the display name.</returns>
        protected override string DisplayNameInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].DisplayName;
            }
        }
        
        /// <summary>
        /// Releases resources used by the <see cref="MergedPropertyDataAccessor" />.
        /// </summary>
        /// <param name="disposing">true if the method was called by a user's code; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (this.propertyChangedHandler != null)
            {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                {
                    System.ComponentModel.INotifyPropertyChanged notifier;
                    notifier = propertyDataAccessor as System.ComponentModel.INotifyPropertyChanged;
                    if (notifier != null)
                    {
                        notifier.PropertyChanged -= this.propertyChangedHandler;
                    }
                }
                this.propertyChangedHandler = null;
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Gets whether the value is limited to the standard values.
        /// </summary>
        /// <returns>
        /// A value indicating whether the value is limited to the standard values.
        /// </returns>
        protected override bool IsLimitedToStandardValuesInternal
        {
            get
            {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                {
                    if (propertyDataAccessor.IsLimitedToStandardValues)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Returns whether the <see cref="MergedPropertyDataAccessor" /> is mergeable.
        /// </summary>
        protected override bool IsMergableInternal
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Gets whether the <see cref="MergedPropertyDataAccessor" /> is modified.
        /// </summary>
        protected override bool IsModifiedInternal
        {
            get
            {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                {
                    if (propertyDataAccessor.IsModified)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Gets whether the value should be treated as read-only.
        /// </summary>
        /// <returns>
        /// True if the value should be treated as read-only; otherwise false.
        /// </returns>
        protected override bool IsReadOnlyInternal
        {
            get
            {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                {
                    if (propertyDataAccessor.IsReadOnly)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Gets the internal name template.
        /// </summary>
        /// <returns>The <see cref="DataTemplate" /> used to display the name.</returns>
        protected override System.Windows.DataTemplate NameTemplateInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].NameTemplate;
            }
        }
        
        /// <summary>
        /// Gets the internal name template key.
        /// </summary>
        /// <returns>The <see cref="object" /> that acts as a key to a resource representing the name template.</returns>
        protected override object NameTemplateKeyInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].NameTemplateKey;
            }
        }
        
        /// <summary>
        /// Gets the internal name template selector.
        /// </summary>
        /// <returns>The <see cref="DataTemplateSelector" /> used to choose a name template that is based on custom logic.</returns>
        protected override DataTemplateSelector NameTemplateSelectorInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].NameTemplateSelector;
            }
        }
        
        /// <summary>
        /// Gets the parent <see cref="IPropertyDataAccessor" />.
        /// </summary>
        public override IPropertyDataAccessor Parent
        {
            get
            {
                return this.parent;
            }
        }
        
        /// <summary>
        /// Gets a collection of <see cref="IPropertyDataAccessor" /> objects.
        /// </summary>
        public IList<IPropertyDataAccessor> PropertyDataAccessors
        {
            get
            {
                return this.propertyDataAccessors;
            }
            private set
            {
                this.propertyDataAccessors = value;
            }
        }
        
        /// <summary>
        /// Resets each of the underlying values.
        /// </summary>
        public override void Reset()
        {
            foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
            {
                propertyDataAccessor.Reset();
            }
        }
        
        /// <summary>
        /// Gets the internal standard values.
        /// </summary>
        /// <returns>The <see cref="IEnumerable" /> containing the standard values.</returns>
        protected override System.Collections.IEnumerable StandardValuesInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].StandardValues;
            }
        }
        
        /// <summary>
        /// Gets the internal standard values as strings.
        /// </summary>
        /// <returns>The <see cref="IEnumerable" /> containing the standard values as strings.</returns>
        protected override IEnumerable<string> StandardValuesAsStringsInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].StandardValuesAsStrings;
            }
        }
        
        /// <summary>
        /// Returns the target object.
        /// </summary>
        /// <value>The target object.</value>
        public override object Target
        {
            get
            {
                object[] results = new object[this.PropertyDataAccessors.Count];
                for (int index = 0; index < this.PropertyDataAccessors.Count; index++)
                {
                    results[index] = (this.PropertyDataAccessors[index].Target);
                }
                return results;
            }
        }
        
        /// <summary>
        /// Gets or sets the internal value.
        /// </summary>
        /// <returns>The internal value.</returns>
        protected override object ValueInternal
        {
            get
            {
                object value;
                value = this.PropertyDataAccessors[0].Value;
                if (value != null)
                {
                    for (int index = 1; index < this.PropertyDataAccessors.Count; index++)
                    {
                        if (!(value.Equals(this.PropertyDataAccessors[index].Value)))
                        {
                            return null;
                        }
                    }
                }
                return value;
            }
            set
            {
                try
                {
                    this.UpdatingValue = true;
                    foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors)
                    {
                        propertyDataAccessor.Value = value;
                    }
                }
                finally
                {
                    this.UpdatingValue = false;
                }
            }
        }
        
        /// <summary>
        /// Gets the internal value name.
        /// </summary>
        /// <returns>The <see cref="String" /> containing the value name.</returns>
        protected override string ValueNameInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].ValueName;
            }
        }
        
        /// <summary>
        /// Gets a list of internal unmerged values.
        /// </summary>
        /// <returns>An array of actual values.</returns>
        protected override object[] ValuesInternal
        {
            get
            {
                object[] result = new object[this.PropertyDataAccessors.Count];
                for (int index = 0; index < this.PropertyDataAccessors.Count; index++)
                {
                    result[index] = (this.PropertyDataAccessors[index].Value);
                }
                return result;
            }
        }
        
        /// <summary>
        /// Gets the internal value template.
        /// </summary>
        /// <returns>The <see cref="DataTemplate" /> used to display the value.</returns>
        protected override System.Windows.DataTemplate ValueTemplateInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].ValueTemplate;
            }
        }
        
        /// <summary>
        /// Gets the internal value template key.
        /// </summary>
        /// <returns>The <see cref="object" /> that acts as a key to a resource representing the value template.</returns>
        protected override object ValueTemplateKeyInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].ValueTemplateKey;
            }
        }
        
        /// <summary>
        /// Gets the internal value template selector.
        /// </summary>
        /// <returns>The <see cref="DataTemplateSelector" /> used to choose a value template that is based on custom logic.</returns>
        protected override DataTemplateSelector ValueTemplateSelectorInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].ValueTemplateSelector;
            }
        }
        
        /// <summary>
        /// Gets the internal value type.
        /// </summary>
        /// <returns>The <see cref="Type" /> containing the value type.</returns>
        protected override System.Type ValueTypeInternal
        {
            get
            {
                return this.PropertyDataAccessors[0].ValueType;
            }
        }
    }
}
