/*
 * Implements a collapsible Windows Forms panel made of a clickable header strip above a content
 * panel, with optional rounded borders, drag-to-move and auto-collapse. InitializePanel builds
 * both child panels, the cached fonts, arrow bitmaps and outline paths, then wires header mouse
 * events and content hover events. A left click on the header calls SwitchStatus, which starts
 * PerformAnimation on a background delegate thread. That thread blocks on an AutoResetEvent while
 * a System.Timers.Timer, marshalled to the UI thread, shrinks or grows the panel by fixed steps
 * and shifts the child controls. When the last step signals the event, the async callback records
 * the final state, refreshes and raises StatusChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using Timer = System.Timers.Timer;
using WinForms = System.Windows.Forms;
using System.Threading;
using PELMEDEX.Diagnostics;
using System.Drawing.Imaging;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Represents a DropDownPanel that can be expanded or collapsed.
    /// It can be used for many purposes, for example like an informative panel.
    /// </summary>
    public class DropDownPanel : FlickerFreePanel
    {
        #region State Enum

        /// <summary>
        /// Used to represent the state of the DropDownPanel.
        /// </summary>
        private enum AnimationState
        {
            /// <summary>
            /// Collapsing and Expanding are transient states held while an animation runs;
            /// SwitchStatus ignores clicks during them, and header painting treats Expanding like
            /// Expanded.
            /// </summary>
            Collapsing,
            Collapsed,
            Expanding,
            Expanded
        }

        #endregion

        #region Constants
        
        /// <summary>
        /// HeaderHeight rejects values outside the 16 to 48 range these two bound.
        /// </summary>
        private const int PanelHeaderMinimumHeight = 16;
        private const int PanelHeaderMaximumHeight = 48;
        private const int PanelHeaderDefaultHeight = 20;
        /// <summary>
        /// Size of the arrow bitmaps drawn on the right edge of the header.
        /// </summary>
        private const int PanelHeaderBitmapWidth = 12;
        private const int PanelHeaderBitmapHeight = 12;
        private const int PanelHeaderBitmapWidthMargin = 6;
        /// <summary>
        /// Vertical offset subtracted from half the header height to place the arrow when the panel
        /// is Expanded; with a 20 pixel header the arrow top lands at 10 - 7 = 3.
        /// </summary>
        private const int PanelHeaderBitmapExpandedHeightMargin = 7;
        private const int PanelHeaderBitmapHeightMargin = 5;
        private const float PanelHeaderArrowBitmapXPosition = 0.5f;
        private const float PanelHeaderArrowBitmapYPosition = 0.5f;
        private const int PanelHeaderArrowBitmapWidth = 11;
        private const int PanelHeaderArrowBitmapHeight = 11;
        private const int PanelHeaderArrowFontSize = 16;
        private const int PanelHeaderTextWidthMargin = 6;
        private const int PanelHeaderTextHeightMargin = 4;
        private const int PanelDefaultHeight = 140;
        private const int PanelDefaultWidth = 350;
        /// <summary>
        /// The rounded paths draw straight edges this far in from each corner, half of the 10 pixel
        /// arc box, so lines meet the arcs.
        /// </summary>
        private const int PanelRoundedBorderArcMargin = 5;
        private const int PanelLineMargin = 1;
        private const int PanelLineStartXPosition = 0;
        private const int PanelLineStartYPosition = 0;
        private const int PanelArcStartXPosition = 0;
        private const int PanelArcStartYPosition = 0;
        private const int PanelArcWidth = 10;
        private const int PanelArcHeight = 10;
        private const int PanelArcSweepAngle = 90;
        private const int PanelArcTopRightStartAngle = -90;
        private const int PanelArcBottomRightStartAngle = 0;
        private const int PanelArcBottomLeftStartAngle = 90;
        private const int PanelArcTopLeftStartAngle = 180;
        /// <summary>
        /// Pixels the panel height changes on each animation tick; also used as the width reserved
        /// to the right of the header text.
        /// </summary>
        private const int PanelAnimationHeightOffset = 24;
        private const int PanelPenWidth = 1;
        /// <summary>
        /// Shared factor: doubles the content margin to get the content width, doubles the step
        /// delay to get the timer interval, and sets the minimum height (twice the header) for
        /// painting the content frame.
        /// </summary>
        private const int PanelAnimationMultiplier = 2;
        /// <summary>
        /// Gap between the content panel and the outer edges; with the default 350x140 size and a
        /// 20 pixel header the content is 346 wide and 118 high.
        /// </summary>
        private const int PanelContentMargin = 2;

        #endregion

        #region Events

        /// <summary>
        /// Event handler for moving.
        /// </summary>
        public event EventHandler<DropDownPanelEventArgs> Moving;

        /// <summary>
        /// Event handler for when there is a status change.
        /// </summary>
        public event EventHandler<DropDownPanelEventArgs> StatusChanged;
        
        #endregion

        #region Fields

        private bool _DrawRoundedCorners = true;
        /// <summary>
        /// Milliseconds before auto-collapse; any value of zero or below leaves no auto-collapse
        /// timer.
        /// </summary>
        private int _AutoCollapseDelay = -1;
        private string _HeaderText = Resources.PanelHeaderText;
        private Font _HeaderFont = Control.DefaultFont;
        private Color _ContentAreaColor = SystemColors.MenuBar;
        private Color _ArrowColor = SystemColors.ControlDarkDark;
        private Color _HeaderMouseOverColor = Color.CornflowerBlue;
        private Color _HeaderTextMouseOverColor = SystemColors.Window;
        private Color _HeaderColor = SystemColors.GradientActiveCaption;
        private AnimationSpeed _AnimationSpeed = AnimationSpeed.Fast;
        /// <summary>
        /// Starts Expanded, so the first SwitchStatus collapses, which is when the child list and
        /// their positions are captured.
        /// </summary>
        private AnimationState _AnimationState = AnimationState.Expanded;
        private ToolTip _HeaderToolTip;
        private FlickerFreePanel _PanelHeader;
        private Panel _PanelContent;
        private ContextMenuStrip _HeaderContextMenu;
        /// <summary>
        /// Created lazily by the first PerformAnimation call and reused afterwards; it also serves
        /// as the lock object for animations.
        /// </summary>
        private Timer _AnimationTimer;
        /// <summary>
        /// Set by the final timer tick; PerformAnimation waits on it so the async callback runs
        /// only after the animation is finished.
        /// </summary>
        private AutoResetEvent _AnimationResetEvent;
        /// <summary>
        /// Flattened list of the content's child controls and all their descendants, rebuilt at the
        /// start of each collapse.
        /// </summary>
        private List<Control> _ControlList;
        private bool _IsMoveable;
        /// <summary>
        /// Per-speed step delay from UpdateAnimationDelay; the timer interval is derived from it.
        /// </summary>
        private int _AnimationStepDelay;
        /// <summary>
        /// Cursor position inside the header at the moment the left button went down, used as the
        /// drag anchor.
        /// </summary>
        private int _OriginalXPosition;
        private int _OriginalYPosition;
        /// <summary>
        /// Height the panel returns to when expanding; recorded at the start of each collapse and
        /// on every resize in design mode.
        /// </summary>
        private int _FullHeight;
        /// <summary>
        /// Parallel to _ControlList: entry i is the Y position control i had before the collapse
        /// started.
        /// </summary>
        private int[] _ControlYPositions;
        /// <summary>
        /// Set once a drag has actually moved the panel, so the button release does not also toggle
        /// the state.
        /// </summary>
        private bool _MouseMoved;
        private bool _MouseLeftButtonDown;
        private bool _MouseOverHeader;
        /// <summary>
        /// Computed during header painting; the mouse-move handler shows the tooltip only when the
        /// text did not fit.
        /// </summary>
        private bool _HeaderTextTruncated;
        private WinForms.Timer _AutoCollapseTimer;
        private RectangleF _HeaderTextLocation;
        private Font _ArrowFont;
        private Bitmap _BitmapExpandOver;
        private Bitmap _BitmapExpandNormal;
        private Bitmap _BitmapCollapseOver;
        private Bitmap _BitmapCollapseNormal;
        private GraphicsPath _SquaredHeader;
        private GraphicsPath _RoundedHeaderExpanded;
        private GraphicsPath _RoundedHeaderCollapsed;
        private GraphicsPath _RoundedContentExpanded;
        private StringFormat _VerticalCenteredFormat;
        private StringFormat _FullCenteredFormat;
        private Pen _BorderPen;
        /// <summary>
        /// Text brush cached between header paints: Brushes.Black normally, or a SolidBrush in the
        /// mouse-over text color.
        /// </summary>
        private Brush _HeaderBrush; 

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DropDownPanel class.
        /// </summary>
        public DropDownPanel()
        {            
        }

        #endregion

        #region Protected Methods
        
        /// <summary>
        /// Used to initialize the components of the panel.
        /// </summary>
        protected override void InitializePanel()
        {
            // The header and content panels are created and sized before Size is assigned further
            // down, because that assignment raises OnSizeChanged, which resizes both panels and
            // rebuilds the paths from them.
            _PanelHeader = new FlickerFreePanel();
            _PanelHeader.Location = new Point(0, 0);
            _PanelHeader.Width = Width;
            _PanelHeader.Height = PanelHeaderDefaultHeight;

            // Content sits PanelContentMargin in from each side and directly below the header; its
            // width loses the margin on both sides.
            _PanelContent = new Panel();
            _PanelContent.Width = Width - PanelContentMargin * PanelAnimationMultiplier;
            _PanelContent.Height = Height - _PanelHeader.Height - PanelContentMargin;
            _PanelContent.Location = new Point(PanelContentMargin, _PanelHeader.Height);
            
            // base.Controls is used because the Controls property on this class is redirected to
            // the content panel at run time.
            base.Controls.AddRange(new Control[] { _PanelHeader, _PanelContent});

            this.BackColor = Color.Transparent;
            // Triggers OnSizeChanged, which resizes the children to 350x140 and recomputes the
            // outline paths.
            this.Size = new Size(PanelDefaultWidth, PanelDefaultHeight);

            // CreateData must run first: CreateBitmaps draws with the arrow font and centered
            // format it creates.
            CreateData();
            CreateBitmaps();
            CreatePaths();
            UpdateAnimationDelay();

            // Used by the header mouse-move handler to show the full header text when it is
            // truncated.
            _HeaderToolTip = new ToolTip();

            // Header painting and all click, drag and hover handling are attached to the header
            // panel, not to this control.
            _PanelHeader.Paint += new PaintEventHandler(PanelHeader_Paint);
            _PanelHeader.MouseDown += new MouseEventHandler(PanelHeader_MouseDown);
            _PanelHeader.MouseMove += new MouseEventHandler(PanelHeader_MouseMove);
            _PanelHeader.MouseUp += new MouseEventHandler(PanelHeader_MouseUp);
            _PanelHeader.MouseEnter += new EventHandler(PanelHeader_MouseEnter);
            _PanelHeader.MouseLeave += new EventHandler(PanelHeader_MouseLeave);

            // Every control added to or removed from the content panel gets the hover handlers
            // attached or detached, so hovering over a child does not count as leaving the panel.
            _PanelContent.ControlAdded += new ControlEventHandler(DropDownPanel_ControlAdded);
            _PanelContent.ControlRemoved += new ControlEventHandler(DropDownPanel_ControlRemoved);

            // Hover tracking on the content area drives the auto-collapse timer.
            _PanelContent.MouseEnter += new EventHandler(DropDownPanel_MouseEnter);
            _PanelContent.MouseLeave += new EventHandler(DropDownPanel_MouseLeave);

            base.InitializePanel();
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Used to create bitmap that will be displayed on the header.
        /// </summary>
        private void CreateBitmaps()
        {
            #region Normal State Bitmaps

            // Each arrow is rendered as a text character into a transparent 12x12 ARGB bitmap and
            // then rotated, so one glyph yields both the collapse and expand arrows.
            _BitmapCollapseNormal = new Bitmap(PanelHeaderBitmapWidth, PanelHeaderBitmapHeight, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(_BitmapCollapseNormal);
            g.Clear(Color.Transparent);

            // The glyph is laid out in an 11x11 box offset by half a pixel and centered both ways
            // with the shared centered format.
            RectangleF arrowArea = new RectangleF(PanelHeaderArrowBitmapXPosition, PanelHeaderArrowBitmapYPosition, PanelHeaderArrowBitmapWidth, PanelHeaderArrowBitmapHeight);
            g.DrawString(Resources.PanelHeaderCollapseCharacter, _ArrowFont, new SolidBrush(_ArrowColor), arrowArea, _FullCenteredFormat);

            g.Dispose();

            // Rotation happens after the Graphics is disposed so drawing is complete before the
            // pixels are turned.
            _BitmapCollapseNormal.RotateFlip(RotateFlipType.Rotate270FlipNone);

            // The expand arrow is a clone of the collapse arrow turned 180 degrees and mirrored on
            // X, which amounts to a vertical flip of it.
            _BitmapExpandNormal = (Bitmap)_BitmapCollapseNormal.Clone();
            _BitmapExpandNormal.RotateFlip(RotateFlipType.Rotate180FlipX);

            #endregion

            #region Mouse Over Bitmaps

            // Same steps as above, but the glyph uses the mouse-over text color; setting that
            // color or the arrow color reruns this method to regenerate the bitmaps.
            _BitmapCollapseOver = new Bitmap(PanelHeaderBitmapWidth, PanelHeaderBitmapHeight, PixelFormat.Format32bppArgb);
            g = Graphics.FromImage(_BitmapCollapseOver);
            g.Clear(Color.Transparent);

            g.DrawString(Resources.PanelHeaderCollapseCharacter, _ArrowFont, new SolidBrush(_HeaderTextMouseOverColor), arrowArea, _FullCenteredFormat);

            g.Dispose();

            _BitmapCollapseOver.RotateFlip(RotateFlipType.Rotate270FlipNone);

            _BitmapExpandOver = (Bitmap)_BitmapCollapseOver.Clone();
            _BitmapExpandOver.RotateFlip(RotateFlipType.Rotate180FlipX);

            #endregion
        }

        /// <summary>
        /// Used to initialize the data for the panel.
        /// </summary>
        private void CreateData()
        {
            // Centered in both directions with ellipsis trimming; used for the arrow glyph.
            _FullCenteredFormat = new StringFormat();
            _FullCenteredFormat.Alignment = StringAlignment.Center;
            _FullCenteredFormat.LineAlignment = StringAlignment.Center;
            _FullCenteredFormat.Trimming = StringTrimming.EllipsisCharacter;

            // Horizontal alignment stays at the default near edge so the header text is
            // left-aligned and vertically centered, ending with an ellipsis if cut.
            _VerticalCenteredFormat = new StringFormat();
            _VerticalCenteredFormat.LineAlignment = StringAlignment.Center;
            _VerticalCenteredFormat.Trimming = StringTrimming.EllipsisCharacter;

            // Pixel units keep the glyph size independent of screen DPI so it fits the fixed 12
            // pixel bitmaps.
            _ArrowFont = new Font(FontFamily.GenericMonospace, PanelHeaderArrowFontSize, FontStyle.Bold, GraphicsUnit.Pixel);
        }
        
        /// <summary>
        /// Used to create paths that will be displayed on the panel.
        /// </summary>
        private void CreatePaths()
        {
            #region Collapsed Rounded Header

            // Outline of the header when collapsed, traced clockwise with all four corners
            // rounded. For width 350 and a 20 pixel header the top edge runs from (5,0) to (344,0)
            // and the top-right arc box starts at x = 339. The right and bottom edges are pulled
            // in one pixel so the border pen stays inside the control.
            _RoundedHeaderCollapsed = new GraphicsPath();
            _RoundedHeaderCollapsed.AddLine(PanelRoundedBorderArcMargin, PanelLineStartYPosition, (Width - PanelRoundedBorderArcMargin - PanelLineMargin), PanelLineStartYPosition);
            _RoundedHeaderCollapsed.AddArc((Width - PanelArcWidth - PanelLineMargin), PanelArcStartYPosition, PanelArcWidth, PanelArcHeight, PanelArcTopRightStartAngle, PanelArcSweepAngle);
            _RoundedHeaderCollapsed.AddLine((Width - PanelLineMargin), PanelRoundedBorderArcMargin, (Width - PanelLineMargin), (_PanelHeader.Height - PanelRoundedBorderArcMargin - PanelLineMargin));
            _RoundedHeaderCollapsed.AddArc((Width - PanelArcWidth - PanelLineMargin), (_PanelHeader.Height - PanelArcHeight - PanelLineMargin), PanelArcWidth, PanelArcHeight, PanelArcBottomRightStartAngle, PanelArcSweepAngle);
            _RoundedHeaderCollapsed.AddLine((Width - PanelRoundedBorderArcMargin - PanelLineMargin), (_PanelHeader.Height - PanelLineMargin), PanelRoundedBorderArcMargin, (_PanelHeader.Height - PanelLineMargin));
            _RoundedHeaderCollapsed.AddArc(PanelArcStartXPosition, (_PanelHeader.Height - PanelArcHeight - PanelLineMargin), PanelArcWidth, PanelArcHeight, PanelArcBottomLeftStartAngle, PanelArcSweepAngle);
            _RoundedHeaderCollapsed.AddLine(PanelArcStartXPosition, (_PanelHeader.Height - PanelRoundedBorderArcMargin - PanelLineMargin), PanelArcStartXPosition, PanelRoundedBorderArcMargin);
            _RoundedHeaderCollapsed.AddArc(PanelArcStartXPosition, PanelArcStartYPosition, PanelArcWidth, PanelArcHeight, PanelArcTopLeftStartAngle, PanelArcSweepAngle);

            #endregion
            
            #region Expanded Rounded Header

            // Expanded header: only the top corners are rounded; the bottom is a straight edge so
            // the header joins the content frame drawn by OnPaint.
            _RoundedHeaderExpanded = new GraphicsPath();
            _RoundedHeaderExpanded.AddLine(PanelRoundedBorderArcMargin, PanelLineStartYPosition, (Width - PanelRoundedBorderArcMargin - PanelLineMargin), PanelLineStartYPosition);
            _RoundedHeaderExpanded.AddArc((Width - PanelArcWidth - PanelLineMargin), PanelArcStartYPosition, PanelArcWidth, PanelArcHeight, PanelArcTopRightStartAngle, PanelArcSweepAngle);
            _RoundedHeaderExpanded.AddLine((Width - PanelLineMargin), PanelRoundedBorderArcMargin, (Width - PanelLineMargin), (_PanelHeader.Height - PanelLineMargin));
            _RoundedHeaderExpanded.AddLine((Width - PanelLineMargin), (_PanelHeader.Height - PanelLineMargin), PanelArcStartXPosition, (_PanelHeader.Height - PanelLineMargin));
            _RoundedHeaderExpanded.AddLine(PanelArcStartXPosition, (_PanelHeader.Height - PanelLineMargin - PanelRoundedBorderArcMargin), PanelArcStartXPosition, PanelRoundedBorderArcMargin);
            _RoundedHeaderExpanded.AddArc(PanelArcStartXPosition, PanelArcStartYPosition, PanelArcWidth, PanelArcHeight, PanelArcTopLeftStartAngle, PanelArcSweepAngle);

            #endregion
            
            #region Header

            // Plain rectangle used when rounded corners are off, in either state.
            _SquaredHeader = new GraphicsPath();
            _SquaredHeader.AddLine(PanelLineStartXPosition, PanelLineStartYPosition, (Width - PanelLineMargin), PanelLineStartYPosition);
            _SquaredHeader.AddLine((Width - PanelLineMargin), PanelLineStartYPosition, (Width - PanelLineMargin), (_PanelHeader.Height - PanelLineMargin));
            _SquaredHeader.AddLine((Width - PanelLineMargin), (_PanelHeader.Height - PanelLineMargin), PanelLineStartXPosition, (_PanelHeader.Height - PanelLineMargin));
            _SquaredHeader.AddLine(PanelLineStartXPosition, (_PanelHeader.Height - PanelLineMargin), PanelLineStartXPosition, PanelLineStartYPosition);

            #endregion

            #region Rounded Content

            // Fill region for the content area when rounded: starts at the header's bottom edge
            // and rounds only the two bottom corners. Rebuilt on every resize and header-height
            // change since it depends on Width, Height and header height.
            _RoundedContentExpanded = new GraphicsPath();
            _RoundedContentExpanded.AddLine(PanelLineMargin, _PanelHeader.Height, Width - PanelLineMargin, _PanelHeader.Height);
            _RoundedContentExpanded.AddLine(Width - PanelLineMargin, _PanelHeader.Height, Width - PanelLineMargin, Height - PanelLineMargin - PanelRoundedBorderArcMargin);
            _RoundedContentExpanded.AddArc(Width - PanelArcWidth - PanelLineMargin, Height - PanelArcHeight - PanelLineMargin, PanelArcWidth, PanelArcHeight, PanelArcBottomRightStartAngle, PanelArcSweepAngle);
            _RoundedContentExpanded.AddLine(Width - PanelLineMargin - PanelRoundedBorderArcMargin, Height - PanelLineMargin, PanelRoundedBorderArcMargin, Height - PanelLineMargin);
            _RoundedContentExpanded.AddArc(PanelLineMargin, Height - PanelArcHeight - PanelLineMargin, PanelArcWidth, PanelArcHeight, PanelArcBottomLeftStartAngle, PanelArcSweepAngle);
            _RoundedContentExpanded.AddLine(PanelLineMargin, Height - PanelRoundedBorderArcMargin - PanelLineMargin, PanelLineMargin, _PanelHeader.Height);

            #endregion
        }

        /// <summary>
        /// Used to create the timer which controls the auto collapse functionality.
        /// </summary>
        private void CreateAutoCollapseTimer()
        {
            // In the designer no timer is created, so auto-collapse never runs there.
            if (!DesignMode)
            {
                if (_AutoCollapseDelay > 0)
                {
                    // A positive delay creates a new WinForms timer that fires on the UI thread;
                    // it is not started here, only when the pointer leaves the content area.
                    _AutoCollapseTimer = new WinForms.Timer();
                    _AutoCollapseTimer.Tick += new EventHandler(autoCollapseTimer_Tick);
                    _AutoCollapseTimer.Interval = _AutoCollapseDelay;
                }
                else if (_AutoCollapseTimer != null)
                {
                    // A delay of zero or below stops and drops any existing timer, disabling
                    // auto-collapse.
                    _AutoCollapseTimer.Stop();
                    _AutoCollapseTimer.Dispose();
                    _AutoCollapseTimer = null;
                }
            }
        }

        /// <summary>
        /// Used to start the auto collapse timer.
        /// </summary>
        private void StartAutoCollapseTimer()
        {
            // Starting only when not already enabled keeps repeated leave events from restarting
            // the countdown.
            if (_AutoCollapseDelay > 0 && !_AutoCollapseTimer.Enabled)
            {
                _AutoCollapseTimer.Start();
            }
        }

        /// <summary>
        /// Used to stop the auto collapse timer.
        /// </summary>
        private void StopAutoCollapseTimer()
        {
            // The null check covers the case where auto-collapse was never enabled.
            if( _AutoCollapseTimer != null && _AutoCollapseTimer.Enabled)
            {
                _AutoCollapseTimer.Stop();
            }
        }
        #endregion

        #region Protected Override Methods

        /// <summary>
        /// Paints the content area frame and background; the header paints itself in
        /// PanelHeader_Paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // When Collapsed only the header is visible, so the content frame is skipped.
            if (_AnimationState != AnimationState.Collapsed)
            {
                // The frame is drawn only while the panel is at least twice the header height; for
                // a 20 pixel header, a 44 pixel animation step still draws it but a 20 pixel
                // height does not.
                if (Height >= PanelAnimationMultiplier * _PanelHeader.Height)
                {
                    Graphics g = e.Graphics;
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    // Shared with the header painter; whichever paints first creates it.
                    if (_BorderPen == null)
                    {
                        _BorderPen = new Pen(SystemBrushes.ControlDark, PanelPenWidth);
                    }

                    if (_DrawRoundedCorners)
                    {
                        // The content shape is filled, then the border is drawn on the left,
                        // bottom and right only, with arcs at the bottom corners; the top is left
                        // open because the expanded header path already supplies that edge.
                        g.FillPath(new SolidBrush(_ContentAreaColor), _RoundedContentExpanded);
                        g.DrawLine(_BorderPen, PanelLineStartXPosition, _PanelHeader.Height, PanelLineStartXPosition, Height - PanelRoundedBorderArcMargin - PanelLineMargin);
                        g.DrawArc(_BorderPen, PanelArcStartXPosition, Height - PanelArcHeight - PanelLineMargin, PanelArcWidth, PanelArcHeight, PanelArcBottomLeftStartAngle, PanelArcSweepAngle);
                        g.DrawLine(_BorderPen, PanelRoundedBorderArcMargin, Height - PanelLineMargin, Width - PanelRoundedBorderArcMargin - PanelLineMargin, Height - PanelLineMargin);
                        g.DrawArc(_BorderPen, Width - PanelArcWidth - PanelLineMargin, Height - PanelArcHeight - PanelLineMargin, PanelArcWidth, PanelArcHeight, PanelArcBottomRightStartAngle, PanelArcSweepAngle);
                        g.DrawLine(_BorderPen, Width - PanelLineMargin, Height - PanelRoundedBorderArcMargin - PanelLineMargin, Width - PanelLineMargin, _PanelHeader.Height);
                    }
                    else
                    {
                        // With square corners there is no fill path, so the content color is
                        // applied as the control's back color instead of the default transparent.
                        BackColor = _ContentAreaColor;

                        g.DrawLine(_BorderPen, PanelLineStartXPosition, _PanelHeader.Height, PanelLineStartXPosition, Height);
                        g.DrawLine(_BorderPen, PanelLineStartXPosition, Height - PanelLineMargin, Width - PanelLineMargin, Height - PanelLineMargin);
                        g.DrawLine(_BorderPen, Width - PanelLineMargin, Height - PanelLineMargin, Width - PanelLineMargin, _PanelHeader.Height);
                    }
                }
            }
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // In the designer each resize becomes the expanded height, so the size chosen at
            // design time is what a later expand returns to.
            if (DesignMode)
            {
                _FullHeight = Height;
            }
            // Children track the new size using the same margin rules as InitializePanel; during
            // an animation each height step also passes through here.
            _PanelHeader.Width = Width;
            _PanelContent.Width = Width - PanelAnimationMultiplier * PanelContentMargin;
            _PanelContent.Height = Height - _PanelHeader.Height - PanelContentMargin;                        

            // Paths are size-dependent, so they are rebuilt before the immediate repaint below.
            CreatePaths();

            Invalidate();
            Update();

            base.OnSizeChanged(e);
        }

        protected virtual void OnMoving(DropDownPanelEventArgs e)
        {
            // Dragging is not reported in the designer.
            if (DesignMode)
            {
                return;
            }

            // Bring to Front only on Floating Windows
            if (this.Dock == DockStyle.None && Moveable == true)
            { 
                // Bringing the panel to the front keeps a dragged floating panel above its
                // siblings.
                BringToFront(); 
            }

            // Copying the delegate to a local means a handler removed from another thread between
            // the check and the call does not leave a null to invoke.
            EventHandler<DropDownPanelEventArgs> handler = Moving;

            if (handler != null)
            {
                EventsHelper.Raise(handler, this, e);
            }
        }

        protected virtual void OnStatusChanged(DropDownPanelEventArgs e)
        {
            // Called from the animation callback, which runs on a worker thread; the event is
            // re-posted to the UI thread so handlers can touch controls.
            if (InvokeRequired)
            {
                BeginInvoke(new OnStatusChangedHandler(OnStatusChanged), new object[] { e });
                return;
            }

            EventHandler<DropDownPanelEventArgs> handler = StatusChanged;

            if (handler != null)
            {
                EventsHelper.Raise(handler, this, e);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the support for nested controls added to the DropdownPanel.
        /// </summary>
        [Browsable(false)]
        public new Control.ControlCollection Controls
        {
            // At run time callers get the content panel's collection, so Controls.Add places
            // controls inside the content area and fires DropDownPanel_ControlAdded; the designer
            // sees the outer collection instead.
            get
            {
                Control.ControlCollection controlCollection = _PanelContent.Controls;
                if (DesignMode)
                {
                    controlCollection = base.Controls;
                }
                return controlCollection;
            }
        }

        /// <summary>
        /// Gets the rectangle that represents the client area of the dropdown panel.
        /// </summary>
        [Browsable(false)]
        public new Rectangle ClientRectangle
        {
            get
            {
                // Reports the content panel's client area, excluding the header; the hover
                // handlers compare cursor positions against this rectangle.
                return _PanelContent.ClientRectangle;
            }
        }

        /// <summary>
        /// Gets or sets the size of the client area of the control.
        /// </summary>
        [Browsable(false)]
        public new Size ClientSize
        {
            get
            {
                return _PanelContent.ClientSize;
            }
            set
            {
                // The requested size describes the content area, so the header height is added:
                // 300x100 with a 20 pixel header sets the panel to 300x120.
                this.Size = new Size(value.Width, value.Height + _PanelHeader.Height);
            }
        }

        /// <summary>
        /// Gets or sets the ContextMenuStrip for the DropDownPanel.
        /// </summary>
        [DefaultValue(typeof(ContextMenuStrip), "(none)")]
        [Category("Behavior")]
        [Description("The context menu strip to be displayed for the header.")]
        public ContextMenuStrip HeaderContextMenuStrip
        {
            get
            {
                return _HeaderContextMenu;
            }
            set
            {
                _HeaderContextMenu = value;
            }
        }

        /// <summary>
        /// Gets or sets the Font used in the Header.
        /// </summary>
        [DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt")]
        [Category("Appearance")]
        [Description("Gets or sets the Font used in the Header.")]
        public Font HeaderFont
        {
            get
            {
                // Falls back to the default control font when the field is null.
                return _HeaderFont ?? Control.DefaultFont;
            }
            set
            {
                _HeaderFont = value;
                // Invalidate then Update repaints the header at once rather than waiting for the
                // message loop.
                _PanelHeader.Invalidate();
                _PanelHeader.Update();
            }
        }
        
        [DefaultValue(typeof(Color), "Window")]
        [Category("Appearance")]
        [Description("Gets or sets the header text color during mouseover.")]
        public Color HeaderMouseOverTextColor
        {
            get 
            {
                return _HeaderTextMouseOverColor; 
            }
            set 
            {
                _HeaderTextMouseOverColor = value; 
                // The arrow colors are baked into bitmaps, so they are regenerated rather than
                // just repainted.
                CreateBitmaps();
            }
        }

        /// <summary>
        /// Gets or sets the Font Color used for the expand/collapse arrow.
        /// </summary>
        [DefaultValue(typeof(Color), "ControlDarkDark")]
        [Category("Appearance")]
        [Description("Gets or sets the Font Color used for the expand/collapse arrow.")]
        public Color ExpandArrowColor
        {
            get { return _ArrowColor;}
            set 
            {
                _ArrowColor = value; 
                CreateBitmaps(); 
            }
        }

        /// <summary>
        /// Gets or sets the background color for the Header.
        /// </summary>
        [DefaultValue(typeof(Color), "GradientActiveCaption")]
        [Category("Appearance")]
        [Description("Gets or sets the background color for the Header.")]
        public Color HeaderBackgroundColor
        {
            get
            {
                return _HeaderColor;
            }
            set
            {
                _HeaderColor = value;
                _PanelHeader.Invalidate();
                _PanelHeader.Update();
            }
        }

        /// <summary>
        /// Gets or sets the background color for the Content area.
        /// </summary>
        [DefaultValue(typeof(Color), "MenuBar")]
        [Category("Appearance")]
        [Description("Gets or sets the background color for the Content area.")]
        public Color ContentBackgroundColor
        {
            get
            {
                return _ContentAreaColor; 
            }
            set
            {
                // Takes effect on the next content repaint; no invalidation is requested here.
                _ContentAreaColor = value; 
            }
        }

        /// <summary>
        /// Gets or sets the background color for the Header during mouseover.
        /// </summary>
        [DefaultValue(typeof(Color), "Desktop")]
        [Category("Appearance")]
        [Description("Gets or sets the background color for the Header during mouseover.")]
        public Color HeaderMouseOverBackgroundColor
        {
            get
            {
                return _HeaderMouseOverColor; 
            }
            set
            {
                // Takes effect on the next header repaint, such as the one on mouse enter.
                _HeaderMouseOverColor = value; 
            }
        }

        /// <summary>
        /// Gets or sets the Header's Height.
        /// </summary>
        [DefaultValue(PanelHeaderDefaultHeight)]
        [Category("Layout")]
        [Description("Gets or sets the Header's Height of the DropDownPanel. The min value is 16, the max value is 48.")]
        public int HeaderHeight
        {
            get
            {
                return _PanelHeader.Height;
            }
            set
            {
                // For example 50 throws; 16 and 48 are accepted.
                if (value < PanelHeaderMinimumHeight || value > PanelHeaderMaximumHeight)
                {
                    throw new ArgumentException((string.Format("HeaderHeight: min value is {0}, max value is {1}.", PanelHeaderMinimumHeight, PanelHeaderMaximumHeight)));
                }
                
                // The content is moved directly below the new header and shrunk by the height the
                // header gained; the paths are then rebuilt to match.
                _PanelHeader.Height = value;
                _PanelContent.Location = new Point(PanelContentMargin, value);
                _PanelContent.Height = Height - value - PanelContentMargin;
                CreatePaths();
            }
        }

        /// <summary>
        /// Gets or sets the Expand/Collapse Animation Speed.
        /// </summary>
        [DefaultValue(typeof(AnimationSpeed), "Fast")]
        [Editor(typeof(AnimationSpeedEditor), typeof(UITypeEditor))]
        [Category("Behavior")]
        [Description("Gets or sets the Expand/Collapse Animation Speed.")]
        public AnimationSpeed ExpandAnimationSpeed
        {
            get
            {
                return _AnimationSpeed;
            }
            set
            {
                _AnimationSpeed = value;
                // Recomputes the per-step delay; an animation already running keeps the interval
                // it was started with.
                UpdateAnimationDelay();
            }
        }

        /// <summary>
        /// Gets or sets if the corners of the DropDownPanel must be drawn rounded.
        /// </summary>
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Gets or sets if the corners of the DropDownPanel must be drawn rounded.")]
        public bool RoundedCorners
        {
            get
            {
                return _DrawRoundedCorners;
            }
            set
            {
                _DrawRoundedCorners = value;
                // Repaints the content frame immediately with the new corner style; the header
                // picks it up on its next paint.
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// Gets or sets the Text of the DropDownPanel Header.
        /// </summary>
        [DefaultValue(typeof(string), "DropDownPanel")]
        [Category("Data")]
        [Description("Gets or sets the Text of the DropDownPanel Header.")]
        public string HeaderText
        {
            get
            {
                return _HeaderText;
            }
            set
            {
                _HeaderText = value;
                _PanelHeader.Invalidate();
                _PanelHeader.Update();
            }
        }

        /// <summary>
        /// Gets or sets the AutoCollapse Delay in milliseconds.
        /// </summary>
        [DefaultValue(-1)]
        [Category("Behavior")]
        [Description("Gets or sets the AutoCollapse Delay in milliseconds. Use negative values to disable this function.")]
        public int AutoCollapseDelay
        {
            get
            {
                return _AutoCollapseDelay;
            }
            set
            {
                _AutoCollapseDelay = value;
                // Recreates or removes the timer according to the new delay.
                CreateAutoCollapseTimer();
            }
        }

        /// <summary>
        /// Gets or sets if the DropDownPanel can be moved by dragging its Header.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Gets or sets if the DropDownPanel can be moved by dragging its Header.")]
        public bool Moveable
        {
            get
            {
                return _IsMoveable;
            }
            set
            {
                // Read by the header mouse handlers to allow dragging and by the bring-to-front
                // checks.
                _IsMoveable = value;
            }
        }

        /// <summary>
        /// The background color of the component.
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        [Category("Appearance")]
        [Description("The background color of the component.")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Switch the DropDownPanel status from Collapsed to Expanded, or viceversa.
        /// </summary>
        public void SwitchStatus()
        {
            // Requests arriving while an animation is running are ignored; otherwise Expanded
            // collapses and Collapsed expands.
            if (_AnimationState != AnimationState.Collapsing && _AnimationState != AnimationState.Expanding)
            {
                if (_AnimationState == AnimationState.Expanded)
                {
                    Collapse();
                }
                else
                {
                    Expand();
                }
            }
        }
        #endregion

        #region Animation Methods

        private void Collapse()
        {
            // The animation runs through the delegate's BeginInvoke on a pool thread, because
            // PerformAnimation blocks until the last timer tick and must not block the UI thread
            // that services that timer.
            PerformAnimationHandler del = new PerformAnimationHandler(PerformAnimation);
            AsyncCallback callback = new AsyncCallback(PerformAnimationCallback);

            // The delegate itself is passed as async state so the callback can call EndInvoke on
            // it.
            del.BeginInvoke(AnimationState.Collapsing, callback, del);
        }

        private void Expand()
        {
            PerformAnimationHandler del = new PerformAnimationHandler(PerformAnimation);
            AsyncCallback callback = new AsyncCallback(PerformAnimationCallback);

            del.BeginInvoke(AnimationState.Expanding, callback, del);
        }
        
        /// <summary>
        /// Runs on the worker thread when PerformAnimation returns; a false result means no state
        /// change happened, so nothing is updated or raised.
        /// </summary>
        private void PerformAnimationCallback(IAsyncResult ar)
        {
            if (ar != null && ar.AsyncState != null)
            {
                PerformAnimationHandler del = ar.AsyncState as PerformAnimationHandler;

                if (del.EndInvoke(ar))
                {
                    // The transient state set by PerformAnimation is turned into its final state:
                    // Collapsing becomes Collapsed, anything else becomes Expanded.
                    if (_AnimationState == AnimationState.Collapsing)
                    {
                        _AnimationState = AnimationState.Collapsed;
                    }
                    else
                    {
                        _AnimationState = AnimationState.Expanded;
                    }

                    // Refresh marshals itself to the UI thread and, once Collapsed, snaps the
                    // height to the header height.
                    Refresh();

                    OnStatusChanged(new DropDownPanelEventArgs(_AnimationState == AnimationState.Expanded, this.Location, this.Size, this.Name));
                }
            }
        }

        private bool PerformAnimation(AnimationState state)
        {
            bool val = false;

            // First call creates the timer and the wait handle; SynchronizingObject makes every
            // Elapsed call run on this control's UI thread.
            if (_AnimationTimer == null)
            {
                _AnimationTimer = new Timer();
                _AnimationTimer.SynchronizingObject = this;
                _AnimationResetEvent = new AutoResetEvent(false);

                _AnimationTimer.Elapsed += new System.Timers.ElapsedEventHandler(_AnimationTimer_Elapsed);
            }

            // The state is checked again inside the lock so two concurrent requests for the same
            // transition start only one animation.
            if (_AnimationState != state)
            {
                lock (_AnimationTimer)
                {
                    if (_AnimationState != state)
                    {
                        _AnimationState = state;

                        // Cleared before starting so the wait below blocks until this animation's
                        // final tick.
                        _AnimationResetEvent.Reset();

                        if (state == AnimationState.Collapsing)
                        {
                            // Before collapsing, every control under the content is captured in
                            // depth-first order along with its Y position, so expanding can
                            // restore the exact positions later. The header is excluded so it
                            // never moves.
                            if (_ControlList == null)
                            {
                                _ControlList = new List<Control>();
                            }
                            _ControlList.Clear();

                            foreach (Control ctrl in this.Controls)
                            {
                                if (ctrl != _PanelHeader)
                                {
                                    _ControlList.Add(ctrl);

                                    if (ctrl.Controls.Count > 0)
                                    {
                                        _ControlList.AddRange(GetControlList(ctrl));
                                    }
                                }
                            }

                            List<int> yPositions = new List<int>();
                            foreach (Control c in _ControlList)
                            {
                                yPositions.Add(c.Location.Y);
                            }

                            _ControlYPositions = yPositions.ToArray();

                            // The current height is the target for the next expand.
                            _FullHeight = this.Height;
                        }

                        // NoAnimation has a step delay of 1 and uses it as is; other speeds double
                        // it, giving 10, 20 and 30 ms for Fast, Medium and Slow.
                        if (_AnimationStepDelay == 1)
                        {
                            _AnimationTimer.Interval = _AnimationStepDelay;
                        }
                        else
                        {
                            _AnimationTimer.Interval = _AnimationStepDelay * PanelAnimationMultiplier;
                        }

                        _AnimationTimer.Start();
                        // Blocks this worker thread until the Elapsed handler signals the final
                        // step; the lock stays held meanwhile.
                        _AnimationResetEvent.WaitOne();

                        val = true;
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// One animation step, run on the UI thread. A collapse keeps stepping while the height
        /// exceeds header + 24; an expand while it is below full height - 24. With 140 full and 20
        /// header, collapsing goes 140, 116, 92, 68, 44, then 44 is not above 44 so the final step
        /// sets 20; expanding goes 20, 44, 68, 92, 116, then sets 140.
        /// </summary>
        private void _AnimationTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Control ctrl = null;
            bool checkStatus = true;
            int heightOffset = PanelAnimationHeightOffset;

            if ( _AnimationState == AnimationState.Collapsing)
            {
                checkStatus = (this.Height > ( _PanelHeader.Height + PanelAnimationHeightOffset));
                heightOffset = -PanelAnimationHeightOffset;
            }
            else
            {
                checkStatus = (this.Height < (_FullHeight - PanelAnimationHeightOffset));
            }

            // Layout is suspended so the height change and control moves in one step are laid out
            // once.
            this.SuspendLayout();

            // In the designer or with NoAnimation the first tick goes straight to the final step.
            if (!DesignMode && _AnimationSpeed != AnimationSpeed.NoAnimation && checkStatus != false)
            {
                this.Height += heightOffset;

                // Controls without docking are shifted by the same 24 pixels so they slide with
                // the edge; docked controls are positioned by layout instead.
                for (int i = 0; i < _ControlList.Count; i++)
                {
                    ctrl = _ControlList[i];
                    if (ctrl.Dock == DockStyle.None)
                    {
                        ctrl.Location = new Point(ctrl.Location.X, ctrl.Location.Y + heightOffset);
                    }
                }
            }
            else
            {
                // Final step: the timer stops and the height is set exactly, since the 24 pixel
                // steps rarely land on the target.
                _AnimationTimer.Stop();

                if (_AnimationState == AnimationState.Collapsing)
                {
                    this.Height = _PanelHeader.Height;
                }
                else
                {
                    this.Height = _FullHeight;
                }

                // Positions are reset from the saved list rather than the accumulated offsets.
                // Collapsed Y is the saved Y minus the full height plus the header height, so with
                // 140 and 20 a control saved at 30 ends at -90; expanding restores 30. With
                // NoAnimation the controls are not moved.
                if (_AnimationSpeed != AnimationSpeed.NoAnimation)
                {
                    for (int i = 0; i < _ControlList.Count; i++)
                    {
                        ctrl = _ControlList[i];
                        if (ctrl.Dock == DockStyle.None)
                        {
                            int val = _ControlYPositions[i];
                            if (_AnimationState == AnimationState.Collapsing)
                            {
                                val = _ControlYPositions[i] - _FullHeight + _PanelHeader.Height;
                            }
                            ctrl.Location = new Point(ctrl.Location.X, val);
                        }
                    }
                }

                // Releases the waiting PerformAnimation so its callback can record the final
                // state.
                _AnimationResetEvent.Set();
            }

            this.ResumeLayout();
        }

        #endregion

        #region Header Events

        /// <summary>
        /// Draws the header background, border, arrow and text according to the hover and animation
        /// state.
        /// </summary>
        private void PanelHeader_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Bitmap img = null;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (_MouseOverHeader)
            {
                // The hover text brush is created once and replaced only when the hover text color
                // no longer matches it.
                if (_HeaderBrush == null)
                {
                    // Create the brush to be used to draw the text
                    _HeaderBrush = new SolidBrush(_HeaderTextMouseOverColor);
                }
                else
                {
                    // Verify if the color of the brush changed
                    SolidBrush brush = _HeaderBrush as SolidBrush;

                    if( brush != null && brush.Color != _HeaderTextMouseOverColor)
                    {
                        _HeaderBrush = new SolidBrush(_HeaderTextMouseOverColor);
                    }
                }

                // While expanded or expanding the collapse arrow is shown, otherwise the expand
                // arrow.
                if (_AnimationState == AnimationState.Expanded || _AnimationState == AnimationState.Expanding)
                {
                    img = _BitmapCollapseOver;
                }
                else
                {
                    img = _BitmapExpandOver;
                }
            }
            else
            {
                // Verify that we use the right black brush
                if (_HeaderBrush != Brushes.Black) 
                { 
                    _HeaderBrush = Brushes.Black; 
                }

                if (_AnimationState == AnimationState.Expanded || _AnimationState == AnimationState.Expanding)
                {
                    img = _BitmapCollapseNormal;
                }
                else
                {
                    img = _BitmapExpandNormal;
                }
            }

            if (_BorderPen == null)
            {
                _BorderPen = new Pen(SystemBrushes.ControlDark, PanelPenWidth);
            }
            
            GraphicsPath path = null;

            // Rounded mode picks the expanded outline (square bottom joining the content) or the
            // fully rounded collapsed outline; square mode uses one rectangle for both.
            if (_DrawRoundedCorners)
            {
                if (_AnimationState == AnimationState.Expanded || _AnimationState == AnimationState.Expanding)
                {
                    path = _RoundedHeaderExpanded;
                }
                else
                {
                    path = _RoundedHeaderCollapsed;
                }
            }
            else
            {
                path = _SquaredHeader;
            }

            // The normal color is always filled first; on hover the hover color is painted over
            // it, so a translucent hover color blends with it.
            g.FillPath(new SolidBrush(_HeaderColor), path);            

            if (_MouseOverHeader == true)
            {
                g.FillPath(new SolidBrush(_HeaderMouseOverColor), path);
            }

            g.DrawPath(_BorderPen, path);
            
            // Only the fully Expanded state uses the 7 pixel offset; the other states use 6.
            int yOffset = 0;
            if (_AnimationState == AnimationState.Expanded)
            {
                yOffset = PanelHeaderBitmapExpandedHeightMargin;
            }
            else
            {
                yOffset = 6;
            }

            // The arrow is right-aligned with a 6 pixel gap: for a 350 pixel header its left edge
            // is at 350 - 12 - 6 = 332.
            g.DrawImage(img, _PanelHeader.Width - PanelHeaderBitmapWidth - PanelHeaderBitmapWidthMargin, _PanelHeader.Height / 2 - yOffset, PanelHeaderBitmapWidth, PanelHeaderBitmapHeight);

            // The text box stops 24 pixels short of the right edge, leaving room for the arrow;
            // 350 gives 326.
            int textWidth = _PanelHeader.Width - PanelAnimationHeightOffset;

            // The rectangle starts 6 pixels in, is vertically centered on the font height and is
            // the header height minus 8 tall; it is kept for tooltip hit-testing.
            _HeaderTextLocation = new RectangleF(PanelHeaderTextWidthMargin, _PanelHeader.Height / 2 - _HeaderFont.Height / 2, textWidth, _PanelHeader.Height - PanelHeaderTextHeightMargin * 2);

            g.DrawString(_HeaderText, _HeaderFont, _HeaderBrush, _HeaderTextLocation, _VerticalCenteredFormat);

            // Truncation is judged by the unclipped text width against the available box width,
            // not by what the ellipsis formatting actually drew.
            if (g.MeasureString(_HeaderText, _HeaderFont).Width >= textWidth)
            {
                _HeaderTextTruncated = true;
            }
            else
            {
                _HeaderTextTruncated = false;
            }
        }

        private void PanelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // Dragging starts only on a left press and only when the panel is moveable; the grab
            // point is in header coordinates.
            if (_IsMoveable && e.Button == MouseButtons.Left)
            {
                _MouseLeftButtonDown = true;
                _OriginalXPosition = e.X;
                _OriginalYPosition = e.Y;
            }
        }

        private void PanelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.Location;

            // Because the header moves with the panel, the grab point stays under the cursor:
            // grabbing at (30,8) and moving to (45,10) shifts the panel by (15,2).
            if (_IsMoveable && _MouseLeftButtonDown)
            {
                // Set The Location Of The Control
                this.Location = new Point(this.Location.X + e.X - _OriginalXPosition, this.Location.Y + e.Y - _OriginalYPosition);
                _MouseMoved = true;

                OnMoving(new DropDownPanelEventArgs(_AnimationState == AnimationState.Expanded, this.Location, this.Size, this.Name));
            }

            // The tooltip holds the full header text only while the pointer is over a truncated
            // text; it is set only when it differs, so repeated moves do not reset it.
            if (_HeaderTextLocation.Contains(position) && _HeaderTextTruncated)
            {
                if (_HeaderToolTip.GetToolTip(_PanelHeader) != _HeaderText)
                {
                    _HeaderToolTip.SetToolTip(_PanelHeader, _HeaderText);
                }
            }
            else
            {
                _HeaderToolTip.RemoveAll();
            }
        }

        private void PanelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            // The drag flag is read before being cleared, so a release that ends a drag does not
            // also toggle the panel.
            bool moved = _MouseMoved;
            if (e.Button == MouseButtons.Left)
            {
                _MouseLeftButtonDown = false;
                _MouseMoved = false;
            }

            // Actions happen only if the button is released inside the header, so pressing and
            // dragging off it cancels the click.
            if (_PanelHeader.ClientRectangle.Contains(e.X, e.Y))
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (!moved)
                    {
                        SwitchStatus();
                    }
                    // Bring to Front only on Floating Windows
                    if (this.Dock == DockStyle.None && Moveable == true)
                    {
                        BringToFront();
                    }
                }
                else if (e.Button == MouseButtons.Right && HeaderContextMenuStrip != null)
                {
                    // The header takes the panel's name before the menu opens on it.
                    _PanelHeader.Name = this.Name;

                    // The header sits at (0,0), so the menu opens at the click point inside the
                    // header.
                    _HeaderContextMenu.Show(_PanelHeader, new Point(e.X - _PanelHeader.Location.X, e.Y - _PanelHeader.Location.Y));

                    // Bring to Front only on Floating Windows
                    if (this.Dock == DockStyle.None && Moveable == true)
                    {
                        BringToFront();
                    }
                }
            }

            // Raises this panel's own MouseUp with the header-relative event data, so subscribers
            // to the panel also see header releases.
            base.OnMouseUp(e);
        }

        private void PanelHeader_MouseEnter(object sender, EventArgs e)
        {
            _MouseOverHeader = true;
            // Refresh repaints immediately so the hover colors and arrow bitmap switch as the
            // pointer crosses the edge.
            _PanelHeader.Refresh();
        }

        private void PanelHeader_MouseLeave(object sender, EventArgs e)
        {
            _MouseOverHeader = false;
            _PanelHeader.Refresh();
        }

        #endregion

        #region AutoCollapse Events

        /// <summary>
        /// The timer acts as one-shot: it stops itself and collapses only if the panel is fully
        /// Expanded at that moment.
        /// </summary>
        private void autoCollapseTimer_Tick(object sender, EventArgs e)
        {
            _AutoCollapseTimer.Stop();
            
            if (_AnimationState == AnimationState.Expanded)
            {
                SwitchStatus();
            }
        }

        private void DropDownPanel_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the content panel for one of its children also fires MouseLeave, so the
            // timer starts only if the cursor is really outside the content area.
            if (!ClientRectangle.Contains(_PanelContent.PointToClient(Cursor.Position)))
            {
                StartAutoCollapseTimer();
            }
        }

        private void DropDownPanel_MouseEnter(object sender, EventArgs e)
        {
            // Entering a child while already inside the content area stops a running countdown.
            if (ClientRectangle.Contains(_PanelContent.PointToClient(Cursor.Position)))
            {
                StopAutoCollapseTimer();
            }
        }

        private void DropDownPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control != null)
            {
                // Detaches the hover handlers attached when the control was added.
                e.Control.MouseEnter -= new EventHandler(DropDownPanel_MouseEnter);
                e.Control.MouseLeave -= new EventHandler(DropDownPanel_MouseLeave);
            }
        }

        private void DropDownPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control != null)
            {
                // Only direct children of the content panel get the hover handlers; deeper
                // descendants do not.
                e.Control.MouseEnter += new EventHandler(DropDownPanel_MouseEnter);
                e.Control.MouseLeave += new EventHandler(DropDownPanel_MouseLeave);
                // The control is shifted left by the margin and up by header height plus margin,
                // converting coordinates given for the outer panel into content-panel coordinates:
                // with a 20 pixel header, (10,40) becomes (8,18).
                e.Control.Location = new Point(e.Control.Location.X - PanelContentMargin, e.Control.Location.Y - _PanelHeader.Height - PanelContentMargin);
            }
        }

        #endregion

        #region Private Helper Methods
        
        /// <summary>
        /// Used to update the delay while animating expands and collapses.
        /// </summary>
        private void UpdateAnimationDelay()
        {
            // Maps the speed setting to a step delay in milliseconds; an unknown value leaves the
            // previous delay in place.
            switch (_AnimationSpeed)
            {
                case AnimationSpeed.NoAnimation:
                    _AnimationStepDelay = 1;
                    break;
                case AnimationSpeed.Fast:
                    _AnimationStepDelay = 5;
                    break;
                case AnimationSpeed.Medium:
                    _AnimationStepDelay = 10;
                    break;
                case AnimationSpeed.Slow:
                    _AnimationStepDelay = 15;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Used to return the control list.
        /// </summary>
        private Control[] GetControlList(Control ctrl)
        {
            // Walks the control tree depth-first, appending each descendant straight into
            // _ControlList right after its parent, so the list order matches the Y positions
            // captured with it.
            List<Control> returnList = new List<Control>();

            if (ctrl != null)
            {
                foreach (Control subControl in ctrl.Controls)
                {
                    _ControlList.Add(subControl);
 
                    if (subControl.Controls.Count > 0)
                    {
                        _ControlList.AddRange(GetControlList(subControl));
                    }
                }
            }

            return returnList.ToArray();
        }

        #region Thread-Safe Delegates

        /// <summary>
        /// Delegate types used to marshal calls with BeginInvoke, both onto the UI thread and onto
        /// a pool thread for the animation.
        /// </summary>
        private delegate void OnStatusChangedHandler(DropDownPanelEventArgs e);

        private delegate bool PerformAnimationHandler(AnimationState state);

        private delegate void RefreshHandler();

        #endregion
        
        #endregion

        #region Public Overrides

        /// <summary>
        /// Called from the animation callback on a worker thread, so it re-posts itself to the UI
        /// thread before touching the control.
        /// </summary>
        public override void Refresh()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new RefreshHandler(Refresh));
                return;
            }

            // A collapsed panel is forced to exactly the header height, covering any height left
            // over from layout or a resize.
            if (_AnimationState == AnimationState.Collapsed &&
                Height != _PanelHeader.Height)
            {
                Height = _PanelHeader.Height;
            }

            base.Refresh();
        }
        #endregion
    }
}
