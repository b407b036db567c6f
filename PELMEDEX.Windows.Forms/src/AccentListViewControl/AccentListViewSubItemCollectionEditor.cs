/*
 * Creates sub items for the designer's collection editor, which the item editor hands sub-item
 * edits to while its own form is already open. A new sub item takes its name from the edited
 * instance when that instance implements ISupportUniqueName.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
  /// <summary>
  /// Editor for the AccentListViewSubItems collection.
  /// </summary>
  public class AccentListViewSubItemCollectionEditor : CollectionEditor
  {
    public AccentListViewSubItemCollectionEditor(Type type)
      : base(type) { }

    protected override object CreateInstance(Type itemType)
    {
      AccentListViewSubItem subItem = (AccentListViewSubItem)base.CreateInstance(itemType);

      // With no context instance, the name stays whatever the base-created object was given.
      if (Context.Instance != null)
      {
        if (Context.Instance is ISupportUniqueName)
        {
          subItem.Name = ((ISupportUniqueName)Context.Instance).GetUniqueName();
        }
        else
        {
          subItem.Name = "AccentListViewSubItem";
        }
      }

      return subItem;
    }
  }
}
