/*
 * A radio button that paints itself from two image sets, one for checked and one for unchecked,
 * each with normal, hover, pressed and disabled pictures. The mouse overrides keep two flags,
 * IsEnter and IsDown, which OnPaint reads to choose the picture. The text is drawn in black to the
 * right of the image and is shortened with an ellipsis when it does not fit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CustControls;
using System.ComponentModel;

namespace daltavik.Controls.EditControls
{
    public partial class NewRadioButton : RadioButton
    {
        /// <summary>
        /// IsEnter is true between mouse enter and leave, and IsDown between press and release;
        /// both are set after the base handler runs.
        /// </summary>
        bool IsDown = false, IsEnter = false;
        
        /// <summary>
        /// BtnBmp is a struct, so the Yes and No properties change the fields of YesBtn and NoBtn
        /// in place.
        /// </summary>
        public struct BtnBmp
        {
            public Bitmap Normal;
            public Bitmap MouseDown;
            public Bitmap MouseOn;
            public Bitmap Disabled;
        }
        private ControlImageA _checkRadioBtn;//选中按钮图片

        /// <summary>
        /// OnPaint draws from checkRadioBtn when Checked and from UnCheckRadioBtn otherwise; either
        /// may be null, in which case no image is drawn for that state.
        /// </summary>
        public ControlImageA checkRadioBtn
        {
            get { return _checkRadioBtn; }
            set { _checkRadioBtn = value; }
        }
        private ControlImageB _unCheckRadioBtn;//未选中按钮图片

        public ControlImageB UnCheckRadioBtn
        {
            get { return _unCheckRadioBtn; }
            set { _unCheckRadioBtn = value; }
        }

        BtnBmp YesBtn = new BtnBmp();
        BtnBmp NoBtn = new BtnBmp();

        public NewRadioButton()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Bitmap YesBtnNormal
        {
            get { return YesBtn.Normal; }
            set { YesBtn.Normal = value; }
        }
        public Bitmap YesBtnMouseOn
        {
            get { return YesBtn.MouseOn; }
            set { YesBtn.MouseOn = value; }
        }
        public Bitmap YesBtnMouseDown
        {
            get { return YesBtn.MouseDown; }
            set { YesBtn.MouseDown = value; }
        }

        public Bitmap YesBtnDisabled
        {
            get { return YesBtn.Disabled; }
            set { YesBtn.Disabled = value; }
        }

        public Bitmap NoBtnNormal
        {
            get { return NoBtn.Normal; }
            set { NoBtn.Normal = value; }
        }
        public Bitmap NoBtnMouseOn
        {
            get { return NoBtn.MouseOn; }
            set { NoBtn.MouseOn = value; }
        }
        public Bitmap NoBtnMouseDown
        {
            get { return NoBtn.MouseDown; }
            set { NoBtn.MouseDown = value; }
        }

        public Bitmap NoBtnDisabled
        {
            get { return NoBtn.Disabled; }
            set { NoBtn.Disabled = value; }
        }

        /// <summary>
        /// The background is filled over the clip area first, then one image is picked by Checked,
        /// then Enabled, then hover and press; an image that is not set is left out.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            // 绘制图像
            Graphics grfx = pevent.Graphics;
            // Painting over the clip area with BackColor hides what the base drawing produced,
            // leaving only the images and text drawn below.
            SolidBrush control = new SolidBrush(this.BackColor);
            grfx.FillRectangle(control, pevent.ClipRectangle);
            control.Dispose();

            // Draw Button BackgroundP
            Point imageLocation;
            // The image is centred vertically and moved down one pixel: a 24-pixel control with a
            // 16-pixel image gives y = (24 - 16) / 2 + 1 = 5. The checked image uses the same
            // offset, so both sets should be the same height. Without an unchecked normal image,
            // y falls back to 5.
            if (UnCheckRadioBtn != null && UnCheckRadioBtn.Normal != null)
                imageLocation = new Point(0, (this.Height - UnCheckRadioBtn.Normal.Height) / 2 + 1);
            else
                imageLocation = new Point(0, 5);
            // MouseDown appears only when IsEnter and IsDown are both true; a press after the
            // cursor has left counts as no hover, so Normal is drawn.
            if (!this.Checked)
            {
                if (this.Enabled)
                {
                    if (IsEnter)
                    {
                        if (IsDown)
                        {
                            if (UnCheckRadioBtn != null && UnCheckRadioBtn.MouseDown != null)
                                grfx.DrawImage(this.UnCheckRadioBtn.MouseDown, imageLocation.X, imageLocation.Y);
                        }
                        else if (UnCheckRadioBtn != null && UnCheckRadioBtn.MouseOn != null)
                            grfx.DrawImage(this.UnCheckRadioBtn.MouseOn, imageLocation.X, imageLocation.Y);
                    }
                    else if (UnCheckRadioBtn != null && UnCheckRadioBtn.Normal != null)
                        grfx.DrawImage(this.UnCheckRadioBtn.Normal, imageLocation.X, imageLocation.Y);
                }
                else
                {
                    if (UnCheckRadioBtn != null && UnCheckRadioBtn.Disabled != null)
                        grfx.DrawImage(this.UnCheckRadioBtn.Disabled, imageLocation.X, imageLocation.Y);
                }
            }
            else
            {
                if (this.Enabled)
                {
                    if (IsEnter)
                    {
                        if (IsDown)
                        {
                            if (checkRadioBtn != null && checkRadioBtn.MouseDown != null)
                                grfx.DrawImage(checkRadioBtn.MouseDown, imageLocation.X, imageLocation.Y);
                        }
                        else if (checkRadioBtn != null && checkRadioBtn.MouseOn != null)
                            grfx.DrawImage(checkRadioBtn.MouseOn, imageLocation.X, imageLocation.Y);
                    }
                    else if (checkRadioBtn != null && checkRadioBtn.Normal != null)
                        grfx.DrawImage(checkRadioBtn.Normal, imageLocation.X, imageLocation.Y);
                }
                else
                {
                    if (checkRadioBtn != null && checkRadioBtn.Disabled != null)
                        grfx.DrawImage(checkRadioBtn.Disabled, imageLocation.X, imageLocation.Y);
                }
            }
            // Text starts at x = 21, past the image column, and is centred vertically by its
            // measured height, with the y truncated toward zero.
            if (!string.IsNullOrEmpty(this.Text))
            {
                Graphics MyGraphics = this.CreateGraphics();
                string s = this.Text;
                SizeF sf = grfx.MeasureString(s, this.Font);
                SolidBrush brush = new SolidBrush(Color.Black);
                Rectangle textRect = new Rectangle(21, (int)((this.Height - sf.Height) / 2), this.Width - 21, (int)sf.Height);
                string dealStr = s;
                // Overflowing text loses one character at a time until the text plus the ellipsis
                // fits or the text is empty. With a 100-pixel control the area is 79 pixels wide,
                // so a string measuring 120 is cut until its start and three dots measure 79 or
                // less. An empty remainder still draws the dots alone.
                if (sf.Width > textRect.Width)
                {
                    while (MyGraphics.MeasureString(dealStr + "...", this.Font).Width > textRect.Width && dealStr != "")
                    {
                        dealStr = dealStr.Remove(dealStr.Length - 1);
                    }
                    dealStr = dealStr + "...";
                }
                MyGraphics.Dispose();
                // Drawing starts at the rectangle's corner without clipping to it, and the colour
                // is black regardless of ForeColor.
                grfx.DrawString(dealStr, this.Font, brush, textRect.Location);
                brush.Dispose();
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // The flags only feed the next paint; these overrides request no repaint themselves.
            IsDown = true;
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);
            IsEnter = true;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            IsDown = false;
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            IsEnter = false;
        }

        /// <summary>
        /// components is the container created in InitializeComponent; it is disposed only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
