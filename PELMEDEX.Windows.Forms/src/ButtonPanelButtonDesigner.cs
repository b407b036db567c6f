/*
 * Gives each ButtonPanelButton in the designer its custom smart-tag list ahead of the standard
 * control lists.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms.ButtonPanel
{
  /// <summary>
  /// A control designer for the ButtonPanelButton control.
  /// </summary>
  public class ButtonPanelButtonDesigner : ControlDesigner
  {
    private DesignerActionListCollection _ActionListCollection = null;

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // Built once and cached, so the custom list stays first and the base lists are read only
        // on first access.
        if (_ActionListCollection == null)
        {
          _ActionListCollection = new DesignerActionListCollection();

          _ActionListCollection.Add(new ButtonPanelButtonActionList(this.Component));

          // Add base ActionLists
          foreach (DesignerActionList baseActionList in base.ActionLists)
          {
            _ActionListCollection.Add(baseActionList);
          }
        }

        return _ActionListCollection;
      }
    }
  }
}
