/*
 * Supplies the smart-tag panel for a single ButtonPanelButton, exposing its Alignment and
 * AbsolutePosition under one Layout header. Reads go straight to the button, and writes go through
 * the base class's SetProperty by property name.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

using PELMEDEX.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms.ButtonPanel
{
  /// <summary>
  /// Custom smart tags for the ButtonPanelButton.
  /// </summary>
  public class ButtonPanelButtonActionList : DesignerActionListBase<ButtonPanelButton, ButtonPanelButtonDesigner>
  {
    /// <summary>
    /// Default ButtonPanelButtonActionList constructor.
    /// </summary>
    public ButtonPanelButtonActionList(System.ComponentModel.IComponent component)
        : base(component)
    {
      // Shows the panel automatically when a button is added in the designer.
      this.AutoShow = true;
    }

    /// <summary>
    /// The ButtonPanelButton Alignment property.
    /// </summary>
    public ButtonPanelButton.ButtonAlignment Alignment
    {
      get { return this.TargetComponent.Alignment; }
      // The string passed must match the ButtonPanelButton property name, since SetProperty looks
      // it up among the component's property descriptors.
      set { this.SetProperty("Alignment", value); }
    }

    /// <summary>
    /// The ButtonPanelButton AbsolutePosition property.
    /// </summary>
    public int AbsolutePosition
    {
      get { return this.TargetComponent.AbsolutePosition; }
      set { this.SetProperty("AbsolutePosition", value); }
    }

    /// <summary>
    /// Returns SmartTag settings for the ButtonPanelButton.
    /// </summary>
    /// <returns>A collection of DesignerActionItems.</returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      // Property items are grouped under this header when their Category attribute equals its
      // text.
      items.Add(new DesignerActionHeaderItem("Layout"));

      items.Add(new DesignerActionPropertyItem("Alignment",
                                                "Alignment",
                                                GetCategory(TargetComponent, "Alignment"),
                                                GetDescription(TargetComponent, "Alignment")));

      // The first argument must name the property on this action list; the second is only the
      // label shown in the panel.
      items.Add(new DesignerActionPropertyItem("AbsolutePosition",
                                                "Absolute Position",
                                                GetCategory(TargetComponent, "AbsolutePosition"),
                                                GetDescription(TargetComponent, "AbsolutePosition")));

      return items;
    }
  }
}
