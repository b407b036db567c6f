using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms.Design
{
  /// <summary>
  /// Base class for smart tag action lists bound to a component and its designer.
  /// </summary>
  /// <typeparam name="TComponent">The component type the action list targets.</typeparam>
  /// <typeparam name="TDesigner">The designer type of the component.</typeparam>
  public abstract class DesignerActionListBase<TComponent, TDesigner> : DesignerActionList
    where TComponent : Component
    where TDesigner : ControlDesigner
  {
    /// <summary>
    /// Both fields cache their casts on first read, so the component and designer are resolved at
    /// most once per action list.
    /// </summary>
    private TComponent _TargetComponent;
    private TDesigner _TargetDesigner;

    /// <summary>
    /// The component the action list targets.
    /// </summary>
    protected internal TComponent TargetComponent
    {
      get
      {
        if (_TargetComponent == null)
        {
          // Component is the object handed to the constructor; the cast throws if it is not a
          // TComponent.
          _TargetComponent = (TComponent)Component;
        }

        return _TargetComponent;
      }
    }

    /// <summary>
    /// The designer of the targeted component.
    /// </summary>
    protected internal TDesigner TargetDesigner
    {
      get
      {
        if (_TargetDesigner == null)
        {
          // The component's site container is cast to IDesignerHost to ask the host for the
          // designer it created for this component.
          _TargetDesigner = (TDesigner)((IDesignerHost)TargetComponent.Site.Container).GetDesigner(TargetComponent);
        }

        return _TargetDesigner;
      }
    }

    /// <summary>
    /// Default DesignerActionListBase constructor.
    /// </summary>
    public DesignerActionListBase(IComponent component)
      : base(component)
    {
    }

    /// <summary>
    /// Sets a property of the targeted component through its property descriptor.
    /// </summary>
    /// <param name="propertyName">Name of the property to set.</param>
    /// <param name="value">Value to assign.</param>
    protected internal void SetProperty(string propertyName, object value)
    {
      // Setting through the PropertyDescriptor rather than directly lets the designer see the
      // change, so undo and serialization pick it up.
      PropertyDescriptor property = TypeDescriptor.GetProperties(TargetComponent)[propertyName];
      property.SetValue(TargetComponent, value);
    }

    /// <summary>
    /// Gets the category of a property.
    /// </summary>
    /// <param name="source">Object that declares the property.</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns>The category, or null if none.</returns>
    protected internal string GetCategory(object source, string propertyName)
    {
      // The lookup reads attributes declared on the runtime type's own property; inherit is false,
      // so attributes on base declarations are not searched.
      PropertyInfo property = source.GetType().GetProperty(propertyName);
      object[] attributes = property.GetCustomAttributes(typeof(CategoryAttribute), false);
      // Only the first CategoryAttribute is used; a property without one yields null.
      CategoryAttribute attribute = attributes.Length > 0 ? (CategoryAttribute)attributes[0] : null;

      if (attribute == null)
      {
        return null;
      }

      return attribute.Category;
    }

    /// <summary>
    /// Gets the description of a property.
    /// </summary>
    /// <param name="source">Object that declares the property.</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns>The description, or null if none.</returns>
    protected internal string GetDescription(object source, string propertyName)
    {
      PropertyInfo property = source.GetType().GetProperty(propertyName);
      object[] attributes = property.GetCustomAttributes(typeof(DescriptionAttribute), false);
      // Same lookup as GetCategory; a property without a DescriptionAttribute yields null.
      DescriptionAttribute attribute = attributes.Length > 0 ? (DescriptionAttribute)attributes[0] : null;

      if (attribute == null)
      {
        return null;
      }

      return attribute.Description;
    }
  }
}
