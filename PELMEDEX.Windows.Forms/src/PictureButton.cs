using System.Drawing;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Control that displays an image and raises the Click event when the user clicks the picture.
    /// This is like a PictureBox but it supports a Hover image and changes the cursor type.
    /// </summary>
    public class PictureButton : PictureBox
    {
        /// <summary>
        /// Initializes a new instance of the PELMEDEX.Windows.Forms.PictureButton class.
        /// </summary>
        public PictureButton()
        {
            // Need to update images when enabled property is changed
            EnabledChanged += OnEnabledChanged;
            
            // This will change cursor to a hand when users hover our component
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Subscribed in the constructor, so enabling or disabling swaps the image at once.
        /// </summary>
        private void OnEnabledChanged(object sender, System.EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Gets or sets an image that is represented by a System.Drawing.Image. Also known
        /// as the normal image.
        /// </summary>
        public Image DefaultImage
        {
            get
            {
                return normalImage;
            }
            set
            {
                // Each image setter refreshes right away, so changing an image takes effect in the
                // current state without a mouse move.
                normalImage = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// Gets or sets an image that is represented by a System.Drawing.Image. This is the
        /// image shown when the mouse hovers over the picture.
        /// </summary>
        public Image HoverImage
        {
            get
            {
                return hoverImage;
            }
            set
            {
                hoverImage = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// Gets or sets an image that is represented by a System.Drawing.Image. This is the
        /// image shown when the component is disabled.
        /// </summary>
        public Image DisabledImage
        {
            get
            {
                return disabledImage;
            }
            set
            {
                disabledImage = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.MouseEnter event.
        /// </summary>
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hovering is tracked even while disabled, so the hover image appears if the control
            // is enabled with the pointer still over it.
            hovering = true;
            UpdateUI();
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.MouseLeave event.
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            hovering = false;
            UpdateUI();
        }

        /// <summary>
        /// The disabled state takes priority over hovering. Each call overwrites whatever was last
        /// assigned to the base Image property.
        /// </summary>
        private void UpdateUI()
        {
            if (Enabled)
            {
                if (hovering)
                {
                    Image = hoverImage;
                }
                else
                {
                    Image = normalImage;
                }
            }
            else
            {
                // If no DisabledImage is set, a disabled button shows no image at all.
                Image = disabledImage;
            }
        }

        #region Implementation

        private Image normalImage;
        private Image hoverImage;
        private Image disabledImage;
        private bool hovering;

        #endregion
    }
}
