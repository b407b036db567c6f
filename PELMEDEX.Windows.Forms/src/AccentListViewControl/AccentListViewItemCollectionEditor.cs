using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
  /// <summary>
  /// Editor for the AccentListViewItems collection.
  /// </summary>
  public class AccentListViewItemCollectionEditor : CollectionEditor
  {
    /// <summary>
    /// Held so that EditValue can tell whether this editor's own form is already open.
    /// </summary>
    CollectionForm _CollectionForm = null; // The collection editor form

    public AccentListViewItemCollectionEditor(Type type) : base(type) { }

    public override object
      EditValue(System.ComponentModel.ITypeDescriptorContext context,
                IServiceProvider provider, object value)
    {
      // If the form is visible, then this is entry to edit a sub item collection
      // Pass it along to the sub item collection editor
      if (_CollectionForm != null && _CollectionForm.Visible)
      {
        AccentListViewSubItemCollectionEditor subItemEditor =
            new AccentListViewSubItemCollectionEditor(this.CollectionType);
        return subItemEditor.EditValue(context, provider, value);
      }

      return base.EditValue(context, provider, value);
    }

    protected override CollectionForm CreateCollectionForm()
    {
      _CollectionForm = base.CreateCollectionForm();
      return _CollectionForm;
    }

    protected override object CreateInstance(Type itemType)
    {
      AccentListViewItem item = (AccentListViewItem)base.CreateInstance(itemType);

      // The name is only set when the context has an instance; otherwise the item keeps its
      // default name.
      if (this.Context.Instance != null)
      {
        if (this.Context.Instance is ISupportUniqueName)
        {
          // The edited owner supplies a unique name when it implements ISupportUniqueName;
          // otherwise a fixed name is used, which can repeat.
          item.Name = ((ISupportUniqueName)this.Context.Instance).GetUniqueName();
        }
        else
        {
          item.Name = "AccentListViewItem";
        }
      }

      return item;
    }
  }
}
