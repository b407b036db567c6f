/*
 * Splits an IPv4 address across four borderless text boxes with dot labels between them, one box
 * per part, and keeps no state beyond the boxes' text and Enabled flags. Each box's key-press
 * handler filters keys, checks the part against 0–255 through IsValid, and moves focus forward
 * when a part is finished with '.' or an accepted extra digit; in the second to fourth boxes,
 * backspace in an empty box moves back to the previous box. Every text change in any box goes
 * through IPChanged, which rebuilds the whole address through the Value getter and raises
 * ValueChanged. Value and ByteMask read and write the four boxes directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Represents a Windows Form control that handles the intricacies of IP Address input.
    /// </summary>
    /// <remarks>
    /// <para>Behavior:</para>
    /// <list>
    /// <item>Only allows to enter integer numbers from 0 to 255</item>
    /// <item>If you select a number and press "." - control moves to next IP Address byte which becomes selected</item>
    /// <item>If you write a "." in the beginning of empty IP Address byte control moves to next byte without adding a number</item>
    /// <item>If all 4 bytes are correctly filled, leaves focus</item>
    /// <item>Handles backspace correctly, removing all characters at the move byte and moving back to the previous one</item>
    /// </list>
    /// </remarks>
    public class IPTextBox : UserControl
    {
        // Fire this event when the value changes.
        public event ValueChangedDelegate ValueChanged;

        /// <summary>
        /// Invoked when the IP Address changes.
        /// </summary>
        /// <param name="address">The new IP Address</param>
        public delegate void ValueChangedDelegate(IPAddress address);

        /// <summary>
        /// Designer component container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The four boxes hold the address parts from left to right, and the three labels only draw
        /// the dots between them.
        /// </summary>
        private TextBox txtFirstByte;
        private Label label1;
        private Label label2;
        private TextBox txtSecondByte;
        private Label label3;
        private TextBox txtThirdByte;
        private TextBox txtFourthByte;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only for an explicit Dispose call, so the components are released
            // then and not when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call releases the control itself, including the child boxes and labels in
            // its Controls collection.
            base.Dispose(disposing);
        }

        #region Windows control designer generated code

        /// <summary>
        /// Controls are added from the fourth box back to the first. With left docking, this
        /// reverse order puts the first box at the left edge, matching the Location values. Each
        /// box's Text is set to "0" before its TextChanged handler is attached, so building the
        /// control raises no ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtFirstByte = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSecondByte = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtThirdByte = new System.Windows.Forms.TextBox();
            this.txtFourthByte = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtFirstByte
            // 
            this.txtFirstByte.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirstByte.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtFirstByte.Location = new System.Drawing.Point(0, 0);
            this.txtFirstByte.Multiline = true;
            this.txtFirstByte.Name = "txtFirstByte";
            this.txtFirstByte.Size = new System.Drawing.Size(21, 20);
            this.txtFirstByte.TabIndex = 0;
            this.txtFirstByte.Text = "0";
            this.txtFirstByte.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtFirstByte.TextChanged += new System.EventHandler(this.IPChanged);
            this.txtFirstByte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFirstByte_KeyPress);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(21, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(8, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = ".";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Location = new System.Drawing.Point(50, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(8, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = ".";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtSecondByte
            // 
            this.txtSecondByte.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSecondByte.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtSecondByte.Location = new System.Drawing.Point(29, 0);
            this.txtSecondByte.Multiline = true;
            this.txtSecondByte.Name = "txtSecondByte";
            this.txtSecondByte.Size = new System.Drawing.Size(21, 20);
            this.txtSecondByte.TabIndex = 2;
            this.txtSecondByte.Text = "0";
            this.txtSecondByte.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtSecondByte.TextChanged += new System.EventHandler(this.IPChanged);
            this.txtSecondByte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSecondByte_KeyPress);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Location = new System.Drawing.Point(79, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(8, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = ".";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtThirdByte
            // 
            this.txtThirdByte.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtThirdByte.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtThirdByte.Location = new System.Drawing.Point(58, 0);
            this.txtThirdByte.Multiline = true;
            this.txtThirdByte.Name = "txtThirdByte";
            this.txtThirdByte.Size = new System.Drawing.Size(21, 20);
            this.txtThirdByte.TabIndex = 4;
            this.txtThirdByte.Text = "0";
            this.txtThirdByte.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtThirdByte.TextChanged += new System.EventHandler(this.IPChanged);
            this.txtThirdByte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtThirdByte_KeyPress);
            // 
            // txtFourthByte
            // 
            this.txtFourthByte.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFourthByte.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtFourthByte.Location = new System.Drawing.Point(87, 0);
            this.txtFourthByte.Multiline = true;
            this.txtFourthByte.Name = "txtFourthByte";
            this.txtFourthByte.Size = new System.Drawing.Size(21, 20);
            this.txtFourthByte.TabIndex = 6;
            this.txtFourthByte.Text = "0";
            this.txtFourthByte.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtFourthByte.TextChanged += new System.EventHandler(this.IPChanged);
            this.txtFourthByte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFourthByte_KeyPress);
            // 
            // IPTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.txtFourthByte);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtThirdByte);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSecondByte);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFirstByte);
            this.Name = "IPTextBox";
            this.Size = new System.Drawing.Size(114, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public IPTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the status of the IP Address validation.
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        bool IsValid(string inString)
        {
            // int.TryParse must succeed and the number must lie in 0..255: "255" gives true, while
            // "256", "" and "1a" give false. The default integer style also accepts surrounding
            // whitespace and a leading sign, but the key filters never let a sign be typed.
            int i = 0;
            if (int.TryParse(inString, out i))
            {
                if (i >= 0 && i <= 255)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        #region Key Press Event Methods

        /// <summary>
        /// Only '.', digits and backspace (char 8) get through; every other key is marked handled
        /// and dropped. A '.' key is always handled, so no dot is ever stored in the box. It moves
        /// focus only when the box holds a valid part that is not fully selected; otherwise it
        /// selects the part for retyping. A digit on a box of two or more characters is checked by
        /// building the text the key would produce. For example, "25" with the caret at the end
        /// plus '5' gives "255", which is valid, so the digit is placed and focus moves on. Adding
        /// '6' instead gives "256", so the digit is dropped and the part is selected.
        /// </summary>
        private void txtFirstByte_KeyPress(object sender, KeyPressEventArgs e)
        {
            // check to see if the pressed key is valid in this context.
            if (e.KeyChar == '.' || char.IsDigit(e.KeyChar) || e.KeyChar == 8)
            {
                // if the key pressed was a period...
                if (e.KeyChar == '.')
                {
                    // make sure there is something in here and no text selected...
                    if (txtFirstByte.Text != "" && txtFirstByte.Text.Length != txtFirstByte.SelectionLength)
                    {
                        // so we don't have just a trailing period, validate and move to next field...
                        if (IsValid(txtFirstByte.Text) == true)
                        {
                            txtSecondByte.Focus();
                        }
                        else
                        {
                            txtFirstByte.SelectAll();
                        }
                    }
                    // and drop the pressed character.
                    e.Handled = true;
                }
                else
                {
                    // A lone 0 is the part's placeholder: the first digit typed replaces it.
                    if (e.KeyChar != 8 && txtFirstByte.Text == "0")
                        txtFirstByte.SelectAll();
                    // are there already two digits and we didn't press the back space
                    if (txtFirstByte.SelectionLength != txtFirstByte.Text.Length && txtFirstByte.Text.Length >= 2)
                    {
                        // remove the last digit and replace it with the new one.
                        if (e.KeyChar == 8)
                        {
                            // e.Handled stays false on this path, so the TextBox applies the
                            // backspace itself.
                            txtFirstByte.Text.Remove(txtFirstByte.Text.Length - 1, 1);
                        }
                        else
                        {
                            // Append the text and see if it should be moved to the next byte.
                            if (IsValid(txtFirstByte.Text.Remove(txtFirstByte.SelectionStart, txtFirstByte.SelectionLength).Insert(txtFirstByte.SelectionStart, e.KeyChar.ToString())) == false)
                            {
                                txtFirstByte.SelectAll();
                                e.Handled = true;
                            }
                            else
                            {
                                // The accepted third digit is placed here before focus moves on.
                                txtFirstByte.SelectedText = e.KeyChar.ToString();
                                e.Handled = true;
                                // Focus moves whenever the candidate is valid, not only at three
                                // digits. For example, "25" with the "5" selected plus '0' gives
                                // "20" and still moves on.
                                txtSecondByte.Focus();
                            }
                        }
                    }
                }
            }
            else
            {
                // Rejected keys are swallowed here so the TextBox never inserts them.
                e.Handled = true;
            }
        }

        /// <summary>
        /// This handler follows the same rules as the first box, with one addition: backspace in an
        /// empty box returns focus to the first box with the caret at its end.
        /// </summary>
        private void txtSecondByte_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.' || char.IsDigit(e.KeyChar) || e.KeyChar == 8)
            {
                if (e.KeyChar == '.')
                {
                    // An empty box ignores '.', so the user cannot skip past a blank second part.
                    if (txtSecondByte.Text != "" && txtSecondByte.Text.Length != txtSecondByte.SelectionLength)
                    {
                        // need to limit the values entered here to valid numbers...
                        if (IsValid(txtSecondByte.Text) == true)
                        {
                            txtThirdByte.Focus();
                        }
                        else
                        {
                            txtSecondByte.SelectAll();
                        }
                    }
                    e.Handled = true;
                }
                else
                {
                    // Selecting the lone "0" makes the SelectionLength equal the text length, so
                    // the check below is skipped and the TextBox's own typing replaces the "0".
                    // For example, "0" plus '7' gives "7".
                    if (e.KeyChar != 8 && txtSecondByte.Text == "0")
                        txtSecondByte.SelectAll();
                    // are there already two digits and we didn't press the back space
                    if (txtSecondByte.SelectionLength != txtSecondByte.Text.Length)
                    {
                        if (txtSecondByte.Text.Length >= 2)
                        {
                            if (e.KeyChar == 8)
                            {
                                txtSecondByte.Text.Remove(txtSecondByte.Text.Length - 1, 1);
                            }
                            else
                            {
                                if (IsValid(txtSecondByte.Text.Remove(txtSecondByte.SelectionStart, txtSecondByte.SelectionLength).Insert(txtSecondByte.SelectionStart, e.KeyChar.ToString())) == false)
                                {
                                    txtSecondByte.SelectAll();
                                    e.Handled = true;
                                }
                                else
                                {
                                    // The third digit is placed here before focus moves on.
                                    txtSecondByte.SelectedText = e.KeyChar.ToString();
                                    e.Handled = true;
                                    txtThirdByte.Focus();
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty box has SelectionLength 0 equal to its length 0, so an empty
                        // box always reaches this branch.
                        if (txtSecondByte.Text.Length == 0 && e.KeyChar == 8)
                        {
                            txtFirstByte.Focus();
                            // Placing the caret at the end lets further backspaces edit the
                            // previous part from its last digit.
                            txtFirstByte.SelectionStart = txtFirstByte.Text.Length;
                        }
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// This handler mirrors the second box, one position along: '.' or an accepted digit moves
        /// focus to the fourth box, and backspace in an empty box returns to the second.
        /// </summary>
        private void txtThirdByte_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.' || char.IsDigit(e.KeyChar) || e.KeyChar == 8)
            {
                if (e.KeyChar == '.')
                {
                    if (txtThirdByte.Text != "" && txtThirdByte.Text.Length != txtThirdByte.SelectionLength)
                    {
                        if (IsValid(txtThirdByte.Text) == true)
                        {
                            txtFourthByte.Focus();
                        }
                        else
                        {
                            txtThirdByte.SelectAll();
                        }
                    }
                    e.Handled = true;
                }
                else
                {
                    if (e.KeyChar != 8 && txtThirdByte.Text == "0")
                        txtThirdByte.SelectAll();
                    // are there already two digits and we didn't press the back space
                    if (txtThirdByte.SelectionLength != txtThirdByte.Text.Length)
                    {
                        if (txtThirdByte.Text.Length >= 2)
                        {
                            if (e.KeyChar == 8)
                            {
                                txtThirdByte.Text.Remove(txtThirdByte.Text.Length - 1, 1);
                            }
                            else
                            {
                                if (IsValid(txtThirdByte.Text.Remove(txtThirdByte.SelectionStart, txtThirdByte.SelectionLength).Insert(txtThirdByte.SelectionStart, e.KeyChar.ToString())) == false)
                                {
                                    txtThirdByte.SelectAll();
                                    e.Handled = true;
                                }
                                else
                                {
                                    txtThirdByte.SelectedText = e.KeyChar.ToString();
                                    e.Handled = true;
                                    txtFourthByte.Focus();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (txtThirdByte.Text.Length == 0 && e.KeyChar == 8)
                        {
                            // Focus goes back to the second box with the caret at the end of its
                            // text.
                            txtSecondByte.Focus();
                            txtSecondByte.SelectionStart = txtSecondByte.Text.Length;
                        }
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The last box accepts no '.', because it has no next part to move to.
        /// </summary>
        private void txtFourthByte_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || e.KeyChar == 8)
            {
                if (e.KeyChar != 8 && txtFourthByte.Text == "0")
                    txtFourthByte.SelectAll();
                // are there already two digits and we didn't press the back space
                if (txtFourthByte.SelectionLength != txtFourthByte.Text.Length)
                {
                    if (txtFourthByte.Text.Length >= 2)
                    {
                        if (e.KeyChar == 8)
                        {
                            txtFourthByte.Text.Remove(txtFourthByte.Text.Length - 1, 1);
                        }
                        else
                        {
                            // When the candidate is valid, the key is left unhandled, so the
                            // TextBox inserts the digit and focus stays here. When it is invalid,
                            // for example "25" plus '9', the digit is dropped and the part is
                            // selected.
                            if (IsValid(txtFourthByte.Text.Remove(txtFourthByte.SelectionStart, txtFourthByte.SelectionLength).Insert(txtFourthByte.SelectionStart, e.KeyChar.ToString())) == false)
                            {
                                txtFourthByte.SelectAll();
                                e.Handled = true;
                            }
                        }
                    }
                }
                else
                {
                    if (txtFourthByte.Text.Length == 0 && e.KeyChar == 8)
                    {
                        // Backspace in an empty last box returns focus to the third box with the
                        // caret at its end.
                        txtThirdByte.Focus();
                        txtThirdByte.SelectionStart = txtThirdByte.Text.Length;
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the IP Address for this IPTextBox.
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Value of the IP Address")]
        public IPAddress Value
        {
            // The address is rebuilt from the boxes on every read, so it always reflects their
            // current text.
            get
            {
                try
                {
                    // Text is trimmed because the boxes are multiline and could hold surrounding
                    // whitespace. Each part is read as a decimal number, so a leading zero does not
                    // make it octal.
                    return IPAddress.Parse(string.Format("{0}.{1}.{2}.{3}",
                                                      int.Parse(txtFirstByte.Text.Trim()),
                                                      int.Parse(txtSecondByte.Text.Trim()),
                                                      int.Parse(txtThirdByte.Text.Trim()),
                                                      int.Parse(txtFourthByte.Text.Trim())));
                }
                catch
                {
                    return IPAddress.Parse("0.0.0.0");
                }
            }
            // A null value is ignored and the boxes keep their current parts.
            set
            {
                // set the text of each according to the ip value
                if (value == null)
                {
                    return;
                }
                txtFirstByte.Text = value.GetAddressBytes()[0].ToString();
                txtSecondByte.Text = value.GetAddressBytes()[1].ToString();
                txtThirdByte.Text = value.GetAddressBytes()[2].ToString();
                txtFourthByte.Text = value.GetAddressBytes()[3].ToString();
            }
        }

        /// <summary>
        /// Represents the byte mask for the IP Address. Allows the disabling of individual bytes.
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Byte mask to enable/disable specific bytes of the IP Address")]
        [DefaultValue(new bool[] { true, true, true, true })]
        public bool[] ByteMask
        {
            // A new array is built on each read from the boxes' Enabled flags, so changing the
            // returned array does not affect the control.
            get
            {
                return new[]{txtFirstByte.Enabled,
                             txtSecondByte.Enabled,
                             txtThirdByte.Enabled,
                             txtFourthByte.Enabled};
            }
            // A null value is ignored.
            set
            {
                if (value == null)
                {
                    return;
                }
                // Only the leading boxes covered by the array are updated, and entries past the
                // fourth are ignored. For example, {true, false} enables the first box, disables
                // the second and leaves the third and fourth as they were.
                if (value.Length > 0)
                    txtFirstByte.Enabled = value[0];
                if (value.Length > 1)
                    txtSecondByte.Enabled = value[1];
                if (value.Length > 2)
                    txtThirdByte.Enabled = value[2];
                if (value.Length > 3)
                    txtFourthByte.Enabled = value[3];
            }
        }

        /// <summary>
        /// This handler is shared by the TextChanged events of all four boxes, so a change to any
        /// part reports the whole address.
        /// </summary>
        private void IPChanged(object sender, EventArgs e)
        {
            // The empty catch swallows any exception raised by a ValueChanged subscriber, so a
            // failing handler does not stop the typing.
            try
            {
                // Raise the IPChanged event using the delegate this control published.
                if (ValueChanged != null)
                {
                    ValueChanged(this.Value);
                }
            }
            catch
            {
            }
        }
    }
}
