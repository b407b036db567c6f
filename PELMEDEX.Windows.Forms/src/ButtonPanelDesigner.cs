/*
 * Adds ButtonPanel design-time commands, reachable both as smart tags and as designer verbs, that
 * all end in AddStandardButtons or AddNewButton. Both methods create buttons through the designer
 * host inside a transaction and append them to the panel's Buttons collection. The action list and
 * verb collections are each built on first access and then reused.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms.ButtonPanel
{
  /// <summary>
  /// Designer for the ButtonPanel control.
  /// </summary>
  public class ButtonPanelDesigner : ControlDesigner
  {
    private DesignerActionListCollection _ActionListCollection = null;
    private DesignerVerbCollection _Verbs = null;

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // The custom list goes first, then the inherited ones; the collection is cached so
        // repeated smart-tag queries return the same one.
        if (_ActionListCollection == null)
        {
          _ActionListCollection = new DesignerActionListCollection();

          _ActionListCollection.Add(new ButtonPanelActionList(this.Component));

          // Add base ActionLists
          foreach (DesignerActionList baseActionList in base.ActionLists)
          {
            _ActionListCollection.Add(baseActionList);
          }
        }

        return _ActionListCollection;
      }
    }

    public override DesignerVerbCollection Verbs
    {
      get
      {
        if (_Verbs == null)
        {
          // These verbs and the smart-tag method items call the same public methods below.
          _Verbs = new DesignerVerbCollection();
          _Verbs.Add(new DesignerVerb("Add Standard Buttons", new EventHandler(OnAddStandardButtons)));
          _Verbs.Add(new DesignerVerb("Add New Button", new EventHandler(OnAddNewButton)));
        }

        return _Verbs;
      }
    }

    private void OnAddStandardButtons(object sender, EventArgs e)
    {
      AddStandardButtons();
    }

    private void OnAddNewButton(object sender, EventArgs e)
    {
      AddNewButton();
    }

    public void AddStandardButtons()
    {
      ButtonPanelButton enterpriseButton;

      IDesignerHost host =
                  (IDesignerHost)GetService(typeof(IDesignerHost));

      // All additions form one transaction, so they undo as a single step; if an exception skips
      // Commit, disposing the transaction cancels it.
      using (DesignerTransaction transaction = host.CreateTransaction())
      {
        // Each standard button is added only when its name is not already present, so rerunning
        // fills gaps without duplicates; for example, with only the Apply button present, OK,
        // Cancel and Help are added at positions 0, 2 and 3.
        if (!((ButtonPanel)this.Control).ButtonNameExists("_StandardOKButton"))
        {
          // CreateComponent adds the button to the designer's container under this fixed name,
          // which is also the name ButtonNameExists checks.
          enterpriseButton = (ButtonPanelButton)host.CreateComponent(typeof(ButtonPanelButton), "_StandardOKButton");
          enterpriseButton.Text = Resources.OkButtonText;
          enterpriseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
          enterpriseButton.AbsolutePosition = 0;

          ((ButtonPanel)this.Control).Buttons.Add(enterpriseButton);
        }

        if (!((ButtonPanel)this.Control).ButtonNameExists("_StandardApplyButton"))
        {
          enterpriseButton = (ButtonPanelButton)host.CreateComponent(typeof(ButtonPanelButton), "_StandardApplyButton");
          enterpriseButton.Text = Resources.ApplyButtonText;
          enterpriseButton.DialogResult = System.Windows.Forms.DialogResult.None;
          enterpriseButton.AbsolutePosition = 1;

          ((ButtonPanel)this.Control).Buttons.Add(enterpriseButton);
        }

        if (!((ButtonPanel)this.Control).ButtonNameExists("_StandardCancelButton"))
        {
          enterpriseButton = (ButtonPanelButton)host.CreateComponent(typeof(ButtonPanelButton), "_StandardCancelButton");
          enterpriseButton.Text = Resources.CancelButtonText;
          enterpriseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          enterpriseButton.AbsolutePosition = 2;

          ((ButtonPanel)this.Control).Buttons.Add(enterpriseButton);
        }

        if (!((ButtonPanel)this.Control).ButtonNameExists("_StandardHelpButton"))
        {
          enterpriseButton = (ButtonPanelButton)host.CreateComponent(typeof(ButtonPanelButton), "_StandardHelpButton");
          enterpriseButton.Text = Resources.HelpButtonText;
          enterpriseButton.DialogResult = System.Windows.Forms.DialogResult.None;
          enterpriseButton.AbsolutePosition = 3;

          ((ButtonPanel)this.Control).Buttons.Add(enterpriseButton);
        }

        transaction.Commit();
      }
    }

    public void AddNewButton()
    {
      IDesignerHost host =
                  (IDesignerHost)GetService(typeof(IDesignerHost));

      using (DesignerTransaction transaction = host.CreateTransaction())
      {
        // With no name given, the host picks a unique one, which then also becomes the button's
        // caption.
        ButtonPanelButton enterpriseButton = (ButtonPanelButton)host.CreateComponent(typeof(ButtonPanelButton));
        enterpriseButton.Text = enterpriseButton.Name;

        ((ButtonPanel)this.Control).Buttons.Add(enterpriseButton);

        transaction.Commit();
      }
    }
  }
}
