/*
 * Builds a label from two inner labels, an asterisk and a text label, shown side by side inside a
 * user control. Font, RightToLeft and VerticalAlignment pass their values on to both inner labels.
 * Required switches the asterisk between the resource string and an empty string. With AutoSize
 * on, SetSize sizes the control to the measured asterisk plus text whenever the text or the client
 * size changes. The inner labels exist only after InitializeComponent, so the constructor must
 * call it before any setter uses them.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion

namespace PELMEDEX.Windows.Forms
{
	public class RequiredFieldLabel : UserControl, ICustomSnapLineControl
	{
		#region Fields(Private Members)

		/// <summary>
		/// Starts true to match the DefaultValue on Required. Setting this field alone never
		/// changes the asterisk text; only the Required setter does.
		/// </summary>
		private Boolean _required = true;
		/// <summary>
		/// Reads the asterisk string from the same resource set that InitializeComponent applies,
		/// so Required and SetSize use the text the designer loaded.
		/// </summary>
		private ComponentResourceManager _resources = new ComponentResourceManager(typeof(RequiredFieldLabel));

		#endregion

		#region Constructors

		#region RequiredFieldLabel()

		public RequiredFieldLabel()
		{
			InitializeComponent();
		}

		#endregion

		#endregion

		#region Public Properties
		#region Font

		/// <summary>
		/// Gets and sets the Font property
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				_containedAsteriskLabel.Font = value;
				_containedTextLabel.Font = value;
			}
		}

		#endregion

		#region RightToLeft

		/// <summary>
		/// Gets and sets the RightToLeft property
		/// </summary>
		public override RightToLeft RightToLeft
		{
			get
			{
				return base.RightToLeft;
			}
			set
			{
				base.RightToLeft = value;
				SetupRightToLeft();
			}
		}

		#endregion

		#region VerticalAlignment

		/// <summary>
		/// Gets and sets the VerticalAlignment property
		/// </summary>
		public ContentAlignment VerticalAlignment
		{
			get
			{
				return _containedTextLabel.TextAlign;
			}

			set
			{
				_containedAsteriskLabel.TextAlign = value;
				_containedTextLabel.TextAlign = value;
			}
		}

		#endregion

		#region Required
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("True to indicate that this label correlates to a required field. An asterisk will be displayed next to the label if true.")]
		public bool Required
		{
			get
			{
				return _required;
			}
			set
			{
				_required = value;
				// When false, the label shows empty text. SetSize still measures the resource
				// asterisk, so the control keeps the asterisk's width either way.
				_containedAsteriskLabel.Text = _required ? _resources.GetString("_containedAsteriskLabel.Text") 
					: "";
			}
		}
		#endregion

		#region Text
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text associated to the control")]
		public override string Text
		{
			get
			{
				return _containedTextLabel.Text;
			}
			set
			{
				_containedTextLabel.Text = value;
				SetSize();
			}
		}
		#endregion 
		#endregion

		#region Private Methods

		#region SetupRightToLeft()

		/// <summary>
		/// After changing the RightToLeft provide by the base class,
		/// Setup the property on the sub-labels.
		/// </summary>
		private void SetupRightToLeft()
		{
			// With RightToLeft.No the asterisk sits at the left edge. Any other value docks it at
			// the right, so it stays on the reading-start side.
			_containedAsteriskLabel.Dock = (RightToLeft == RightToLeft.No) ? DockStyle.Left : DockStyle.Right;
			_containedAsteriskLabel.RightToLeft = RightToLeft;
			_containedTextLabel.RightToLeft = RightToLeft;
		}

		#endregion
		#region RequiredFieldLabel_ClientSizeChanged(object sender, EventArgs e)

		private void RequiredFieldLabel_ClientSizeChanged(object sender, EventArgs e)
		{
			// The Width and Height that SetSize sets can raise this event again. That second pass
			// computes the same size, so no further change follows.
			SetSize();
		}

		#endregion

		#region SetSize()

		private void SetSize()
		{
			// With AutoSize off, the control keeps the size it was given and nothing is measured.
			if (!this.AutoSize) return;
			// Example: if the asterisk measures 8 px wide and the text 60×15 px, the control
			// becomes 68×15. The height follows the text alone.
			_containedAsteriskLabel.Width = TextRenderer.MeasureText(_resources.GetString("_containedAsteriskLabel.Text"), this.Font).Width;
			Size containedTextLabelPreferredSize = TextRenderer.MeasureText(_containedTextLabel.Text, this.Font);
			this.Width = _containedAsteriskLabel.Width + containedTextLabelPreferredSize.Width;
			this.Height = containedTextLabelPreferredSize.Height;
		}

		#endregion

		#region _containedTextLabel_TextChanged(object sender, EventArgs e)

		private void _containedTextLabel_TextChanged(object sender, EventArgs e)
		{
			SetSize();
		} 
		#endregion

		#endregion

		#region ICustomSnapLineControl Members

		public Control SnapLineControl
		{
			get { return _containedTextLabel; }
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label _containedAsteriskLabel;
		private System.Windows.Forms.Label _containedTextLabel;
		private System.Windows.Forms.ToolTip _toolTip;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the container holding the tooltip is disposed here. The inner labels are
			// disposed by base.Dispose through the Controls collection.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequiredFieldLabel));
			this._containedAsteriskLabel = new System.Windows.Forms.Label();
			this._containedTextLabel = new System.Windows.Forms.Label();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// _containedAsteriskLabel
			// 
			resources.ApplyResources(this._containedAsteriskLabel, "_containedAsteriskLabel");
			this._containedAsteriskLabel.Name = "_containedAsteriskLabel";
			// 
			// _containedTextLabel
			// 
			resources.ApplyResources(this._containedTextLabel, "_containedTextLabel");
			this._containedTextLabel.Name = "_containedTextLabel";
			this._containedTextLabel.TextChanged += new System.EventHandler(this._containedTextLabel_TextChanged);
			// 
			// RequiredFieldLabel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._containedTextLabel);
			this.Controls.Add(this._containedAsteriskLabel);
			this.Name = "RequiredFieldLabel";
			this._toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.ClientSizeChanged += new System.EventHandler(this.RequiredFieldLabel_ClientSizeChanged);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
