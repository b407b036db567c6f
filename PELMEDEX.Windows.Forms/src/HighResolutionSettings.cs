using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PELMEDEX.Diagnostics;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.ResourcesCommon.Enumerated;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Manager class for high resolution requirements.
    /// </summary>
    public class HighResolutionSettings
    {
        #region Public

        /// <summary>
        /// Amount of logical width taken off by GetReducedWidth, multiplied by the horizontal scale
        /// factor before subtracting.
        /// </summary>
        private const int BASE_REDUCE_SIZE = 8;

        /// <summary>
        /// Logical edge lengths for the four ImageSize buckets. GetIcon and GetImage compare
        /// device-pixel sizes against these same values.
        /// </summary>
        private const int BASE_SMALL_IMAGE_SIZE = 16;
        private const int BASE_MEDIUM_IMAGE_SIZE = 24;
        private const int BASE_LARGE_IMAGE_SIZE = 32;
        private const int BASE_EXTRA_LARGE_IMAGE_SIZE = 48;

        /// <summary>
        /// Device-pixel sizes for each bucket, worked out once in the constructor. A display
        /// scaling change after construction is not picked up by this instance.
        /// </summary>
        private readonly Size _newSmallImageSize;
        private readonly Size _newMediumImageSize;
        private readonly Size _newLargeImageSize;
        private readonly Size _newExtraLargeImageSize;

        /// <summary>
        /// High resolution setting default constructor.
        /// </summary>
        public HighResolutionSettings()
        {
            // At a scale factor of 1.5, 16 becomes 24, 24 becomes 36, 32 becomes 48 and 48 becomes
            // 72.
            _newSmallImageSize = DpiHelper.LogicalToDeviceUnits(new Size(BASE_SMALL_IMAGE_SIZE, BASE_SMALL_IMAGE_SIZE));
            _newMediumImageSize = DpiHelper.LogicalToDeviceUnits(new Size(BASE_MEDIUM_IMAGE_SIZE, BASE_MEDIUM_IMAGE_SIZE));
            _newLargeImageSize = DpiHelper.LogicalToDeviceUnits(new Size(BASE_LARGE_IMAGE_SIZE, BASE_LARGE_IMAGE_SIZE));
            _newExtraLargeImageSize = DpiHelper.LogicalToDeviceUnits(new Size(BASE_EXTRA_LARGE_IMAGE_SIZE, BASE_EXTRA_LARGE_IMAGE_SIZE));
        }

        /// <summary>
        /// Gets the preferred image size for the dpi.
        /// </summary>
        /// <param name="imageSize"></param>
        /// <returns>Desired Image Size</returns>
        public Size GetPreferedImageSize(ImageSize imageSize)
        {
            // Every ImageSize value that is not listed here throws. A new enum member needs a case
            // here and in GetIcon and GetImage.
            switch (imageSize)
            {
                case ImageSize.Small:
                    // Returns a new Size built from the cached field rather than the field itself.
                    return new Size(_newSmallImageSize.Width, _newSmallImageSize.Height);
                case ImageSize.Medium:
                    return new Size(_newMediumImageSize.Width, _newMediumImageSize.Height);
                case ImageSize.Large:
                    return new Size(_newLargeImageSize.Width, _newLargeImageSize.Height);
                case ImageSize.ExtraLarge:
                    return new Size(_newExtraLargeImageSize.Width, _newExtraLargeImageSize.Height);
                default:
                    throw new ArgumentOutOfRangeException("imageSize");
            }
        }

        /// <summary>
        /// The returned bitmap is a new image at the device-pixel size for the bucket.
        /// </summary>
        public Image ScaleImage(Image image, ImageSize imageSize)
        {
            Size preferedImageSize = GetPreferedImageSize(imageSize); // Width and Height will be either logical or physical
            return DpiHelper.CreateResizedBitmap(image, preferedImageSize);
        }

        public Image ScaleImage(Image image, Size size)
        {
            return DpiHelper.CreateResizedBitmap(image, size);
        }

        /// <summary>
        /// Determines if DPI scaling is currently required.
        /// </summary>
        public bool IsHighDpi
        {
            get { return DpiHelper.IsScalingRequired; }
        }

        /// <summary>
        /// Gets the scale factor.
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                // dpiX and dpiY should return the same
                return DpiHelper.LogicalToDeviceUnitsScalingFactorX;
            }
        }

        /// <summary>
        /// Gets a scaled image to the preferred size.
        /// </summary>
        /// <param name="scalor"></param>
        /// <returns></returns>
        public double Scale(int scalor)
        {
            // The result is not rounded. Callers that need whole pixels must round it themselves,
            // as ToolStripHighDpiRenderer does.
            return DpiHelper.LogicalToDeviceUnitsX(scalor);
        }

        /// <summary>
        /// Converts the device independent unit sent in to pixel/physical representation.
        /// </summary>
        /// <param name="dip"></param>
        /// <returns></returns>
        public int ConvertDipToPixels(int dip)
        {
            // Rounds to the nearest whole pixel. For example, 5 at a factor of 1.25 gives 6.25,
            // which becomes 6.
            return (int)Math.Round(DpiHelper.LogicalToDeviceUnitsX(dip));
        }

        /// <summary>
        /// Converts pixels/physical to device independent unit.
        /// </summary>
        /// <param name="px"></param>
        /// <returns></returns>
        public int ConvertPixelsToDip(int px)
        {
            // Rounding in both directions means a value can come back changed after converting to
            // pixels and back. For example, 3 at a factor of 1.5 gives 4.5, rounded to 4; 4
            // divided by 1.5 is about 2.67, rounded to 3.
            return (int)Math.Round(DpiHelper.DeviceToLogicalUnitsX(px));
        }

        /// <summary>
        /// Gets a padding with the right scaled according to the system's DPI
        /// Useful for converting right aligned buttons that also have to deal
        /// with horizontal scroll bars on the contained panel.
        /// </summary>
        /// <param name="margin"></param>
        /// <returns></returns>
        public Padding GetScaledRightMargin(Padding margin)
        {
            // Only the right side is scaled; left, top and bottom pass through unchanged.
            double right = DpiHelper.LogicalToDeviceUnitsScalingFactorX * margin.Right;
            // AwayFromZero makes a midpoint such as 7.5 become 8, where Math.Round's default
            // banker's rounding would give 8 for 7.5 but 6 for 6.5.
            int scaledRight = (int)Math.Round(right, MidpointRounding.AwayFromZero);
            Padding scaledPadding = new Padding(margin.Left, margin.Top, scaledRight, margin.Bottom);
            return scaledPadding;
        }

        /// <summary>
        /// Gets a padding with the margins scaled according to the system's DPI
        /// </summary>
        /// <param name="margin"></param>
        /// <returns></returns>
        public Padding GetScaledMargins(Padding margin)
        {
            // Left and right use the X factor, top and bottom the Y factor. Each side is rounded
            // on its own, so a 5/5 margin at a factor of 1.5 becomes 8/8 (7.5 rounded away from
            // zero).
            double right = DpiHelper.LogicalToDeviceUnitsScalingFactorX * margin.Right;
            double left = DpiHelper.LogicalToDeviceUnitsScalingFactorX * margin.Left;
            double top = DpiHelper.LogicalToDeviceUnitsScalingFactorY * margin.Top;
            double bottom = DpiHelper.LogicalToDeviceUnitsScalingFactorY * margin.Bottom;
            int scaledRight = (int)Math.Round(right, MidpointRounding.AwayFromZero);
            int scaledLeft = (int)Math.Round(left, MidpointRounding.AwayFromZero);
            int scaledTop = (int)Math.Round(top, MidpointRounding.AwayFromZero);
            int scaledBottom = (int)Math.Round(bottom, MidpointRounding.AwayFromZero);
            Padding scaledPadding = new Padding(scaledLeft, scaledTop, scaledRight, scaledBottom);
            return scaledPadding;
        }

        /// <summary>
        /// Subtracts the scaled 8 after truncating, not rounding. At a factor of 1.75, 14 is taken
        /// off; the result can go negative for a small width.
        /// </summary>
        public int GetReducedWidth(int width)
        {
            // Subtract 8 from original width (used for icon images)
            return width - (int)(DpiHelper.LogicalToDeviceUnitsScalingFactorX * BASE_REDUCE_SIZE);
        }

        /// <summary>
        /// Gets the correct sized Icon from the provided Icon based on the system's DPI.
        /// </summary>
        /// <param name="icon">The desktop Icon or the source Icon to be scaled</param>
        /// <returns>The sized Icon to use</returns>
        public Icon GetScaledIndicatorIcon(Icon icon)
        {
            // The factor is rounded to a whole number before multiplying, so the icon size only
            // moves in steps of 16. Factors 1.25 gives 16, 1.5 gives 32, 2.0 gives 32 and 2.5
            // gives 48.
            int x = (int)(Math.Round(DpiHelper.LogicalToDeviceUnitsScalingFactorX)) * BASE_SMALL_IMAGE_SIZE;
            int y = (int)(Math.Round(DpiHelper.LogicalToDeviceUnitsScalingFactorY)) * BASE_SMALL_IMAGE_SIZE;
            Size newSize = new Size(x, y);

            return DpiHelper.ScaleIconToSize(icon, newSize);
        }

        /// <summary>
        /// Gets the system scaled Icon for the requested image size.
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public Icon ScaleIcon(Icon icon, ImageSize size)
        {
            // Unlike GetScaledIndicatorIcon, this uses the exact scaled bucket size, for example
            // 24 for Small at a factor of 1.5.
            Size s = GetPreferedImageSize(size);
            return DpiHelper.ScaleIconToSize(icon, s);
        }

        /// <summary>
        /// Scales an original (normal DPI) point for high DPI.
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public Point GetScaledPoint(Point original)
        {
            // NOTE: If WindowsFormsIntegration assembly is utilized and scaled by 1.5,
            // in relation to the container dimensions, that will force a scale of 1.44.
            // Using LogicalToDeviceUnits will auto-scale back to 1.5, but that also causes
            // us to lose our instantiated 1.44 factor.
            return new Point(
                (int)(Math.Round(original.X * DpiHelper.LogicalToDeviceUnitsScalingFactorX)),
                (int)(Math.Round(original.Y * DpiHelper.LogicalToDeviceUnitsScalingFactorY)));
        }

        /// <summary>
        /// Scales an original (normal DPI) size for high DPI.
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public Size GetScaledSize(Size original)
        {
            // NOTE: If WindowsFormsIntegration assembly is utilized and scaled by 1.5,
            // in relation to the container dimensions, that will force a scale of 1.44.
            // Using LogicalToDeviceUnits will auto-scale back to 1.5, but that also causes
            // us to lose our instantiated 1.44 factor.
            return DpiHelper.LogicalToDeviceUnits(original);
        }

        /// <summary>
        /// Gets the correct icon based on the high resolution status of the machine.
        /// </summary>
        /// <param name="imageContainer"></param>
        /// <param name="requestedSize"></param>
        /// <returns></returns>
        public Icon GetIcon(IImageContainer imageContainer, ImageSize requestedSize)
        {
            Size imageSizeMap;

            // Same mapping as GetPreferedImageSize but throws InvalidEnumArgumentException, so
            // callers see a different exception type for a bad value.
            switch (requestedSize)
            {
                case ImageSize.Small:
                    imageSizeMap = _newSmallImageSize;
                    break;

                case ImageSize.Medium:
                    imageSizeMap = _newMediumImageSize;
                    break;

                case ImageSize.Large:
                    imageSizeMap = _newLargeImageSize;
                    break;

                case ImageSize.ExtraLarge:
                    imageSizeMap = _newExtraLargeImageSize;
                    break;

                default:
                    throw new InvalidEnumArgumentException();
            }

            // We have to use our mapped image size for comparisons here because the DpiHelper's logic gets confused with the responsibilities of the HighResolutionSettings class
            if (imageSizeMap.Width <= BASE_SMALL_IMAGE_SIZE)
            {
                return imageContainer.Icon16;
            }

            if (imageSizeMap.Width <= BASE_MEDIUM_IMAGE_SIZE)
            {
                return imageContainer.Icon24;
            }

            if (imageSizeMap.Width <= BASE_LARGE_IMAGE_SIZE)
            {
                return imageContainer.Icon32;
            }

            return imageContainer.Icon48;
        }

        /// <summary>
        /// Gets the correct image based on the high resolution status of the machine.
        /// </summary>
        /// <param name="imageContainer"></param>
        /// <param name="requestedSize"></param>
        /// <returns></returns>
        public Image GetImage(IImageContainer imageContainer, ImageSize requestedSize)
        {
            Size imageSizeMap;

            switch (requestedSize)
            {
                case ImageSize.Small:
                    imageSizeMap = _newSmallImageSize;
                    break;

                case ImageSize.Medium:
                    imageSizeMap = _newMediumImageSize;
                    break;

                case ImageSize.Large:
                    imageSizeMap = _newLargeImageSize;
                    break;

                case ImageSize.ExtraLarge:
                    imageSizeMap = _newExtraLargeImageSize;
                    break;

                default:
                    throw new InvalidEnumArgumentException();
            }

            // Throws if the container's Icon is null, even when a prepared image would otherwise
            // be returned.
            int iconWidth = imageContainer.Icon.Width;

            // Use a prepared image when one exists at exactly the mapped size
            if (imageSizeMap.Width == BASE_SMALL_IMAGE_SIZE && iconWidth >= BASE_SMALL_IMAGE_SIZE)
            {
                return imageContainer.Image16;
            }

            if (imageSizeMap.Width == BASE_MEDIUM_IMAGE_SIZE && iconWidth >= BASE_MEDIUM_IMAGE_SIZE)
            {
                return imageContainer.Image24;
            }

            if (imageSizeMap.Width == BASE_LARGE_IMAGE_SIZE && iconWidth >= BASE_LARGE_IMAGE_SIZE)
            {
                return imageContainer.Image32;
            }

            if (imageSizeMap.Width == BASE_EXTRA_LARGE_IMAGE_SIZE && iconWidth >= BASE_EXTRA_LARGE_IMAGE_SIZE)
            {
                return imageContainer.Image48;
            }

            // Then we just simply resize it
            return DpiHelper.CreateResizedBitmap(imageContainer.Image, imageSizeMap);
        }

        /// <summary>
        /// Applies the DPI for a single control without looking at children... auto-sizing handles everything else.
        /// </summary>
        /// <param name="control"></param>
        public void ApplyScaleFactor(Control control)
        {
            // Each call multiplies the current values again. Calling it twice on the same control
            // scales by the factor squared.
            control.Location = GetScaledPoint(control.Location);
            control.Size = GetScaledSize(control.Size);
            control.Margin = GetScaledMargins(control.Margin);
            // Padding is scaled with the same per-side rounding as Margin.
            control.Padding = GetScaledMargins(control.Padding);
        }

        /// <summary>
        /// Applies the DPI for a control that doesn't auto-size... used for forms that have minimum sizes mostly.
        /// </summary>
        /// <param name="control"></param>
        public void ApplyScaleFactorRecursive(Control control)
        {
            // Make sure we scale the parent relative to its parent 
            ApplyScaleFactor(control);

            // Now recurisively call to apply scaling to any children that 
            // need it.
            if (control.Controls.Count > 0)
            {
                // Children are scaled after their parent, using their own logical location
                // relative to the parent.
                foreach (Control childControl in control.Controls)
                {
                    ApplyScaleFactorRecursive(childControl);
                }
            }
        }

        /// <summary>
        /// Increases the width of a combo-box based on the longest entry.
        /// Also adjusts the drop down width to match.
        /// </summary>
        /// <param name="cb"></param>
        public void ScaleToContents(ComboBox cb)
        {
            // Max throws on an empty item list, and a null item throws on ToString. The scroll bar
            // width is added so the widest entry is not hidden behind it.
            int width = cb.Items.Cast<object>().Select(t => TextRenderer.MeasureText(t.ToString(), cb.Font).Width).Max()
                        + SystemInformation.VerticalScrollBarWidth;
            cb.Width = width;
            // The drop-down list gets the same width as the box.
            cb.DropDownWidth = width;
        }

        /// <summary>
        /// Swaps the positions of the specified controls in their parent TableLayoutPanels, as identified by their variable names.  See remarks for more information.
        /// </summary>
        /// <param name="parentObject">The instance of the object that contain the controls identified by swaps.  This should always be 'this' form/panel/user control.</param>
        /// <param name="swaps">The control swaps to be made, as delineated by strings in the format 'control_varname1,control_varname2|control_neighbor_varname1,control_neighbor_varname2...'</param>
        /// <remarks>
        /// This method can be used to temporarily swap user control positions to take into account higher system DPI setting.  It can move controls in their
        /// parent TableLayoutPanel without loss of docking or anchoring data.  Neighboring controls in the source control's layout row can also be moved with 
        /// the source control, by specifying the neighbors in the swap data.
        /// Swap strings are '|' delineated, containing comma-separated lists of TableLayoutPanel children variable names. The first specified child will be moved to
        /// the position of the second specified child.  All remaining neighbors specified will also be shifted over by one position in the table layout row (e.g., 
        /// The second specified child and all remaining controls will be shifted 'up one' from their current positions in the TableLayoutPanel).  All controls
        /// and neighbors specified in the swap string must belong to the same TableLayoutPanel for a correct overlay positioning.
        /// Source controls in a swap with the same name (e.g., label1) will cause problems when the layout has already been adjusted for their name.
        /// </remarks>
        /// <example>
        /// 'This swap causes all label-and-textbox pairs to be swapped into position, creating a cascading effect at high DPI:'
        /// HighResDpiSettings.SwapTableLayoutControlPositions(this, "labelServerName,tbServerName|labelPort,tbPort|labelInterfaceId,tbInterfaceId");
        /// </example>
        public void SwapTableLayoutControlPositions(object parentObject, string swaps)
        {
            using (TraceTopics.PELMEDEXWindowsForms.scope())
            {
                // Strings made only of separators and whitespace count as empty. The character
                // class also treats '|' as a literal here.
                if (string.IsNullOrEmpty(swaps) || Regex.IsMatch(swaps, @"^[\s|,]+$"))
                {
                    TraceTopics.PELMEDEXWindowsForms.status("No table layout position swaps were specified.  Returning.");
                    return;
                }

                TraceTopics.PELMEDEXWindowsForms.status("Processing control swaps for table layout positions:({})", swaps);

                var swappedRows = new List<Swap>();
                var swappedColumns = new List<Swap>();

                // Swaps run in order, and each later swap sees the layout left by the earlier
                // ones.
                foreach (var controlSet in swaps.Split('|'))
                {
                    var controlNames = controlSet.Split(',');
                    // A set needs at least a source and a target. A set with a single name is
                    // logged and skipped.
                    if (controlNames.Length < 2)
                    {
                        TraceTopics.PELMEDEXWindowsForms.error("Invalid swap:({}).  Each table layout position swap should be formatted like \"_control1,_control2,_control2neighbor1,_control2neighbor2\". Ignoring.", controlSet);
                        continue;
                    }

                    var controlList = new List<Control>();
                    try
                    {
                        foreach (var name in controlNames)
                        {
                            // Looks up non-public instance fields on the exact runtime type. If no
                            // such field exists, the null field throws into the catch below, and
                            // the whole set is skipped.
                            var field = parentObject.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                            controlList.Add((Control)field.GetValue(parentObject));
                        }
                    }
                    catch (Exception ex)
                    {
                        if (TraceTopics.PELMEDEXWindowsForms.should_trace(I3Trace.TraceLevel_Error))
                        {
                            TraceTopics.PELMEDEXWindowsForms.exception(ex,
                                                                   "Table layout position swap contains an invalid control name: ({}).  Ignoring.",
                                                                   I3Trace.format_collection(controlNames));
                        }
                        continue;
                    }

                    // Parents are read before anything moves. panels[i] is kept paired with
                    // controls[i] because SwapControls removes each control from its own panel.
                    var panels = controlList.Select(c => c.Parent as TableLayoutPanel).ToList();
                    if (panels.Any(p => p == null))
                    {
                        if (TraceTopics.PELMEDEXWindowsForms.should_trace(I3Trace.TraceLevel_Error))
                        {
                            TraceTopics.PELMEDEXWindowsForms.error("The parents of all specified controls: ({}) must be TableLayoutPanels. Ignoring.", I3Trace.format_collection(controlNames));
                        }
                        continue;
                    }
                    // Only the target and the neighbours must share a panel. The source at index 0
                    // may sit in a different panel.
                    if (panels.Skip(2).Any(p => p != panels[1]))
                    {
                        if (TraceTopics.PELMEDEXWindowsForms.should_trace(I3Trace.TraceLevel_Error))
                        {
                            TraceTopics.PELMEDEXWindowsForms.error("Invalid swap:({}) The control 2:({}) and all the following neighbor controls must be in the same Table Layout Panel.", I3Trace.format_collection(controlNames), controlNames[1]);
                        }
                        continue;
                    }

                    try
                    {
                        // A failure part-way can leave the controls already removed or moved, and
                        // the remaining sets still run.
                        SwapControls(controlList, panels, swappedRows, swappedColumns);
                    }
                    catch (Exception ex)
                    {
                        if (TraceTopics.PELMEDEXWindowsForms.should_trace(I3Trace.TraceLevel_Error))
                        {
                            TraceTopics.PELMEDEXWindowsForms.exception(ex,
                                "An exception occurred while attempting to swap controls:({}) Continuing with next override.",
                                I3Trace.format_collection(controlNames));
                        }
                        continue;
                    }

                    if (TraceTopics.PELMEDEXWindowsForms.should_trace(I3Trace.TraceLevel_VerboseNote))
                    {
                        TraceTopics.PELMEDEXWindowsForms.verbose("Successfully swapped controls:({})", I3Trace.format_collection(controlNames));
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the first control with other controls recursively by their positions in the TableLayoutPanel.
        /// </summary>
        /// <param name="controls">List of controls, first item being the one to move over and following items being neighbor controls that will shift over by one position.</param>
        /// <param name="panels">List of TableLayoutPanels that the given controls belong to.  This will usually be the same panel for all given controls.</param>
        /// <param name="swappedRows"></param>
        /// <param name="swappedColumns"></param>
        private void SwapControls(IList<Control> controls, IList<TableLayoutPanel> panels, ICollection<Swap> swappedRows, ICollection<Swap> swappedColumns)
        {
            // Note: This function will swap not only the first control with the second, but also move all controls between the two positions over by one and
            // wrap around to the end if necessary.  However, the caller of this function should not give us any neighbors between the first control and the 
            // position to which we are trying to move it, so this situation doesn't really apply here.

            var tempControl = new Control { Size = controls[0].Size, Dock = controls[0].Dock, Anchor = controls[0].Anchor };
            // Index 0 is the target's cell and the source's new home. Index 1 is the source's old
            // cell, where the target goes.
            var newControlPositions = new List<TableLayoutPanelCellPosition> { panels[1].GetCellPosition(controls[1]), panels[0].GetCellPosition(controls[0]) };

            // Calculate the neighbor positions based on the control to be swapped if they are at the same Row in the second panel (e.g., swapping two labels
            // with two neighbors).  If they are in separate rows, then we want to preserve their original positions - the primary control will move into
            // place of the secondary control but not displace anything.
            for (var i = 1; i < controls.Count - 1; i++)
            {
                // Neighbours fill the cells right of the source's old cell on its row. For
                // example, if the source was at column 0, row 2, neighbour i goes to column i, row
                // 2.
                newControlPositions.Add(new TableLayoutPanelCellPosition(newControlPositions[1].Column + i, newControlPositions[1].Row));
            }

            // Swap orders its two indices, so swapping row 3 with row 5 and row 5 with row 3
            // compare equal. Each pair of styles is then exchanged only once across the whole
            // call.
            var rowSwap = new Swap(newControlPositions[0].Row, panels[0], newControlPositions[1].Row, panels[1]);
            var columnSwap = new Swap(newControlPositions[0].Column, panels[0], newControlPositions[1].Column, panels[1]);

            // swap the row and column sizes so that the white space and # of rows/columns are maintained after the swap.
            // A swap that isn't necessary or was already made is skipped.
            if (rowSwap.Index0 != rowSwap.Index1 && !swappedRows.Contains(rowSwap))
            {
                // The RowStyles read through LayoutSettings are copied into new objects before
                // being put in place. That way each panel's collection holds its own instance, not
                // one shared with the other cell.
                var controlRow = panels[1].LayoutSettings.RowStyles[rowSwap.Index0];
                controlRow = new RowStyle(controlRow.SizeType, controlRow.Height);
                var labelRow = panels[0].LayoutSettings.RowStyles[rowSwap.Index1];
                labelRow = new RowStyle(labelRow.SizeType, labelRow.Height);

                panels[1].RowStyles[rowSwap.Index0] = labelRow;
                panels[0].RowStyles[rowSwap.Index1] = controlRow;
                swappedRows.Add(rowSwap);
            }

            // same as above, but with column sizes
            if (columnSwap.Index0 != columnSwap.Index1 && !swappedColumns.Contains(columnSwap))
            {
                var controlCol = panels[1].LayoutSettings.ColumnStyles[columnSwap.Index0];
                controlCol = new ColumnStyle(controlCol.SizeType, controlCol.Width);
                var labelCol = panels[0].LayoutSettings.ColumnStyles[columnSwap.Index1];
                labelCol = new ColumnStyle(labelCol.SizeType, labelCol.Width);

                panels[1].ColumnStyles[columnSwap.Index0] = labelCol;
                panels[0].ColumnStyles[columnSwap.Index1] = controlCol;
                swappedColumns.Add(columnSwap);
            }

            // The span is read before the source is removed and applied again after it is re-added
            // in the target panel.
            var controlColSpan = panels[0].GetColumnSpan(controls[0]);

            for (var i = 0; i < controls.Count; i++)
            {
                // Every control is removed before any is re-added, so no Add lands in a cell that
                // is still filled.
                panels[i].Controls.Remove(controls[i]);
            }

            panels[1].Controls.Add(controls[0], newControlPositions[0].Column, newControlPositions[0].Row);
            // The source takes the target's Dock, Location and Anchor, so it lines up the way the
            // target did.
            CopyControlProperties(controls[1], controls[0]);

            panels[1].SetColumnSpan(controls[0], controlColSpan);

            for (var i = 1; i < controls.Count; i++)
            {
                // The target and neighbours go into panels[0], the source's original panel.
                panels[0].Controls.Add(controls[i], newControlPositions[i].Column, newControlPositions[i].Row);
                CopyControlProperties(tempControl, controls[i]);
            }
        }

        /// <summary>
        /// Copy a subset of control properties from a source to a destination
        /// </summary>
        /// <param name="sourceControl">Control to retrieve values from</param>
        /// <param name="destinationControl">Control to copy values to</param>
        private void CopyControlProperties(Control sourceControl, Control destinationControl)
        {
            destinationControl.Dock = sourceControl.Dock;
            destinationControl.Location = sourceControl.Location;
            destinationControl.Anchor = sourceControl.Anchor;
        }

        /// <summary>
        /// Determines the Index of everything when swapping two controls in a TableLayout.
        /// </summary>
        private class Swap : IEquatable<Swap>
        {
            /// <summary>
            /// The indices are kept in ascending order, with the parents reordered to match, so the
            /// direction of a swap does not affect equality or the hash.
            /// </summary>
            public Swap(int index0, TableLayoutPanel parent0, int index1, TableLayoutPanel parent1)
            {
                if (index0 <= index1)
                {
                    Index0 = index0;
                    Index1 = index1;
                    Parent0 = parent0;
                    Parent1 = parent1;
                }
                else
                {
                    Index0 = index1;
                    Index1 = index0;
                    Parent0 = parent1;
                    Parent1 = parent0;
                }
            }

            /// <summary>
            /// Equality and the hash read these properties. Changing them after a Swap is stored in
            /// a list would stop Contains from finding it.
            /// </summary>
            public int Index0 { get; set; }
            public int Index1 { get; set; }
            public TableLayoutPanel Parent0 { get; set; }
            public TableLayoutPanel Parent1 { get; set; }

            public bool Equals(Swap other)
            {
                if (ReferenceEquals(null, other))
                {
                    return false;
                }
                if (ReferenceEquals(this, other))
                {
                    return true;
                }
                return Index0 == other.Index0 && Index1 == other.Index1 && Equals(Parent0, other.Parent0) && Equals(Parent1, other.Parent1);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                {
                    return false;
                }
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                if (obj.GetType() != GetType())
                {
                    return false;
                }
                return Equals((Swap)obj);
            }

            /// <summary>
            /// 397 is a prime multiplier that spreads the four fields. unchecked lets the products
            /// wrap around instead of throwing on overflow.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int hashCode = Index0;
                    hashCode = (hashCode * 397) ^ Index1;
                    hashCode = (hashCode * 397) ^ (Parent0 != null ? Parent0.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (Parent1 != null ? Parent1.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

        #endregion Public
    }
}
