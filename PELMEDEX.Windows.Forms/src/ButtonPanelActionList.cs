/*
 * Supplies the ButtonPanel's smart-tag panel: three editable properties grouped under headers,
 * plus two commands. Getters read the panel directly, while setters go through the base class's
 * SetProperty by property name, so the change passes through the component's property descriptor.
 * The two commands forward to the panel's designer, so smart tags and designer verbs run the same
 * code.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using PELMEDEX.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms.ButtonPanel
{
  /// <summary>
  /// Custom smart tags for the ButtonPanel.
  /// </summary>
  public class ButtonPanelActionList : DesignerActionListBase<ButtonPanel, ButtonPanelDesigner>
  {
    /// <summary>
    /// Default ButtonPanelActionList constructor.
    /// </summary>
    public ButtonPanelActionList(System.ComponentModel.IComponent component)
        : base(component)
    {
      // Opens the smart-tag panel automatically when the component is first placed on the design
      // surface.
      this.AutoShow = true;
    }

    /// <summary>
    /// The ButtonPanel Message property.
    /// </summary>
    public string Message
    {
      get { return this.TargetComponent.Message; }
      // Setting by name through the property descriptor, rather than assigning the property, lets
      // the designer see the change like a Properties window edit; the string must match the
      // ButtonPanel property name exactly.
      set { this.SetProperty("Message", value); }
    }

    /// <summary>
    /// The ButtonPanel ShowDivider property.
    /// </summary>
    public bool ShowDivider
    {
      get { return this.TargetComponent.ShowDivider; }
      set { this.SetProperty("ShowDivider", value); }
    }

    /// <summary>
    /// The ButtonPanel Buttons collections property.
    /// </summary>
    public ObservableCollection<ButtonPanelButton> Buttons
    {
      get { return this.TargetComponent.Buttons; }
      set { this.SetProperty("Buttons", value); }
    }

    /// <summary>
    /// Returns SmartTag settings for the ButtonPanel.
    /// </summary>
    /// <returns>A collection of DesignerActionItems.</returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      items.Add(new DesignerActionHeaderItem("Apperance"));

      items.Add(new DesignerActionHeaderItem("Behavior"));

      // Each property item is grouped under the header whose text equals its category, which comes
      // from the property's Category attribute.
      items.Add(new DesignerActionPropertyItem("ShowDivider",
                                                "Show Divider",
                                                GetCategory(TargetComponent, "ShowDivider"),
                                                GetDescription(TargetComponent, "ShowDivider")));

      items.Add(new DesignerActionPropertyItem("Message",
                                                "Message",
                                                GetCategory(TargetComponent, "Message"),
                                                GetDescription(TargetComponent, "Message")));

      items.Add(new DesignerActionPropertyItem("Buttons",
                                                "Buttons",
                                                GetCategory(TargetComponent, "Buttons"),
                                                GetDescription(TargetComponent, "Buttons")));

      // The method is resolved by name on this action list, so the private methods below must keep
      // these exact names.
      items.Add(new DesignerActionMethodItem(this, "AddStandardButtons", "Add Standard Buttons"));

      items.Add(new DesignerActionMethodItem(this, "AddNewButton", "Add New Button"));

      return items;
    }

    private void AddStandardButtons()
    {
      TargetDesigner.AddStandardButtons();
    }

    private void AddNewButton()
    {
      TargetDesigner.AddNewButton();
    }
  }
}
