/*
 * An editor panel for a single DataGridViewColumn. Assigning Column binds the column to a
 * BindingSource, and that source's CurrentChanged handler copies the column's name, cell type,
 * widths, resizable flag, header text, format and alignment into the controls. Each editable
 * control has a change handler that writes its value straight back into the column through
 * m_Column. m_Column is null while the panel is being refilled, so filling the controls never
 * echoes values back. Reset clears the fields and sets the defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Resources;

namespace PELMEDEX.Windows.Forms.FilterDataGridView
{
	/// <summary>
	/// All editors sit in one docked group box. Edits apply to the live column at once, with no
	/// commit or cancel step.
	/// </summary>
	public class ColumnControl : UserControl
	{
		/// <summary>
		/// This is the column the change handlers write to. It is null whenever nothing should be
		/// written, including during a refill.
		/// </summary>
		private DataGridViewColumn				m_Column;
		private System.ComponentModel.IContainer components;

		private GroupBox m_FormattingGroupBox;
		private TextBox m_NameTextBox;
		private Label m_NameLabel;
		private Label m_MinWidthPixelsLabel;
		private Label m_WidthPixelsLabel;
		private Label m_ResizabelLabel;
		private CheckBox m_ResizabelCheckbox;
		private Label m_WidthLabel;
		/// <summary>
		/// At design time its source is the DataGridViewColumn type. At run time it holds the
		/// column itself, and its CurrentChanged event is what loads the panel.
		/// </summary>
		private BindingSource m_DataGridViewColumnBindingSource;
		private TextBox m_TextTextBox;
		private Label m_TextLabel;
		private TextBox m_TypeTextBox;
		private Label m_TypeLabel;
		private Label m_FormatLabel;
		private RadioButton m_AlignmentRigthRadioButton;
		private ExtendedComboBox m_FormatExtendedComboBox;
		private RadioButton m_AlignmentCenterRadioButton;
		private Label m_MinWidthLabel;
		private RadioButton m_AlignmentLeftRadioButton;
		private RestrictedTextBox m_MinWidthRestrictedTextBox;
		private Label m_AlignmentLabel;
		/// <summary>
		/// Feeds the format combo box, whose DisplayMember is Key and whose ValueMember is Value.
		/// The box shows the display names and yields the matching format strings.
		/// </summary>
		private BindingSource dictionaryEntryBindingSource;
		private RestrictedTextBox m_WidthRestrictedTextBox;

		/// <summary>
		/// Gets or sets the column.
		/// </summary>
		/// <value>The column.</value>
		public DataGridViewColumn Column
		{
			set
			{
				// The panel is filled from the CurrentChanged handler, not here.
				m_DataGridViewColumnBindingSource.DataSource = value;
			}
			get
			{
				// Until a column is assigned, DataSource is still the Type object set in
				// InitializeComponent, so the cast yields null.
				return m_DataGridViewColumnBindingSource.DataSource as DataGridViewColumn;
			}//get
		}//Column

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnControl"/> class.
		/// </summary>
		public ColumnControl()
		{
			// Must come first, because the binding sources and the combo box are created here.
			InitializeComponent();
			// Keys are the display text, and values are .NET format strings: an empty string means
			// no format, and "C" means currency.
			Dictionary<string, string> data = new Dictionary<string, string>();
			data.Add("Text", string.Empty);
			data.Add("Currency", "C");
			
			// Binding here can raise SelectedIndexChanged on the combo box, but m_Column is still
			// null, so no column is touched.
			dictionaryEntryBindingSource.DataSource = data;
		}//ColumnControl

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			m_NameTextBox.Text = string.Empty;
			m_TypeTextBox.Text = string.Empty;
			m_WidthRestrictedTextBox.Text = string.Empty;
			m_MinWidthRestrictedTextBox.Text = string.Empty;
			// If a column is still bound, these assignments fire the change handlers and write the
			// defaults into that column.
			m_ResizabelCheckbox.Checked = true;
			m_TextTextBox.Text = string.Empty;
			m_FormatExtendedComboBox.SelectedIndex = 0;
			m_AlignmentLeftRadioButton.Checked = true;

		}//Reset

		#region Controls Events
		private void m_DataGridViewColumnBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// Handlers write only through m_Column, so it is cleared while the panel is filled from
			// the newly bound column and set to that column afterwards: filling writes nothing back.
			// A null or non-column source leaves it null, and Reset then clears the panel without
			// touching any column.
			DataGridViewColumn column = m_DataGridViewColumnBindingSource.DataSource as DataGridViewColumn;
			m_Column = null;
			if (column != null)
			{
				m_NameTextBox.Text = column.Name;
				// Shows the full type name of the cell class, for example
				// System.Windows.Forms.DataGridViewTextBoxCell for a text column.
				m_TypeTextBox.Text = column.CellType.ToString();
				m_WidthRestrictedTextBox.Text = column.Width.ToString();
				m_MinWidthRestrictedTextBox.Text = column.MinimumWidth.ToString();
				// Both NotSet and False show as unchecked, and the checkbox handler only writes
				// True or False.
				m_ResizabelCheckbox.Checked = column.Resizable == DataGridViewTriState.True;
				m_TextTextBox.Text = column.HeaderText;
				// Selects the entry by its format string, so a Format of "C" selects Currency.
				m_FormatExtendedComboBox.SelectedValue = column.DefaultCellStyle.Format;

				// The nine alignments collapse onto three buttons, and NotSet shows as Left. Any
				// value not listed leaves the previous button checked.
				switch (column.DefaultCellStyle.Alignment)
				{
					case DataGridViewContentAlignment.NotSet:
					case DataGridViewContentAlignment.BottomLeft:
					case DataGridViewContentAlignment.MiddleLeft:
					case DataGridViewContentAlignment.TopLeft:
						m_AlignmentLeftRadioButton.Checked = true;
						break;

					case DataGridViewContentAlignment.BottomCenter:
					case DataGridViewContentAlignment.MiddleCenter:
					case DataGridViewContentAlignment.TopCenter:
						m_AlignmentCenterRadioButton.Checked = true;
						break;

					case DataGridViewContentAlignment.BottomRight:
					case DataGridViewContentAlignment.MiddleRight:
					case DataGridViewContentAlignment.TopRight:
						m_AlignmentRigthRadioButton.Checked = true;
						break;

				}//switch
			}
			else
				Reset();//if
			m_Column = column;

		}//m_DataGridViewColumnBindingSource_CurrentChanged

		private void m_TextTextBox_TextChanged(object sender, EventArgs e)
		{
			// The equality check stops the refill in CurrentChanged from writing the same header
			// text straight back.
			if (m_Column != null && m_Column.HeaderText != m_TextTextBox.Text)
				m_Column.HeaderText = m_TextTextBox.Text;
		}//m_TextTextBox_TextChanged

		/// <summary>
		/// Picking an entry writes its value into DefaultCellStyle.Format; for example, Currency
		/// writes "C".
		/// </summary>
		private void m_FormatExtendedComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(m_Column != null)
				m_Column.DefaultCellStyle.Format = m_FormatExtendedComboBox.SelectedValue.ToString();
		}//m_FormatExtendedComboBox_SelectedIndexChanged

		private void m_WidthRestrictedTextBox_TextChanged(object sender, EventArgs e)
		{
			if (m_Column != null)
			{
				int width;
				// Empty or partial text fails TryParse, and values of 0 or 1 are rejected, so the
				// column keeps its last width while the user is typing.
				if (int.TryParse(m_WidthRestrictedTextBox.Text, out width) && m_Column.Width != width && width > 1)
					m_Column.Width = width;
			}//if
		}//m_WidthRestrictedTextBox_TextChanged

		private void m_MinWidthRestrictedTextBox_TextChanged(object sender, EventArgs e)
		{
			if (m_Column != null)
			{
				int minWidth;
				// Uses the same rule as width: only a parsed value above 1 that differs from the
				// current minimum is written.
				if (int.TryParse(m_MinWidthRestrictedTextBox.Text, out minWidth) && m_Column.MinimumWidth != minWidth && minWidth > 1)
					m_Column.MinimumWidth = minWidth;
			}//if

		}//m_MinWidthRestrictedTextBox_TextChanged

		private void m_ResizabelCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Column != null)
			{
				if (m_ResizabelCheckbox.Checked)
					m_Column.Resizable = DataGridViewTriState.True;
				else
					m_Column.Resizable = DataGridViewTriState.False;
			}//if

		}//m_ResizabelCheckbox_CheckedChanged

		private void OnAlignmentChanged(object sender, EventArgs e)
		{
			if (m_Column != null)
			{
				// The alignment is read from the buttons rather than the sender, because
				// CheckedChanged fires for both the button being cleared and the one being set.
				// Writing always picks the middle row, so TopRight becomes MiddleRight once Right
				// is chosen again.
				if (m_AlignmentLeftRadioButton.Checked)
					m_Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
				
				else if (m_AlignmentCenterRadioButton.Checked)
					m_Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

				else if (m_AlignmentRigthRadioButton.Checked)
					m_Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}//if
		}//OnAlignmentChanged

		#endregion
		#region Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns both binding sources, so disposing it releases them. base.Dispose
			// disposes the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}//Dispose


		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Wires every change handler. All three radio buttons share OnAlignmentChanged, and the
		/// column binding source's CurrentChanged event drives the refill.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PELMEDEX.Windows.Forms.FilterDataGridView.ColumnControl));
			this.m_FormattingGroupBox = new System.Windows.Forms.GroupBox();
			this.m_WidthRestrictedTextBox = new PELMEDEX.Windows.Forms.RestrictedTextBox();
			this.m_NameTextBox = new System.Windows.Forms.TextBox();
			this.m_NameLabel = new System.Windows.Forms.Label();
			this.m_MinWidthPixelsLabel = new System.Windows.Forms.Label();
			this.m_WidthPixelsLabel = new System.Windows.Forms.Label();
			this.m_ResizabelLabel = new System.Windows.Forms.Label();
			this.m_ResizabelCheckbox = new System.Windows.Forms.CheckBox();
			this.m_WidthLabel = new System.Windows.Forms.Label();
			this.m_TextTextBox = new System.Windows.Forms.TextBox();
			this.m_TextLabel = new System.Windows.Forms.Label();
			this.m_TypeTextBox = new System.Windows.Forms.TextBox();
			this.m_TypeLabel = new System.Windows.Forms.Label();
			this.m_FormatLabel = new System.Windows.Forms.Label();
			this.m_AlignmentRigthRadioButton = new System.Windows.Forms.RadioButton();
			this.m_FormatExtendedComboBox = new PELMEDEX.Windows.Forms.FilterDataGridView.ExtendedComboBox();
			this.dictionaryEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.m_AlignmentCenterRadioButton = new System.Windows.Forms.RadioButton();
			this.m_MinWidthLabel = new System.Windows.Forms.Label();
			this.m_AlignmentLeftRadioButton = new System.Windows.Forms.RadioButton();
			this.m_MinWidthRestrictedTextBox = new PELMEDEX.Windows.Forms.RestrictedTextBox();
			this.m_AlignmentLabel = new System.Windows.Forms.Label();
			this.m_DataGridViewColumnBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.m_FormattingGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dictionaryEntryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DataGridViewColumnBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// m_FormattingGroupBox
			// 
			this.m_FormattingGroupBox.Controls.Add(this.m_WidthRestrictedTextBox);
			this.m_FormattingGroupBox.Controls.Add(this.m_NameTextBox);
			this.m_FormattingGroupBox.Controls.Add(this.m_NameLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_MinWidthPixelsLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_WidthPixelsLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_ResizabelLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_ResizabelCheckbox);
			this.m_FormattingGroupBox.Controls.Add(this.m_WidthLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_TextTextBox);
			this.m_FormattingGroupBox.Controls.Add(this.m_TextLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_TypeTextBox);
			this.m_FormattingGroupBox.Controls.Add(this.m_TypeLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_FormatLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_AlignmentRigthRadioButton);
			this.m_FormattingGroupBox.Controls.Add(this.m_FormatExtendedComboBox);
			this.m_FormattingGroupBox.Controls.Add(this.m_AlignmentCenterRadioButton);
			this.m_FormattingGroupBox.Controls.Add(this.m_MinWidthLabel);
			this.m_FormattingGroupBox.Controls.Add(this.m_AlignmentLeftRadioButton);
			this.m_FormattingGroupBox.Controls.Add(this.m_MinWidthRestrictedTextBox);
			this.m_FormattingGroupBox.Controls.Add(this.m_AlignmentLabel);
			this.m_FormattingGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_FormattingGroupBox.Location = new System.Drawing.Point(0, 0);
			this.m_FormattingGroupBox.Name = "m_FormattingGroupBox";
			this.m_FormattingGroupBox.Size = new System.Drawing.Size(323, 219);
			this.m_FormattingGroupBox.TabIndex = 9;
			this.m_FormattingGroupBox.TabStop = false;
			// 
			// m_WidthRestrictedTextBox
			// 
			this.m_WidthRestrictedTextBox.Location = new System.Drawing.Point(116, 118);
			this.m_WidthRestrictedTextBox.Name = "m_WidthRestrictedTextBox";
			this.m_WidthRestrictedTextBox.RestrictedCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("m_WidthRestrictedTextBox.RestrictedCharacters")));
			this.m_WidthRestrictedTextBox.RestrictToCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("m_WidthRestrictedTextBox.RestrictToCharacters")));
			this.m_WidthRestrictedTextBox.Size = new System.Drawing.Size(51, 20);
			this.m_WidthRestrictedTextBox.TabIndex = 5;
			this.m_WidthRestrictedTextBox.TextChanged += new System.EventHandler(this.m_WidthRestrictedTextBox_TextChanged);
			// 
			// m_NameTextBox
			// 
			this.m_NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_NameTextBox.Location = new System.Drawing.Point(116, 13);
			this.m_NameTextBox.Name = "m_NameTextBox";
			this.m_NameTextBox.ReadOnly = true;
			this.m_NameTextBox.Size = new System.Drawing.Size(201, 20);
			this.m_NameTextBox.TabIndex = 1;
			// 
			// m_NameLabel
			// 
			this.m_NameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_NameLabel.Location = new System.Drawing.Point(6, 16);
			this.m_NameLabel.Name = "m_NameLabel";
			this.m_NameLabel.Size = new System.Drawing.Size(110, 13);
			this.m_NameLabel.TabIndex = 18;
			this.m_NameLabel.Text = "Name:";
			// 
			// m_MinWidthPixelsLabel
			// 
			this.m_MinWidthPixelsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_MinWidthPixelsLabel.Location = new System.Drawing.Point(172, 147);
			this.m_MinWidthPixelsLabel.Name = "m_MinWidthPixelsLabel";
			this.m_MinWidthPixelsLabel.Size = new System.Drawing.Size(65, 13);
			this.m_MinWidthPixelsLabel.TabIndex = 17;
			this.m_MinWidthPixelsLabel.Text = "pixels";
			// 
			// m_WidthPixelsLabel
			// 
			this.m_WidthPixelsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_WidthPixelsLabel.Location = new System.Drawing.Point(172, 121);
			this.m_WidthPixelsLabel.Name = "m_WidthPixelsLabel";
			this.m_WidthPixelsLabel.Size = new System.Drawing.Size(65, 13);
			this.m_WidthPixelsLabel.TabIndex = 16;
			this.m_WidthPixelsLabel.Text = "pixels";
			// 
			// m_ResizabelLabel
			// 
			this.m_ResizabelLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_ResizabelLabel.Location = new System.Drawing.Point(6, 196);
			this.m_ResizabelLabel.Name = "m_ResizabelLabel";
			this.m_ResizabelLabel.Size = new System.Drawing.Size(110, 13);
			this.m_ResizabelLabel.TabIndex = 15;
			this.m_ResizabelLabel.Text = "Resizable:";
			// 
			// m_ResizabelCheckbox
			// 
			this.m_ResizabelCheckbox.AutoSize = true;
			this.m_ResizabelCheckbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_ResizabelCheckbox.Location = new System.Drawing.Point(116, 195);
			this.m_ResizabelCheckbox.Name = "m_ResizabelCheckbox";
			this.m_ResizabelCheckbox.Size = new System.Drawing.Size(15, 14);
			this.m_ResizabelCheckbox.TabIndex = 10;
			this.m_ResizabelCheckbox.UseVisualStyleBackColor = true;
			this.m_ResizabelCheckbox.CheckedChanged += new System.EventHandler(this.m_ResizabelCheckbox_CheckedChanged);
			// 
			// m_WidthLabel
			// 
			this.m_WidthLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_WidthLabel.Location = new System.Drawing.Point(6, 121);
			this.m_WidthLabel.Name = "m_WidthLabel";
			this.m_WidthLabel.Size = new System.Drawing.Size(110, 13);
			this.m_WidthLabel.TabIndex = 12;
			this.m_WidthLabel.Text = "Width:";
			// 
			// m_TextTextBox
			// 
			this.m_TextTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TextTextBox.Location = new System.Drawing.Point(116, 65);
			this.m_TextTextBox.Name = "m_TextTextBox";
			this.m_TextTextBox.Size = new System.Drawing.Size(201, 20);
			this.m_TextTextBox.TabIndex = 3;
			this.m_TextTextBox.TextChanged += new System.EventHandler(this.m_TextTextBox_TextChanged);
			// 
			// m_TextLabel
			// 
			this.m_TextLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_TextLabel.Location = new System.Drawing.Point(6, 68);
			this.m_TextLabel.Name = "m_TextLabel";
			this.m_TextLabel.Size = new System.Drawing.Size(110, 13);
			this.m_TextLabel.TabIndex = 10;
			this.m_TextLabel.Text = "Text:";
			// 
			// m_TypeTextBox
			// 
			this.m_TypeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TypeTextBox.Location = new System.Drawing.Point(116, 39);
			this.m_TypeTextBox.Name = "m_TypeTextBox";
			this.m_TypeTextBox.ReadOnly = true;
			this.m_TypeTextBox.Size = new System.Drawing.Size(201, 20);
			this.m_TypeTextBox.TabIndex = 2;
			// 
			// m_TypeLabel
			// 
			this.m_TypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_TypeLabel.Location = new System.Drawing.Point(6, 42);
			this.m_TypeLabel.Name = "m_TypeLabel";
			this.m_TypeLabel.Size = new System.Drawing.Size(110, 13);
			this.m_TypeLabel.TabIndex = 8;
			this.m_TypeLabel.Text = "Type:";
			// 
			// m_FormatLabel
			// 
			this.m_FormatLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_FormatLabel.Location = new System.Drawing.Point(6, 94);
			this.m_FormatLabel.Name = "m_FormatLabel";
			this.m_FormatLabel.Size = new System.Drawing.Size(110, 13);
			this.m_FormatLabel.TabIndex = 0;
			this.m_FormatLabel.Text = "Format:";
			// 
			// m_AlignmentRigthRadioButton
			// 
			this.m_AlignmentRigthRadioButton.AutoSize = true;
			this.m_AlignmentRigthRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_AlignmentRigthRadioButton.Location = new System.Drawing.Point(258, 172);
			this.m_AlignmentRigthRadioButton.Name = "m_AlignmentRigthRadioButton";
			this.m_AlignmentRigthRadioButton.Size = new System.Drawing.Size(50, 17);
			this.m_AlignmentRigthRadioButton.TabIndex = 9;
			this.m_AlignmentRigthRadioButton.TabStop = true;
			this.m_AlignmentRigthRadioButton.Text = "Right";
			this.m_AlignmentRigthRadioButton.UseVisualStyleBackColor = true;
			this.m_AlignmentRigthRadioButton.CheckedChanged += new System.EventHandler(this.OnAlignmentChanged);
			// 
			// m_FormatExtendedComboBox
			// 
			this.m_FormatExtendedComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_FormatExtendedComboBox.DataSource = this.dictionaryEntryBindingSource;
			this.m_FormatExtendedComboBox.DisplayMember = "Key";
			this.m_FormatExtendedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_FormatExtendedComboBox.FormattingEnabled = true;
			this.m_FormatExtendedComboBox.Location = new System.Drawing.Point(116, 91);
			this.m_FormatExtendedComboBox.Name = "m_FormatExtendedComboBox";
			this.m_FormatExtendedComboBox.ReadOnly = false;
			this.m_FormatExtendedComboBox.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this.m_FormatExtendedComboBox.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
			this.m_FormatExtendedComboBox.Size = new System.Drawing.Size(201, 21);
			this.m_FormatExtendedComboBox.TabIndex = 4;
			this.m_FormatExtendedComboBox.ValueMember = "Value";
			this.m_FormatExtendedComboBox.SelectedIndexChanged += new System.EventHandler(this.m_FormatExtendedComboBox_SelectedIndexChanged);
			// 
			// dictionaryEntryBindingSource
			// 
			this.dictionaryEntryBindingSource.DataSource = typeof(System.Collections.DictionaryEntry);
			// 
			// m_AlignmentCenterRadioButton
			// 
			this.m_AlignmentCenterRadioButton.AutoSize = true;
			this.m_AlignmentCenterRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_AlignmentCenterRadioButton.Location = new System.Drawing.Point(181, 172);
			this.m_AlignmentCenterRadioButton.Name = "m_AlignmentCenterRadioButton";
			this.m_AlignmentCenterRadioButton.Size = new System.Drawing.Size(56, 17);
			this.m_AlignmentCenterRadioButton.TabIndex = 8;
			this.m_AlignmentCenterRadioButton.TabStop = true;
			this.m_AlignmentCenterRadioButton.Text = "Center";
			this.m_AlignmentCenterRadioButton.UseVisualStyleBackColor = true;
			this.m_AlignmentCenterRadioButton.CheckedChanged += new System.EventHandler(this.OnAlignmentChanged);
			// 
			// m_MinWidthLabel
			// 
			this.m_MinWidthLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_MinWidthLabel.Location = new System.Drawing.Point(6, 147);
			this.m_MinWidthLabel.Name = "m_MinWidthLabel";
			this.m_MinWidthLabel.Size = new System.Drawing.Size(110, 13);
			this.m_MinWidthLabel.TabIndex = 2;
			this.m_MinWidthLabel.Text = "Minimum Width:";
			// 
			// m_AlignmentLeftRadioButton
			// 
			this.m_AlignmentLeftRadioButton.AutoSize = true;
			this.m_AlignmentLeftRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_AlignmentLeftRadioButton.Location = new System.Drawing.Point(116, 172);
			this.m_AlignmentLeftRadioButton.Name = "m_AlignmentLeftRadioButton";
			this.m_AlignmentLeftRadioButton.Size = new System.Drawing.Size(43, 17);
			this.m_AlignmentLeftRadioButton.TabIndex = 7;
			this.m_AlignmentLeftRadioButton.TabStop = true;
			this.m_AlignmentLeftRadioButton.Text = "Left";
			this.m_AlignmentLeftRadioButton.UseVisualStyleBackColor = true;
			this.m_AlignmentLeftRadioButton.CheckedChanged += new System.EventHandler(this.OnAlignmentChanged);
			// 
			// m_MinWidthRestrictedTextBox
			// 
			this.m_MinWidthRestrictedTextBox.Location = new System.Drawing.Point(116, 144);
			this.m_MinWidthRestrictedTextBox.Name = "m_MinWidthRestrictedTextBox";
			this.m_MinWidthRestrictedTextBox.RestrictedCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("m_MinWidthRestrictedTextBox.RestrictedCharacters")));
			this.m_MinWidthRestrictedTextBox.RestrictToCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("m_MinWidthRestrictedTextBox.RestrictToCharacters")));
			this.m_MinWidthRestrictedTextBox.Size = new System.Drawing.Size(51, 20);
			this.m_MinWidthRestrictedTextBox.TabIndex = 6;
			this.m_MinWidthRestrictedTextBox.TextChanged += new System.EventHandler(this.m_MinWidthRestrictedTextBox_TextChanged);
			// 
			// m_AlignmentLabel
			// 
			this.m_AlignmentLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_AlignmentLabel.Location = new System.Drawing.Point(6, 172);
			this.m_AlignmentLabel.Name = "m_AlignmentLabel";
			this.m_AlignmentLabel.Size = new System.Drawing.Size(110, 13);
			this.m_AlignmentLabel.TabIndex = 4;
			this.m_AlignmentLabel.Text = "Alignment:";
			// 
			// m_DataGridViewColumnBindingSource
			// 
			this.m_DataGridViewColumnBindingSource.DataSource = typeof(System.Windows.Forms.DataGridViewColumn);
			this.m_DataGridViewColumnBindingSource.CurrentChanged += new System.EventHandler(this.m_DataGridViewColumnBindingSource_CurrentChanged);
			// 
			// ColumnControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_FormattingGroupBox);
			this.Name = "ColumnControl";
			this.Size = new System.Drawing.Size(323, 219);
			this.m_FormattingGroupBox.ResumeLayout(false);
			this.m_FormattingGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dictionaryEntryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DataGridViewColumnBindingSource)).EndInit();
			this.ResumeLayout(false);

		}//InitializeComponent

		#endregion
	}//ColumnControl
}//PELMEDEX.Windows.Forms.FilterDataGridView
