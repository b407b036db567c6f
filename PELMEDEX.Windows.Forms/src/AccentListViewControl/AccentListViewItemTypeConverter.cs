/*
 * Lets the Windows Forms designer show an item as an expandable property, display it as a string,
 * and write it into generated code as a constructor call. The string form is "Text: x; Name: y",
 * and parsing splits on both separators and takes the text and name from fixed positions. Code
 * generation passes only Text, Name and a copy of the subitems to the three-argument constructor.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    /// <summary>
    /// Type converter for AccentListViewItems.
    /// </summary>
    internal class AccentListViewItemTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            else
                return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) || destinationType == typeof(string))
                return true;
            else
                return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Create an AccentListViewItem
                string text = (string)value;
                try
                {
                    // "Text: abc; Name: n" splits into "Text", " abc", " Name", " n", so positions
                    // 1 and 3 give the text and name with their leading spaces; any extra ';' or
                    // ':' in the text shifts these positions.
                    string[] values = text.Split(';', ':');
                    return new AccentListViewItem(values[1], values[3], new AccentListViewSubItem[0]);
                }
                catch
                {
                    // Input with fewer than four parts throws on the array access and produces an
                    // empty default item instead.
                    return new AccentListViewItem();
                }
            }
            else
                return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                AccentListViewItem item = (AccentListViewItem)value;
                return string.Format("Text: {0}; Name: {1}", item.Text, item.Name);
            }
            else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
            {
                AccentListViewItem item = (AccentListViewItem)value;                

                // Marking the descriptor complete tells the designer the constructor call alone
                // recreates the item; Tag and ToolTipText are not among the constructor arguments.
                System.Reflection.ConstructorInfo constructorInfo =
                    typeof(AccentListViewItem).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(AccentListViewSubItem[]) });
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                    constructorInfo, new object[] { item.Text, item.Name, item.SubItems.GetValues() }, true);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
