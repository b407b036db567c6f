using System.Drawing;

namespace PELMEDEX.Windows.Forms.Audio
{
    /// <summary>
    /// A marked span of a recording, drawn on a PlaybackLocation bar: a coloured bar from
    /// StartValue to EndValue, an optional image at its start and a tooltip text.
    /// </summary>
    public class Annotation
    {
        /// <summary>
        /// Gets or sets the position where the annotation starts, in the control's value range.
        /// </summary>
        public long StartValue { get; set; }

        /// <summary>
        /// Gets or sets the position where the annotation ends; a value not above StartValue
        /// draws no bar.
        /// </summary>
        public long EndValue { get; set; }

        /// <summary>
        /// Gets or sets the image drawn centred on the start, or null for none.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the text shown as the annotation's tooltip.
        /// </summary>
        public string Text { get; set; }
    }
}
