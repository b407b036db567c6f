/*
 * A combo box that widens its drop-down list, each time the list opens, to fit the widest item's
 * text, plus a scroll bar when one will appear. OnDropDown calls ResizeDropDownToFitText, which
 * measures each item in the control's Font, reading the DisplayMember property by reflection when
 * one is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using TracerHelper;

namespace PELMEDEX.Windows.Forms
{
    public class AutoSizeDropDownComboBox : ComboBox
    {
        public AutoSizeDropDownComboBox()
        {
        }

        protected override void OnDropDown(EventArgs e)
        {
            // Widths are measured as plain text in the control's Font, which only matches items
            // drawn by the system. Resizing is skipped in an owner-draw mode.
            if (DrawMode != DrawMode.Normal)
            {
                base.OnDropDown(e);
                return;
            }

            // With no items, DropDownWidth keeps its current value. Resizing happens before
            // base.OnDropDown raises DropDown, so the new width is already in place when the list
            // opens.
            if (Items.Count > 0)
            {
                ResizeDropDownToFitText();
            }

            base.OnDropDown(e);
        }

        public void ResizeDropDownToFitText()
        {
            int maximumWidth = 0;

            int verticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;

            using (Graphics g = this.CreateGraphics())
            {
                foreach (object item in this.Items)
                {
                    string measureText = string.Empty;

                    if (!string.IsNullOrEmpty(this.DisplayMember))
                    {
                        try
                        {
                            // If the item has no public property by that name, GetValue on the
                            // null result throws. The exception is traced and measureText stays
                            // empty, so that item counts as zero width.
                            PropertyInfo property = item.GetType().GetProperty(this.DisplayMember);
                            measureText = property.GetValue(item, null) as string;
                        }
                        catch (Exception ex) { TraceTopics.PELMEDEXWindowsForms.exception(ex, "Error in ResizeDropDownToFitText()"); }

                        // A property value that is null or not a string falls back to the item's
                        // ToString().
                        if (measureText == null)
                        {
                            measureText = item.ToString();
                        }
                    }
                    else
                    {
                        measureText = item.ToString();
                    }

                    // The cast drops the fraction, so a measured 120.7 becomes 120.
                    int width = (int)g.MeasureString(measureText, this.Font).Width;

                    if (width > maximumWidth)
                    {
                        maximumWidth = width;
                    }
                }
            }

            // A scroll bar shows only when there are more items than MaxDropDownItems. For
            // example, a widest item of 150 pixels with 10 items, MaxDropDownItems of 8 and a
            // 17-pixel scroll bar gives a width of 167.
            if (Items.Count <= this.MaxDropDownItems)
            {
                verticalScrollBarWidth = 0;
            }

            this.DropDownWidth = maximumWidth + verticalScrollBarWidth;
        }
    }
}
