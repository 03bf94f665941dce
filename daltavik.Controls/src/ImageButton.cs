/*
 * Shows one of four state images in a PictureBox and paints its Text over it. The mouse handlers
 * set two flags. Those handlers, a change of Enabled and every image setter call ShowState, which
 * picks the image for the current flags and assigns it to Image. OnPaint lets PictureBox draw that
 * image first and then draws the text centred on top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace daltavik.Controls
{
    /// <summary>
    /// A picture button. It shows NormalImage, HoverImage while the pointer is over it, DownImage
    /// while it is pressed and DisabledImage while it is disabled; a state without its own image
    /// shows NormalImage. Text is painted centred in ForeColor on top of the image.
    /// </summary>
    public class ImageButton : PictureBox
    {
        /// <summary>
        /// 按钮各状态的图片
        /// </summary>
        public class ImageType
        {
            public Image DisableImage { get; set; }
            public Image DownImage { get; set; }
            public Image HoverImage { get; set; }
            public Image NormalImage { get; set; }
            public Image UpImage { get; set; }
        }

        /// <summary>
        /// Set and cleared by the mouse handlers. isDown is set by a press of any mouse button,
        /// because OnMouseDown does not check which button was pressed.
        /// </summary>
        bool isHover = false, isDown = false;
        Image disabledImage, downImage, hoverImage, normalImage;

        public ImageType BackControlImage { get; set; }
        public object ButtonState { get; set; }
        public DialogResult DialogResult { get; set; }
        public Image UpImage { get; set; }

        public Image DisabledImage
        {
            get { return disabledImage; }
            // Each image setter calls ShowState, so a new image takes effect at once if it belongs
            // to the current state.
            set { disabledImage = value; ShowState(); }
        }

        public Image DownImage
        {
            get { return downImage; }
            set { downImage = value; ShowState(); }
        }

        public Image HoverImage
        {
            get { return hoverImage; }
            set { hoverImage = value; ShowState(); }
        }

        public Image NormalImage
        {
            get { return normalImage; }
            set { normalImage = value; ShowState(); }
        }

        private void ShowState()
        {
            // The checks run in this order: disabled, then pressed, then hovered. A disabled
            // button without disabledImage shows normalImage even while it is pressed. A press
            // with no downImage also shows normalImage, not hoverImage.
            Image stateImage = !Enabled ? disabledImage : isDown ? downImage : isHover ? hoverImage : null;
            // Any state whose image is null falls back to normalImage, and Image is null only when
            // normalImage is null too.
            Image = stateImage ?? normalImage;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isHover = true;
            ShowState();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isHover = false;
            ShowState();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            isDown = true;
            ShowState();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isDown = false;
            ShowState();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Enabled changes with no mouse event, so the image is recomputed here as well.
            ShowState();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Invalidating repaints the control, so OnPaint draws the new text.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The base paint draws Image first, so the text lands on top of it.
            base.OnPaint(pe);
            TextRenderer.DrawText(pe.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
