using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PELMEDEX.Windows.Forms
{
	/// <summary>
	/// Manages the editor in the associated <see cref="PropertyGrid"/> used to set the <see cref="PELMEDEXPopUp.AnimationSpeed"/> property.
	/// </summary>
	public class AnimationSpeedEditor : UITypeEditor
	{
		#region Private Variables

		public ListBox _ValuesListBox = null;
		public IWindowsFormsEditorService _EditorService = null;

		#endregion

		#region Overridden UITypeEditor Methods

		/// <summary>
		/// Never access this method directly. This method is used by the designer to return the current status of the editor.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			UITypeEditorEditStyle editStyle = base.GetEditStyle(context);

			// The drop-down style is offered only when a component instance is being edited;
			// otherwise the base style is kept.
			if (context != null && context.Instance != null)
			{
				editStyle = UITypeEditorEditStyle.DropDown;
			}

			return editStyle;
		}

		/// <summary>
		/// Never access this method directly. This method is used by the designer to return the selected value of the editor.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object returnValue = value;

			if (context == null || context.Instance == null)
			{
				return returnValue;
			}

			this._EditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			if (this._EditorService == null)
			{
				return returnValue;
			}

			this._ValuesListBox = new ListBox();
			this._ValuesListBox.BorderStyle = BorderStyle.None;
			this._ValuesListBox.Items.Add(Resources.AnimationSpeedNone);
			this._ValuesListBox.Items.Add(Resources.AnimationSpeedFast);
			this._ValuesListBox.Items.Add(Resources.AnimationSpeedMedium);
			this._ValuesListBox.Items.Add(Resources.AnimationSpeedSlow);

			// The cast assumes the enum's values 0 to 3 line up with the list order above;
			// reordering either side breaks the preselection and the switch below.
			this._ValuesListBox.SelectedIndex = (int)value;

			this._ValuesListBox.MouseUp += new MouseEventHandler(ValuesListBox_MouseUp);

			// This call blocks until the drop-down closes, either from the mouse-up handler or
			// from the user dismissing it.
			this._EditorService.DropDownControl(this._ValuesListBox);

			// The index is read before the list is released; if nothing was selected it is -1 and
			// falls to the default case.
			int selectedIndex = this._ValuesListBox.SelectedIndex;
			this._ValuesListBox = null;

			switch (selectedIndex)
			{
				case 0:
					returnValue = AnimationSpeed.NoAnimation;
					break;
				case 1:
					returnValue = AnimationSpeed.Fast;
					break;
				case 2:
					returnValue = AnimationSpeed.Medium;
					break;
				case 3:
					returnValue = AnimationSpeed.Slow;
					break;
				// Any index outside 0 to 3 yields Fast rather than the incoming value.
				default:
					returnValue = AnimationSpeed.Fast;
					break;
			}

			return returnValue;
		}

		#endregion

		#region Event Handlers

		private void ValuesListBox_MouseUp(object sender, MouseEventArgs e)
		{
			// Without closing the drop-down here, a click would select an item but leave the
			// editor open.
			if (this._EditorService != null)
			{
				this._EditorService.CloseDropDown();
			}
		}

		#endregion
	}
}
