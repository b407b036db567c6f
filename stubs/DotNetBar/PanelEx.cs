// Stand-in for DevComponents DotNetBar's PanelEx (a commercial control library that can't be had
// here): a Panel whose background is the system colour its Style names, with an optional
// single-line border. Only the members the project sets are here.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The parts of the colour scheme a panel colour can be taken from.
    /// </summary>
    public enum eColorSchemePart
    {
        None,
        PanelBackground,
        PanelBackground2,
        PanelBorder,
        PanelText
    }

    /// <summary>
    /// Panel border kinds.
    /// </summary>
    public enum eBorderType
    {
        None,
        SingleLine
    }

    /// <summary>
    /// A colour given by its part of the colour scheme.
    /// </summary>
    public class PanelStyleColor
    {
        public eColorSchemePart ColorSchemePart { get; set; }

        /// <summary>
        /// The system colour that stands for the scheme part; empty for None.
        /// </summary>
        public Color Color
        {
            get
            {
                switch (ColorSchemePart)
                {
                    case eColorSchemePart.PanelBackground: return SystemColors.ActiveCaption;
                    case eColorSchemePart.PanelBackground2: return SystemColors.GradientActiveCaption;
                    case eColorSchemePart.PanelBorder: return SystemColors.ControlDark;
                    case eColorSchemePart.PanelText: return SystemColors.ActiveCaptionText;
                    default: return Color.Empty;
                }
            }
        }
    }

    /// <summary>
    /// How a PanelEx paints itself.
    /// </summary>
    public class PanelStyle
    {
        public StringAlignment Alignment { get; set; }
        public PanelStyleColor BackColor1 { get; } = new PanelStyleColor();
        public PanelStyleColor BackColor2 { get; } = new PanelStyleColor();
        public eBorderType Border { get; set; }
        public PanelStyleColor BorderColor { get; } = new PanelStyleColor();
        public PanelStyleColor ForeColor { get; } = new PanelStyleColor();
        public int GradientAngle { get; set; }
    }

    /// <summary>
    /// A panel painted from its Style.
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color CanvasColor { get; set; }

        public PanelStyle Style { get; } = new PanelStyle();

        public bool TextDockConstrained { get; set; }

        /// <summary>
        /// The first background colour of the Style when it has one, so that child controls
        /// such as a title label take it up as their background.
        /// </summary>
        public override Color BackColor
        {
            get { return Style.BackColor1.ColorSchemePart != eColorSchemePart.None ? Style.BackColor1.Color : base.BackColor; }
            set { base.BackColor = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle bounds = ClientRectangle;
            if (Style.Border == eBorderType.SingleLine)
            {
                using (Pen pen = new Pen(Style.BorderColor.Color))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, bounds.Width - 1, bounds.Height - 1);
                }
            }
        }
    }
}
