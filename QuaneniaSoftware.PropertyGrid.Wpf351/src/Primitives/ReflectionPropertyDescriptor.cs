#define CODE_ANALYSIS
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Collections.Generic;
namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
  /// <summary>
/// Represents the metadata for a single class property and its associated value.
             /// </summary>
  public class ReflectionPropertyDescriptor : PropertyDescriptor
  {
    /// <summary>
          /// Initializes a new instance of the <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ReflectionPropertyDescriptor"/> class.
          /// </summary>
          /// <param name="componentType">The <see cref="T:System.Type"/> of the component this property is bound to.</param>
          /// <param name="propertyName">The name of the property to represent.</param>
          /// <param name="attributes">A collection of attributes to associate with the property.</param>
    public ReflectionPropertyDescriptor(Type componentType, string propertyName, Attribute[] attributes) : base(propertyName, attributes)
    {
      if (componentType == null || propertyName == null)
      {
        throw new ArgumentNullException("");
      }
      this.componentType = componentType;
      this.propertyInfo = componentType.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
    }

    /// <summary>
          /// Initializes a new instance of the <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ReflectionPropertyDescriptor"/> class.
          /// </summary>
          /// <param name="componentType">The <see cref="T:System.Type"/> of the component this property is bound to.</param>
          /// <param name="propertyInfo">A <see cref="T:System.Reflection.PropertyInfo"/> object that is used to determine metadata about the property.</param>
          /// <param name="attributes">A collection of attributes to associate with the property.</param>
    public ReflectionPropertyDescriptor(Type componentType, PropertyInfo propertyInfo, Attribute[] attributes) : base((propertyInfo != null) ? propertyInfo.Name : null, attributes)
    {
      if (componentType == null || propertyInfo == null)
      {
        throw new ArgumentNullException("");
      }
      this.componentType = componentType;
      this.propertyInfo = propertyInfo;
    }
    private object AmbientValue
    {
      get
      {
        if (!this.IsAmbientValueSet)
        {
          this.IsAmbientValueSet = true;
          AmbientValueAttribute ambientValueAttribute = this.Attributes[typeof(AmbientValueAttribute)] as AmbientValueAttribute;
          this.ambientValue = ((ambientValueAttribute != null) ? ambientValueAttribute.Value : ReflectionPropertyDescriptor.unsetValue);
        }
        return this.ambientValue;
      }
    }
    private EventDescriptor ChangedEventDescriptorDirect
    {
      get
      {
        if (!this.IsChangedEventDescriptorDirectSet)
        {
          if (this.ComponentType != null)
          {
            this.IsChangedEventDescriptorDirectSet = true;
            this.changedEventDescriptorDirect = TypeDescriptor.GetEvents(this.ComponentType)[string.Format(CultureInfo.InvariantCulture, "{0}Changed", new object[]
            {
              this.Name
            })];
          }
        }
        return this.changedEventDescriptorDirect;
      }
    }
    private EventDescriptor ChangedEventDescriptorNotify
    {
      get
      {
        if (!this.IsChangedEventDescriptorNotifySet)
        {
          if (this.ComponentType != null)
          {
            this.IsChangedEventDescriptorNotifySet = true;
            if (typeof(INotifyPropertyChanged).IsAssignableFrom(this.ComponentType))
            {
              this.changedEventDescriptorNotify = TypeDescriptor.GetEvents(typeof(INotifyPropertyChanged))["PropertyChanged"];
            }
          }
        }
        return this.changedEventDescriptorNotify;
      }
    }
    private object DefaultValue
    {
      get
      {
        if (!this.IsDefaultValueSet)
        {
          this.IsDefaultValueSet = true;
          DefaultValueAttribute defaultValueAttribute = this.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
          this.defaultValue = ((defaultValueAttribute != null) ? defaultValueAttribute.Value : ReflectionPropertyDescriptor.unsetValue);
        }
        return this.defaultValue;
      }
    }
    /// <summary>
          /// Returns a copy of an array of attribute objects containing all the attributes of the given <see cref="T:System.Reflection.MemberInfo"/>.
          /// </summary>
          /// <param name="member">A <see cref="T:System.Reflection.MemberInfo"/> from which to get the attributes.</param>
          /// <returns>A copy of an array of <see cref="T:System.Attribute"/> objects containing all the attributes of the given <see cref="T:System.Reflection.MemberInfo"/>.</returns>
    internal static Attribute[] GetMemberAttributes(MemberInfo member)
    {
      object[] customAttributes = member.GetCustomAttributes(typeof(Attribute), false);
      Attribute[] array = new Attribute[customAttributes.Length];
      customAttributes.CopyTo(array, 0);
      return array;
    }
    private static bool HasMemberAccessPermission
    {
      get
      {
        if (!ReflectionPropertyDescriptor.hasMemberAccessPermission.HasValue)
        {
          try
          {
            new ReflectionPermission(ReflectionPermissionFlag.MemberAccess).Demand();
            ReflectionPropertyDescriptor.hasMemberAccessPermission = new bool?(true);
          }
          catch (SecurityException)
          {
            ReflectionPropertyDescriptor.hasMemberAccessPermission = new bool?(false);
          }
        }
        return ReflectionPropertyDescriptor.hasMemberAccessPermission.GetValueOrDefault();
      }
    }
    private bool IsAmbientValueSet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.AmbientValueSet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.AmbientValueSet, value);
      }
    }
    private bool IsChangedEventDescriptorDirectSet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.ChangedEventDescriptorDirectSet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.ChangedEventDescriptorDirectSet, value);
      }
    }
    private bool IsChangedEventDescriptorNotifySet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.ChangedEventDescriptorNotifySet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.ChangedEventDescriptorNotifySet, value);
      }
    }
    private bool IsDefaultValueSet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.DefaultValueSet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.DefaultValueSet, value);
      }
    }
    private bool IsPropertyGetMethodInfoSet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.PropertyGetMethodInfoSet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.PropertyGetMethodInfoSet, value);
      }
    }
    private bool IsPropertyResetMethodInfoSet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.PropertyResetMethodInfoSet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.PropertyResetMethodInfoSet, value);
      }
    }
    private bool IsPropertySetMethodInfoSet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.PropertySetMethodInfoSet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.PropertySetMethodInfoSet, value);
      }
    }
    private bool IsPropertyShouldSerializeMethodInfoSet
    {
      get
      {
        return this.flagManager.GetFlag(ReflectionPropertyDescriptor.Flags.PropertyShouldSerializeMethodInfoSet);
      }
      set
      {
        this.flagManager.SetFlag(ReflectionPropertyDescriptor.Flags.PropertyShouldSerializeMethodInfoSet, value);
      }
    }
    /// <summary>
          /// Notifies the owner of the changed property with the name passed in to this method.
          /// </summary>
          /// <param name="sender">The source of the event.</param>
          /// <param name="e">A <see cref="T:System.ComponentModel.PropertyChangedEventArgs"/> that contains the event data.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Compare(System.String,System.String,System.Boolean,System.Globalization.CultureInfo)")]
    private void OnComponentPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (!string.IsNullOrEmpty(e.PropertyName) && string.Compare(e.PropertyName, this.Name, true, CultureInfo.InvariantCulture) != 0)
      {
        return;
      }
      this.OnValueChanged(sender, e);
    }
    private MethodInfo PropertyGetMethodInfo
    {
      get
      {
        if (!this.IsPropertyGetMethodInfoSet)
        {
          this.IsPropertyGetMethodInfoSet = true;
          this.propertyGetMethodInfo = this.propertyInfo.GetGetMethod(ReflectionPropertyDescriptor.HasMemberAccessPermission);
          if (this.propertyGetMethodInfo == null)
          {
            throw new InvalidOperationException("");
          }
        }
        return this.propertyGetMethodInfo;
      }
    }
    private MethodInfo PropertyResetMethodInfo
    {
      get
      {
        if (!this.IsPropertyResetMethodInfoSet)
        {
          this.IsPropertyResetMethodInfoSet = true;
          this.propertyResetMethodInfo = MemberDescriptor.FindMethod(this.componentType, "Reset" + this.Name, ReflectionPropertyDescriptor.emptyTypes, typeof(void), !ReflectionPropertyDescriptor.HasMemberAccessPermission);
        }
        return this.propertyResetMethodInfo;
      }
    }
    private MethodInfo PropertySetMethodInfo
    {
      get
      {
        if (!this.IsPropertySetMethodInfoSet)
        {
          this.IsPropertySetMethodInfoSet = true;
          this.propertySetMethodInfo = this.propertyInfo.GetSetMethod(ReflectionPropertyDescriptor.HasMemberAccessPermission);
        }
        return this.propertySetMethodInfo;
      }
    }
    private MethodInfo PropertyShouldSerializeMethodInfo
    {
      get
      {
        if (!this.IsPropertyShouldSerializeMethodInfoSet)
        {
          this.IsPropertyShouldSerializeMethodInfoSet = true;
          this.propertyShouldSerializeMethodInfo = MemberDescriptor.FindMethod(this.componentType, "ShouldSerialize" + this.Name, ReflectionPropertyDescriptor.emptyTypes, typeof(bool), !ReflectionPropertyDescriptor.HasMemberAccessPermission);
        }
        return this.propertyShouldSerializeMethodInfo;
      }
    }
    /// <summary>
          /// When overridden in a derived class, adds a value-changed event handler for the specified component.
          /// </summary>
          /// <param name="component">The component to add the handler for.</param>
          /// <param name="handler">The delegate to add as a listener.</param>
    public override void AddValueChanged(object component, EventHandler handler)
    {
      if (component != null && handler != null)
      {
        EventDescriptor directDescriptor = this.ChangedEventDescriptorDirect;
        if (directDescriptor != null && directDescriptor.EventType.IsInstanceOfType(handler))
        {
          directDescriptor.AddEventHandler(component, handler);
          return;
        }
        if (this.GetValueChangedHandler(component) == null)
        {
          EventDescriptor notifyDescriptor = this.ChangedEventDescriptorNotify;
          if (notifyDescriptor != null)
          {
            notifyDescriptor.AddEventHandler(component, new PropertyChangedEventHandler(this.OnComponentPropertyChanged));
          }
        }
      }
      else
      {
        if (component == null)
        {
          throw new ArgumentNullException("");
        }
        if (handler == null)
        {
          throw new ArgumentNullException("");
        }
      }
      base.AddValueChanged(component, handler);
    }
    /// <summary>
          /// When overridden in a derived class, returns whether resetting an object changes its value.
          /// </summary>
          /// <param name="component">The component to test for reset capability.</param>
          /// <returns>
          /// <c>true</c> if resetting the component changes its value; otherwise, <c>false</c>.
          /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public override bool CanResetValue(object component)
    {
      if (!this.IsReadOnly)
      {
        if (ReflectionPropertyDescriptor.unsetValue != this.DefaultValue)
        {
          return !object.Equals(this.GetValue(component), this.DefaultValue);
        }
        if (this.PropertyResetMethodInfo != null)
        {
          if (this.PropertyShouldSerializeMethodInfo == null)
          {
            return true;
          }
          component = base.GetInvocationTarget(this.componentType, component);
          try
          {
            return (bool)this.PropertyShouldSerializeMethodInfo.Invoke(component, null);
          }
          catch
          {
            return true;
          }
        }
        if (ReflectionPropertyDescriptor.unsetValue != this.AmbientValue)
        {
          return this.ShouldSerializeValue(component);
        }
      }
      return false;
    }
    /// <summary>
          /// Gets the <see cref="T:System.Type"/> of the underlying component/object this descriptor represents metadata about.
          /// </summary>
          /// <returns>A <see cref="T:System.Type"/> that represents the type of component this metadata is bound to.</returns>
    public override Type ComponentType
    {
      get
      {
        return this.componentType;
      }
    }
    /// <summary>
          /// Raises the <see cref="E:System.ComponentModel.MemberDescriptor.Initialized"/> event.
          /// </summary>
          /// <param name="attributeList">A list that is populated with assembly attributes that the descriptor is initialized with.</param>
    protected override void FillAttributes(IList attributeList)
    {
      if (attributeList == null)
      {
        throw new ArgumentNullException("");
      }
      foreach (Attribute attribute in TypeDescriptor.GetAttributes(this.PropertyType))
      {
        attributeList.Add(attribute);
      }
      // Each base class's attributes go before those of the classes derived from it, so that an
      // override's attribute is the last of its type and wins.
      int insertIndex = attributeList.Count;
      Type type = this.componentType;
      while (type != null && typeof(object) != type)
      {
        PropertyInfo property = type.GetProperty(this.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, this.PropertyType, ReflectionPropertyDescriptor.emptyTypes, new ParameterModifier[0]);
        if (property != null)
        {
          Attribute[] array = ReflectionPropertyDescriptor.GetMemberAttributes(property);
          if (array != null)
          {
            for (int i = 0; i < array.Length; i++)
            {
              Attribute value = array[i];
              attributeList.Insert(insertIndex + i, value);
            }
          }
        }
        type = type.BaseType;
      }
      base.FillAttributes(attributeList);
      if (this.PropertySetMethodInfo == null)
      {
        attributeList.Add(ReadOnlyAttribute.Yes);
      }
    }
    /// <summary>
          /// When overridden in a derived class, gets the current value of the property on a component.
          /// </summary>
          /// <param name="component">The component with the property for which to retrieve the value.</param>
          /// <returns>
          /// The value of a property for a given component.
          /// </returns>
    public override object GetValue(object component)
    {
      if (component != null)
      {
        try
        {
          return this.PropertyGetMethodInfo.Invoke(base.GetInvocationTarget(this.componentType, component), null);
        }
        catch (Exception ex)
        {
          if (ex is TargetInvocationException && ex.InnerException != null)
          {
            throw ex.InnerException;
          }
          throw;
        }
      }
      return null;
    }
    /// <summary>
          /// When overridden in a derived class, gets a value indicating whether this property is read-only.
          /// </summary>
          /// <value><c>true</c> if the property is read-only; otherwise, <c>false</c>.</value>
    public override bool IsReadOnly
    {
      get
      {
        return this.PropertySetMethodInfo == null || ((ReadOnlyAttribute)this.Attributes[typeof(ReadOnlyAttribute)]).IsReadOnly;
      }
    }
    /// <summary>
          /// Raises the <see cref="E:System.ComponentModel.PropertyDescriptor.ValueChanged"/> event.
          /// </summary>
          /// <param name="component">The component that has had its property value changed.</param>
          /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnValueChanged(object component, EventArgs e)
    {
      if (this.ChangedEventDescriptorDirect == null)
      {
        base.OnValueChanged(component, e);
      }
    }
    /// <summary>
          /// When overridden in a derived class, removes a value-changed event handler for the specified component.
          /// </summary>
          /// <param name="component">The component to remove the handler for.</param>
          /// <param name="handler">A <see cref="T:System.EventHandler"/> delegate.</param>
    public override void RemoveValueChanged(object component, EventHandler handler)
    {
      if (component != null && handler != null)
      {
        EventDescriptor directDescriptor = this.ChangedEventDescriptorDirect;
        if (directDescriptor != null && directDescriptor.EventType.IsInstanceOfType(handler))
        {
          directDescriptor.RemoveEventHandler(component, handler);
          return;
        }
        base.RemoveValueChanged(component, handler);
        if (this.GetValueChangedHandler(component) == null)
        {
          EventDescriptor notifyDescriptor = this.ChangedEventDescriptorNotify;
          if (notifyDescriptor != null)
          {
            notifyDescriptor.RemoveEventHandler(component, new PropertyChangedEventHandler(this.OnComponentPropertyChanged));
          }
        }
      }
      else
      {
        if (component == null)
        {
          throw new ArgumentNullException("");
        }
        if (handler == null)
        {
          throw new ArgumentNullException("");
        }
      }
    }
    /// <summary>
          /// When overridden in a derived class, gets the <see cref="T:System.Type"/> of the property.
          /// </summary>
          /// <returns>The <see cref="T:System.Type"/> of the property.</returns>
    public override Type PropertyType
    {
      get
      {
        return this.propertyInfo.PropertyType;
      }
    }
    /// <summary>
          /// When overridden in a derived class, resets the value for this property of the component.
          /// </summary>
          /// <param name="component">The component with the property value that is to be reset.</param>
    public override void ResetValue(object component)
    {
      component = base.GetInvocationTarget(this.componentType, component);
      if (ReflectionPropertyDescriptor.unsetValue != this.DefaultValue)
      {
        this.SetValue(component, this.DefaultValue);
        return;
      }
      if (ReflectionPropertyDescriptor.unsetValue != this.AmbientValue)
      {
        this.SetValue(component, this.AmbientValue);
        return;
      }
      if (this.PropertyResetMethodInfo != null)
      {
        this.PropertyResetMethodInfo.Invoke(component, null);
      }
    }
    /// <summary>
          /// When overridden in a derived class, sets the value of the component to a different value.
          /// </summary>
          /// <param name="component">The component with the property value that is to be set.</param>
          /// <param name="value">The new value.</param>
    public override void SetValue(object component, object value)
    {
      if (this.IsReadOnly)
      {
        return;
      }
      if (component != null)
      {
        try
        {
          component = base.GetInvocationTarget(this.componentType, component);
          this.PropertySetMethodInfo.Invoke(component, new object[]
          {
            value
          });
          this.OnValueChanged(component, EventArgs.Empty);
        }
        catch (Exception ex)
        {
          if (ex is TargetInvocationException && ex.InnerException != null)
          {
            throw ex.InnerException;
          }
          throw;
        }
      }
    }
    /// <summary>
          /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
          /// </summary>
          /// <param name="component">The component with the property to be examined for persistence.</param>
          /// <returns>
          /// <c>true</c> if the property should be persisted; otherwise, <c>false</c>.
          /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public override bool ShouldSerializeValue(object component)
    {
      component = base.GetInvocationTarget(this.componentType, component);
      if (this.IsReadOnly)
      {
        if (this.PropertyShouldSerializeMethodInfo == null)
        {
          return this.Attributes.Contains(DesignerSerializationVisibilityAttribute.Content);
        }
        try
        {
          return (bool)this.PropertyShouldSerializeMethodInfo.Invoke(component, null);
        }
        catch
        {
          return false;
        }
      }
      if (ReflectionPropertyDescriptor.unsetValue != this.DefaultValue)
      {
        return !object.Equals(this.DefaultValue, this.GetValue(component));
      }
      if (this.PropertyShouldSerializeMethodInfo == null)
      {
        return true;
      }
      try
      {
        return (bool)this.PropertyShouldSerializeMethodInfo.Invoke(component, null);
      }
      catch
      {
        return false;
      }
    }
    /// <summary>
          /// Gets a value indicating whether value change notifications for this property may originate from outside the property descriptor.
          /// </summary>
          /// <returns><c>true</c> if a changed event or property change notification is available for the property; otherwise, <c>false</c>.</returns>
    public override bool SupportsChangeEvents
    {
      get
      {
        return this.ChangedEventDescriptorDirect != null || null != this.ChangedEventDescriptorNotify;
      }
    }
    private static readonly Type[] emptyTypes = new Type[0];
    private object ambientValue;
    private EventDescriptor changedEventDescriptorDirect;
    private EventDescriptor changedEventDescriptorNotify;
    private Type componentType;
    private object defaultValue;
    private static readonly object unsetValue = new object();
    private static bool? hasMemberAccessPermission;
    private ReflectionPropertyDescriptor.FlagManager flagManager = new ReflectionPropertyDescriptor.FlagManager();
    private MethodInfo propertyGetMethodInfo;
    private PropertyInfo propertyInfo;
    private MethodInfo propertyResetMethodInfo;
    private MethodInfo propertySetMethodInfo;
    private MethodInfo propertyShouldSerializeMethodInfo;
    private class FlagManager
    {
      internal bool GetFlag(ReflectionPropertyDescriptor.Flags flag)
      {
        return (this.flags & flag) == flag;
      }
      internal void SetFlag(ReflectionPropertyDescriptor.Flags flag, bool value)
      {
        if (value)
        {
          this.flags |= flag;
          return;
        }
        this.flags &= ~flag;
      }
      private ReflectionPropertyDescriptor.Flags flags;
    }

    [Flags]
    private enum Flags
    {
      AmbientValueSet = 1,
      ChangedEventDescriptorDirectSet = 2,
      ChangedEventDescriptorNotifySet = 4,
      DefaultValueSet = 8,
      PropertyGetMethodInfoSet = 16,
      PropertyResetMethodInfoSet = 32,
      PropertySetMethodInfoSet = 64,
      PropertyShouldSerializeMethodInfoSet = 128
    }
  }
}
