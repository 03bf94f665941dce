/*
 * Shows an ordered list of media entries as CustomMenuItem panels stacked in a scrolling panel. A
 * toolbar of four image buttons adds, removes and moves the selected entry, and entries can also
 * be reordered by dragging. PanArrs holds the display order, and after each reorder ChangeSequence
 * rewrites every item's Tag, Name ("Ca_" plus index) and Top from its array position, because
 * selection, removal and the move buttons find items by those Tags and Names. Each item's mouse
 * events come back into this control, which tracks the selected item, paints every item from
 * shared image sets and raises events such as PlayStop, PlayEffection, ClearFile and
 * ChangeVideoNum for the host. A drag runs as MouDown, then repeated Moudrp calls that move a
 * translucent form and work out the drop index, then MouUp, which reorders the array and publishes
 * the new file list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using daltavik.Controls.win32;
using System.Drawing.Drawing2D;
using daltavik.Controls.Properties;
using System.IO;
using System.Security.Cryptography;
using daltavik.Controls.Win32;

using daltavik.Controls.Win32.Struct;
using CustControls;

namespace daltavik.Controls
{
    /// <summary>
    /// All list state lives in PanArrs and the fields below, and list items are created and added
    /// only by AddRange.
    /// </summary>
    public class CustomMenu : UserControl
    {
        /// <summary>
        /// 获取桌面DC
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr GetDC(IntPtr Hwnd);

        /// <summary>
        /// 释放原来的DC，影响到其他的的窗口操作。
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern int GdiFlush(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hwnd, IntPtr lpRect, bool bErase);

        [DllImport("user32")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        #region Private Type

        private System.ComponentModel.IContainer components = null;
        private ImageButton ItemMoveDown_Btn;
        private ImageButton ItemMoveUp_Btn;
        private ImageButton ClearFile_Btn;
        private ImageButton AddFile_Btn;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel HintPan;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Panel panelList;
        /// <summary>
        /// OldPanel is the item treated as selected for removal; it is set on press, on add and
        /// after a removal. PlayPan is the item last handed to PlayStop or PlayEffection. DownPan
        /// is scratch for the drag hit test. dragDownPan is the item the pointer was last over
        /// during a drag, and a non-null value at mouse up triggers the reorder.
        /// </summary>
        private CustomMenuItem OldPanel, PlayPan, DownPan, dragDownPan;
        /// <summary>
        /// Hit areas for the trim, effect and audio-stream buttons and for the thumbnail, in item
        /// client coordinates. All items share one set: PanelPaint rewrites them on every item
        /// paint, and PanelMouseMove tests against whatever the last paint left.
        /// </summary>
        private Rectangle TrimButtonRect;
        private Rectangle EffectionButtonRect;
        private Rectangle AudioStreamButtonRect;
        private Rectangle ThumRect;
        /// <summary>
        /// Index in PanArrs where a dropped item will go. PanelMoudrp sets it while dragging, and
        /// PanelMouUp passes it to ChangeLocation.
        /// </summary>
        private int PanLocation = 0;
        /// <summary>
        /// Backing store for ItemCount. AddRange, DelItem, ClearFile_Btn_Click and ClearAll keep it
        /// in step with PanArrs.Length; it is not computed from the array.
        /// </summary>
        int M_ItemCount;

        /// <summary>
        /// Copy of the screen area under the control's window, filled by TipCapture when a drag
        /// starts.
        /// </summary>
        daltavik.Controls.win32.ImageDc _backDc;
        /// <summary>
        /// Latest preview bitmap built by CopyDestBack and shown in pictureBox1.
        /// </summary>
        Bitmap bmp;
        /// <summary>
        /// True between an item's MouseDown and MouseUp. While it is set, hovering a button changes
        /// neither the item's cursor nor its BtnState.
        /// </summary>
        bool isMouseDown = false;
        /// <summary>
        /// Pointer position from the previous drag step. Comparing its Y with the current one tells
        /// whether the pointer is moving up or down.
        /// </summary>
        Point FLastPosition;
        /// <summary>
        /// Origin from which the drag form is first placed, less the grab offsets xL and yL.
        /// </summary>
        Point FDragStart;
        /// <summary>
        /// Records which of the two item buttons the pointer last hovered: true for the effect
        /// button, false for the trim button. Ca_MouseClick reads it to choose between
        /// PlayEffection and PlayStop.
        /// </summary>
        public bool isClickEffection = true;
        private ToolTip toolTip1 = new ToolTip();

        bool isFree = false;
        /// <summary>
        /// While true, setEnble leaves the move buttons alone; the IsError setter turns both off.
        /// </summary>
        bool isError = false;
        /// <summary>
        /// Display order of the items. After ChangeSequence, the item at index i has Tag i and Name
        /// "Ca_" + i. The array starts empty rather than null, so Length checks work before any
        /// add.
        /// </summary>
        private CustomMenuItem[] PanArrs = new CustomMenuItem[0];
        /// <summary>
        /// Drag phase flags. The list is cleared on every press and release, so it holds at most
        /// one phase at a time.
        /// </summary>
        private List<THeaderState> FStates = new List<THeaderState>();
        /// <summary>
        /// Backing field for CurrMenuItem. Change it only through the property, so that the items'
        /// IsMouseDown flags stay in step.
        /// </summary>
        private CustomMenuItem currMenuItem;
        /// <summary>
        /// Captions in display order, rebuilt as a new list by ChangeNum.
        /// </summary>
        public List<string> ListFile;



        /// <summary>
        /// Borderless, half-transparent window that carries the dragged item's image under the
        /// pointer.
        /// </summary>
        Form DragForm;
        /// <summary>
        /// Drag phases. This control only ever puts hsDragPending and hsDragging into FStates.
        /// </summary>
        enum THeaderState
        {
            hsAutoSizing,
            hsDragging,
            hsDragPending,
            hsLoading,
            hsTracking,
            hsTrackPending
        }

        #endregion
        #region 公开属性
        /// <summary>
        /// Copies of the move buttons' Enabled state for callers outside the control. The
        /// constructor, setEnble and IsError refresh them.
        /// </summary>
        public bool isMoveUpEnble;
        public bool isMoveDownEnble;
        /// <summary>
        /// Raised by Ca_AudioStreamChanged when an item reports a change. The sender is that item
        /// and the args are EventArgs.Empty.
        /// </summary>
        [Browsable(true)]
        [Description("当有列表项的媒体信息发生改变时")]
        public event EventHandler AudioStreamChanged;
        /// <summary>
        /// Item background set used when the list has no vertical scrollbar (items drawn 211 px
        /// wide); ItemImagesB is used when it has one. PanelPaint reads Default, MouseEnter or
        /// MouseDown by Panelstate without a null check, so both sets must be assigned before any
        /// item paints.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustControls.ControlImage ItemImagesA
        {
            get { return _itemImagesA; }
            set { _itemImagesA = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustControls.ControlImage ItemImagesB
        {
            get { return _itemImagesB; }
            set { _itemImagesB = value; }
        }
        /// <summary>
        /// Drawn into TrimButtonRect. The effect and audio-stream sets below go into
        /// EffectionButtonRect and AudioStreamButtonRect, and each picks its image by the item's
        /// Panelstate in the same way.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustControls.ControlImage CutButtonImages
        {
            get { return _cutButtonImages; }
            set { _cutButtonImages = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustControls.ControlImage EffectButtonImages
        {
            get { return _effectButtonImages; }
            set { _effectButtonImages = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustControls.ControlImage AudioStreamButtonImages
        {
            get { return _audioStreamButtonImages; }
            set { _audioStreamButtonImages = value; }
        }
        private CustControls.ControlImage _itemImagesA;
        private CustControls.ControlImage _itemImagesB;
        private CustControls.ControlImage _cutButtonImages;
        private CustControls.ControlImage _effectButtonImages;
        private CustControls.ControlImage _audioStreamButtonImages;
        #endregion


        /// <summary>
        /// Stored only through FileLength; nothing in this control computes it, unlike
        /// getCaptionLength.
        /// </summary>
        private long fileLength = 0;
        #region 构造

        /// <summary>
        /// Sets tooltip timing and starts with both move buttons off until setEnble finds a
        /// selected item. It then moves the preview panel and the four buttons onto their runtime
        /// parents.
        /// </summary>
        public CustomMenu()
        {
            InitializeComponent();

            // Tooltip delays in milliseconds.
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;

            // Only the remove button starts enabled. The field copies below record the initial
            // move-button state.
            ClearFile_Btn.Enabled = true;
            ItemMoveUp_Btn.Enabled = false;
            ItemMoveDown_Btn.Enabled = false;
            isMoveUpEnble = this.ItemMoveUp_Btn.Enabled;
            isMoveDownEnble = this.ItemMoveDown_Btn.Enabled;

            // HintPan lives inside panelList, so its Left and Top share the coordinates of the
            // items that PanelMouseDown and PanelMouseMove use to place it.
            this.HintPan.Parent = this.panelList;
            // Any wheel turn over the control moves focus to panelList, which is the
            // auto-scrolling panel.
            this.MouseWheel += panelList_MouseWheel;
            // Buttons sit 38 px apart: x is 17, 55, 93 and 131, at y 8. These replace the designer
            // positions and are relative to pictureBox2 once the parent assignments below run.
            this.AddFile_Btn.Location = new Point(17, 8);
            this.ClearFile_Btn.Location = new Point(17 + 38, 8);
            this.ItemMoveUp_Btn.Location = new Point(17 + 38 * 2, 8);
            this.ItemMoveDown_Btn.Location = new Point(17 + 38 * 3, 8);
            this.AddFile_Btn.Parent = this.pictureBox2;
            this.ClearFile_Btn.Parent = this.pictureBox2;
            this.ItemMoveDown_Btn.Parent = this.pictureBox2;
            this.ItemMoveUp_Btn.Parent = this.pictureBox2;
            // Colour used for captions, durations and the audio-stream button text in PanelPaint.
            this.ItemFontColor = Color.Black;
            
        }
        #endregion

        /// <summary>
        /// Disposes the designer container when there is one, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls: a 27 px strip docked at the top, the auto-scrolling list
        /// panel filling the rest, the hidden preview panel inside that list, and four image
        /// buttons. The constructor then overrides the buttons' positions and parents.
        /// </summary>
        private void InitializeComponent()
        {
            ImageButton.ImageType imageType1 = new ImageButton.ImageType();
            ImageButton.ImageType imageType2 = new ImageButton.ImageType();
            ImageButton.ImageType imageType3 = new ImageButton.ImageType();
            ImageButton.ImageType imageType4 = new ImageButton.ImageType();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.HintPan = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelList = new System.Windows.Forms.Panel();
            this.ItemMoveDown_Btn = new ImageButton();
            this.ItemMoveUp_Btn = new ImageButton();
            this.ClearFile_Btn = new ImageButton();
            this.AddFile_Btn = new ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.HintPan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ItemMoveDown_Btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemMoveUp_Btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearFile_Btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddFile_Btn)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(210, 27);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // HintPan
            // 
            this.HintPan.Controls.Add(this.pictureBox1);
            this.HintPan.Location = new System.Drawing.Point(41, 203);
            this.HintPan.Name = "HintPan";
            this.HintPan.Size = new System.Drawing.Size(120, 74);
            this.HintPan.TabIndex = 2;
            this.HintPan.Tag = "5000";
            this.HintPan.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(120, 74);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // panelList
            // 
            this.panelList.AutoScroll = true;
            this.panelList.BackColor = System.Drawing.Color.Transparent;
            this.panelList.Controls.Add(this.HintPan);
            this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelList.Location = new System.Drawing.Point(0, 27);
            this.panelList.Name = "panelList";
            this.panelList.Size = new System.Drawing.Size(210, 382);
            this.panelList.TabIndex = 1;
            this.panelList.SizeChanged += new System.EventHandler(this.panelList_SizeChanged);
            // 
            // ItemMoveDown_Btn
            // 
            this.ItemMoveDown_Btn.BackColor = System.Drawing.Color.Transparent;
            imageType1.DisableImage = null;
            imageType1.DownImage = null;
            imageType1.HoverImage = null;
            imageType1.NormalImage = null;
            imageType1.UpImage = null;
            this.ItemMoveDown_Btn.BackControlImage = imageType1;
            this.ItemMoveDown_Btn.ButtonState = null;
            this.ItemMoveDown_Btn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ItemMoveDown_Btn.DisabledImage = null;
            this.ItemMoveDown_Btn.DownImage = null;
            this.ItemMoveDown_Btn.HoverImage = null;
            this.ItemMoveDown_Btn.Location = new System.Drawing.Point(137, 66);
            this.ItemMoveDown_Btn.Name = "ItemMoveDown_Btn";
            this.ItemMoveDown_Btn.NormalImage = null;
            this.ItemMoveDown_Btn.Size = new System.Drawing.Size(12, 14);
            this.ItemMoveDown_Btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ItemMoveDown_Btn.TabIndex = 13;
            this.ItemMoveDown_Btn.TabStop = false;
            this.ItemMoveDown_Btn.UpImage = null;
            this.ItemMoveDown_Btn.Click += new System.EventHandler(this.ItemMoveDown_Btn_Click);
            // 
            // ItemMoveUp_Btn
            // 
            this.ItemMoveUp_Btn.BackColor = System.Drawing.Color.Transparent;
            imageType2.DisableImage = null;
            imageType2.DownImage = null;
            imageType2.HoverImage = null;
            imageType2.NormalImage = null;
            imageType2.UpImage = null;
            this.ItemMoveUp_Btn.BackControlImage = imageType2;
            this.ItemMoveUp_Btn.ButtonState = null;
            this.ItemMoveUp_Btn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ItemMoveUp_Btn.DisabledImage = null;
            this.ItemMoveUp_Btn.DownImage = null;
            this.ItemMoveUp_Btn.HoverImage = null;
            this.ItemMoveUp_Btn.Location = new System.Drawing.Point(97, 66);
            this.ItemMoveUp_Btn.Name = "ItemMoveUp_Btn";
            this.ItemMoveUp_Btn.NormalImage = null;
            this.ItemMoveUp_Btn.Size = new System.Drawing.Size(12, 14);
            this.ItemMoveUp_Btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ItemMoveUp_Btn.TabIndex = 12;
            this.ItemMoveUp_Btn.TabStop = false;
            this.ItemMoveUp_Btn.UpImage = null;
            this.ItemMoveUp_Btn.Click += new System.EventHandler(this.ItemMoveUp_Btn_Click);
            // 
            // ClearFile_Btn
            // 
            this.ClearFile_Btn.BackColor = System.Drawing.Color.Transparent;
            imageType3.DisableImage = null;
            imageType3.DownImage = null;
            imageType3.HoverImage = null;
            imageType3.NormalImage = null;
            imageType3.UpImage = null;
            this.ClearFile_Btn.BackControlImage = imageType3;
            this.ClearFile_Btn.ButtonState = null;
            this.ClearFile_Btn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ClearFile_Btn.DisabledImage = null;
            this.ClearFile_Btn.DownImage = null;
            this.ClearFile_Btn.HoverImage = null;
            this.ClearFile_Btn.Location = new System.Drawing.Point(57, 66);
            this.ClearFile_Btn.Name = "ClearFile_Btn";
            this.ClearFile_Btn.NormalImage = null;
            this.ClearFile_Btn.Size = new System.Drawing.Size(14, 11);
            this.ClearFile_Btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ClearFile_Btn.TabIndex = 11;
            this.ClearFile_Btn.TabStop = false;
            this.ClearFile_Btn.UpImage = null;
            this.ClearFile_Btn.Click += new System.EventHandler(this.ClearFile_Btn_Click);
            // 
            // AddFile_Btn
            // 
            this.AddFile_Btn.BackColor = System.Drawing.Color.Transparent;
            imageType4.DisableImage = null;
            imageType4.DownImage = null;
            imageType4.HoverImage = null;
            imageType4.NormalImage = null;
            imageType4.UpImage = null;
            this.AddFile_Btn.BackControlImage = imageType4;
            this.AddFile_Btn.ButtonState = null;
            this.AddFile_Btn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.AddFile_Btn.DisabledImage = null;
            this.AddFile_Btn.DownImage = null;
            this.AddFile_Btn.HoverImage = null;
            this.AddFile_Btn.Location = new System.Drawing.Point(17, 66);
            this.AddFile_Btn.Name = "AddFile_Btn";
            this.AddFile_Btn.NormalImage = null;
            this.AddFile_Btn.Size = new System.Drawing.Size(13, 14);
            this.AddFile_Btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.AddFile_Btn.TabIndex = 10;
            this.AddFile_Btn.TabStop = false;
            this.AddFile_Btn.UpImage = null;
            this.AddFile_Btn.Click += new System.EventHandler(this.AddFile_Btn_Click);
            // 
            // CustomMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panelList);
            this.Controls.Add(this.ItemMoveDown_Btn);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.ItemMoveUp_Btn);
            this.Controls.Add(this.ClearFile_Btn);
            this.Controls.Add(this.AddFile_Btn);
            this.Name = "CustomMenu";
            this.Size = new System.Drawing.Size(210, 409);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.HintPan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ItemMoveDown_Btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemMoveUp_Btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearFile_Btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddFile_Btn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Giving panelList focus lets the wheel scroll it even when the pointer is over another
        /// part of the control.
        /// </summary>
        void panelList_MouseWheel(object sender, MouseEventArgs e)
        {
            panelList.Focus();
        }

        /// <summary>
        /// Plain stored count. It is not read from PanArrs, so every path that adds or removes
        /// items adjusts it by hand; setEnble relies on it being right.
        /// </summary>
        public int ItemCount
        {
            get
            {
                return M_ItemCount;
            }
            set
            {
                M_ItemCount = value;
            }
        }

        /// <summary>
        /// Stored value only; the setter does no checking.
        /// </summary>
        public long FileLength
        {
            get
            {
                return fileLength;
            }
            set
            {
                fileLength = value;
            }
        }
        //播放器暂停或开始
        public delegate void PlayStopDel(string FilePath, bool Type = true);
        /// <summary>
        /// Raised with an item's Caption when that item's trim button is clicked, and when DelItem
        /// moves playback to a neighbour. The Type argument is never passed here, so handlers get
        /// its default of true.
        /// </summary>
        public event PlayStopDel PlayStop;
        //开始视频转换
        public delegate void PlayEffectionClick(string FilePath, bool Type = true);
        /// <summary>
        /// Raised with PlayPan's Caption when an item's effect button is clicked.
        /// </summary>
        public event PlayEffectionClick PlayEffection;
        //切换媒体
        public delegate void _ChangeVideoNumDel();
        /// <summary>
        /// Raised by ChangeNum after ListFile has been rebuilt.
        /// </summary>
        public event _ChangeVideoNumDel ChangeVideoNum;
        //item委托
        public delegate void _ItemMouseClick(string FilePath);
        /// <summary>
        /// Raised with the item's Caption when an item is double-clicked.
        /// </summary>
        public event _ItemMouseClick ItemMouseClick;
        //鼠标单击事件
        public delegate void _MouseClick(string FilePath);
        /// <summary>
        /// Hides the inherited Control.MouseClick. It is raised with the item's Caption when an
        /// item is clicked anywhere other than its two buttons.
        /// </summary>
        public event _MouseClick MouseClick;
        //添加文件
        public delegate void _AddFile();
        /// <summary>
        /// Raised by the add button. Nothing here adds an item in response; items appear only when
        /// AddRange is called.
        /// </summary>
        public event _AddFile AddFile;
        //清空文件
        public delegate void _ClearFile(string deleteFilePath, string newFilePath);
        /// <summary>
        /// Raised by the remove button with the removed item's Caption and the Caption of the item
        /// selected in its place.
        /// </summary>
        public event _ClearFile ClearFile;

        #region 添加媒体项
        /// <summary>
        /// Appends one item for FilePath, with a thumbnail loaded from the image file at CustImag
        /// and the given duration in seconds. Calls from other threads are marshalled with Invoke,
        /// and the created item comes back as object, which a caller can later pass to
        /// SetItemAudioStreams.
        /// </summary>
        public object AddRange(string FilePath, string CustImag, double FileDuration)
        {
            if (this.InvokeRequired)
            {
                return this.Invoke(new Func<string, string, double, object>(AddRange), FilePath, CustImag, FileDuration);
            }

            // Re-syncs the counter to the array, so the new item's index, Name and Tag equal the
            // old length. Example: with two items present, the new one becomes Ca_2 with Tag 2.
            ItemCount = PanArrs.Length;
            // Scrolling back to the top first makes the Top assigned below a position in the
            // unscrolled list.
            panelList.AutoScrollPosition = new Point(0, 0);
            CustomMenuItem Panel = new CustomMenuItem();
            // The image loads before anything else changes, so an unreadable file throws without
            // leaving a partial item.
            Bitmap bmpOriginal = new Bitmap(CustImag);
            // Originalbmp is a separate bitmap, so disposing bmpOriginal below leaves the
            // full-size copy that CopyDestBack later draws as the preview.
            Panel.Originalbmp = new Bitmap(bmpOriginal);
            Panel.ThumbnailPath = CustImag;
            // 41×40 matches the ThumRect that PanelPaint draws into.
            Panel.Thumbnail = ScaleImg(bmpOriginal, 41, 40);
            bmpOriginal.Dispose();

            Panel.Name = "Ca_" + ItemCount;
            Panel.Parent = panelList;
            // Provisional width; ChangeWidth below resets it to the scrollbar-dependent margin.
            Panel.Width = this.panelList.Width - 2;
            Panel.Height = 54;
            Panel.Left = 1;
            // Uses the same 56 px pitch as ChangeSequence, with the first item starting at 1.
            // Example: the third item (index 2) gets Top 112.
            Panel.Top = ItemCount == 0 ? 1 : ItemCount * 54 + 2 * ItemCount;
            Panel.Caption = FilePath;
            Panel.FileDuration = FileDuration;
            Panel.Tag = ItemCount;
            // The array grows by copying into a new array one slot longer, with the new item last.
            CustomMenuItem[] NewArr = new CustomMenuItem[PanArrs.Length + 1];
            PanArrs.CopyTo(NewArr, 0);
            NewArr[PanArrs.Length] = Panel;
            PanArrs = NewArr;
            ItemCount++;
            // Adding an item can bring up the vertical scrollbar, so every item's width is
            // refitted.
            ChangeWidth();
            // Plain mouse events drive hover, selection and button clicks. The item's own MouDown,
            // Moudrp and MouUp events drive drag reordering.
            Panel.MouseEnter += PanelMouseEnter;
            Panel.MouseLeave += PanelMouseLeave;
            Panel.MouseDown += PanelMouseDown;
            Panel.MouseUp += PanelMouseUp;
            Panel.MouseMove += PanelMouseMove;
            Panel.MouseDoubleClick += Ca_MouseDoubleClick;
            Panel.MouseClick += Ca_MouseClick;
            Panel.Paint += PanelPaint;
            Panel.Resize += PanelResize;
            Panel.Moudrp += PanelMoudrp;
            Panel.MouDown += PanelMouDown;
            Panel.MouUp += PanelMouUp;
            Panel.AudioStreamChanged += Ca_AudioStreamChanged;
            // The item added before this one loses its highlight.
            if (OldPanel != null)
            {
                OldPanel.Panelstate = 0;
                OldPanel.Invalidate();
            }
            OldPanel = Panel;

            // The first item added becomes PlayPan, so the click and delete paths that touch
            // PlayPan have an item to work with.
            if (ItemCount == 1)
            {
                PlayPan = Panel;
            }

            // From the second item on, the item named Ca_0 is made current and drawn selected.
            // Find must return at least one control, so an item with that name has to exist.
            if (ItemCount > 1)
            {
                Control ctrl = panelList.Controls.Find("Ca_0", true)[0];
                CustomMenuItem pan = (CustomMenuItem)ctrl;
                this.CurrMenuItem = pan;
                pan.Panelstate = 2;
                pan.Invalidate();
            }

            return Panel;
        }
        #endregion

        /// <summary>
        /// Passes the audio-stream names of mediaItem to the item obj, which must be a
        /// CustomMenuItem; any other object, or null, is ignored.
        /// </summary>
        public void SetItemAudioStreams(object obj, MediaItem mediaItem, bool isVideo)
        {
            CustomMenuItem menuItem = obj as CustomMenuItem;
            if (menuItem == null)
            {
                return;
            }

            Dictionary<int, string> dict = new Dictionary<int, string>();
            // The loop stops at whichever is smaller, the reported stream count or the array
            // length. Example: a count of 3 with two array entries gives keys 0 and 1 only.
            for (int i = 0; i < mediaItem.Info.m_AudioStreamCount && i < mediaItem.Info.m_AudioStreamInfo.Length; i++)
            {
                dict.Add(i, mediaItem.Info.m_AudioStreamInfo[i].m_audioStreamName);
            }
            // An AudioDisable value of 1 is passed on as the disabled flag; any other value counts
            // as enabled.
            menuItem.SetAudioStreamArr(dict,
                mediaItem.AudioStreamIndex,
                mediaItem.AudioDisable == 1,
                isVideo);
        }


        /// <summary>
        /// Handles a click on an item. A BtnState of 2 means the press began over the trim or
        /// effect button (PanelMouseDown sets it), and in that case the item becomes PlayPan and
        /// PlayEffection or PlayStop is raised according to isClickEffection. Any other click
        /// raises MouseClick and refreshes the move buttons.
        /// </summary>
        public void Ca_MouseClick(object sender, MouseEventArgs e)
        {
            CustomMenuItem Panel = (CustomMenuItem)sender;
            this.CurrMenuItem = Panel;

            // The button path runs only when the item's BtnType is 0, and it does not refresh the
            // move buttons.
            if (Panel.BtnState == 2)
            {
                Panel.BtnState = 0;
                if (Panel.BtnType == 0)
                {
                    // The old PlayPan is repainted before the reference moves to the clicked item.
                    PlayPan.Invalidate();
                    PlayPan = Panel;
                    if (isClickEffection)
                    {
                        if (PlayEffection != null)
                            PlayEffection(PlayPan.Caption);
                    }
                    else
                    {
                        if (PlayStop != null)
                            PlayStop(PlayPan.Caption);
                    }
                }
            }
            else
            {
                if (MouseClick != null)
                    MouseClick(Panel.Caption);
                Panel.BtnState = 0;
                setEnble();
            }
        }
        /// <summary>
        /// Makes the double-clicked item current and reports its Caption through ItemMouseClick.
        /// </summary>
        private void Ca_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CustomMenuItem Panel = (CustomMenuItem)sender;
            this.CurrMenuItem = Panel;
            if (ItemMouseClick != null)
                ItemMouseClick(Panel.Caption);
        }
        /// <summary>
        /// Returns the Caption of the item whose Tag equals index, or null when there is none. It
        /// scans panelList's children rather than PanArrs.
        /// </summary>
        public string GetItemCaption(int index)
        {
            for (int i = 0; i < this.panelList.Controls.Count; i++)
            {
                // The type test keeps out HintPan, whose Tag also converts to a number.
                if (index == Convert.ToInt32(this.panelList.Controls[i].Tag) && this.panelList.Controls[i] is CustomMenuItem)
                {
                    CustomMenuItem pan = (CustomMenuItem)this.panelList.Controls[i];
                    return pan.Caption;
                }
            }

            return null;
        }

        #region 设置菜单宽度
        /// <summary>
        /// Fits every item's width to panelList: 18 px narrower when the vertical scrollbar shows,
        /// leaving room for it, and 1 px narrower otherwise. Example: with a panel 210 px wide,
        /// items become 192 px or 209 px.
        /// </summary>
        private void ChangeWidth()
        {
            if (panelList.VerticalScroll.Visible)
            {
                for (int i = 0; i < PanArrs.Length; i++)
                {
                    if (PanArrs[i] != null)
                        PanArrs[i].Width = panelList.Width - 18;
                }
            }
            else
            {
                for (int i = 0; i < PanArrs.Length; i++)
                {
                    if (PanArrs[i] != null)
                        PanArrs[i].Width = panelList.Width - 1;
                }
            }
        }
        #endregion

        #region 改变媒体Item位置
        /// <summary>
        /// Rewrites each item's Top, Tag and Name from its position in PanArrs, and publishes the
        /// captions in that order to ffPlayer.NativeConstants.OpenFiles. Every reorder calls it so
        /// that the name lookups "Ca_" + i and the Tag-as-index uses stay true.
        /// </summary>
        private void ChangeSequence()
        {
            // Positions are assigned in unscrolled coordinates, so the scroll position is reset
            // first.
            panelList.AutoScrollPosition = new Point(0, 0);
            // The shared list is replaced as a whole with a fresh array of the current length.
            ffPlayer.NativeConstants.OpenFiles = new string[PanArrs.Length];
            for (int i = 0; i < PanArrs.Length; i++)
            {
                // Example: index 3 gets Top 168.
                PanArrs[i].Top = 54 * i + 2 * i;
                PanArrs[i].Tag = i;
                PanArrs[i].Name = "Ca_" + i;
                ffPlayer.NativeConstants.OpenFiles[i] = PanArrs[i].Caption;
            }
        }
        #endregion
        #region 拖拽控件时触发

        /// <summary>
        /// Starts a possible drag: FStates holds only hsDragPending. The press point is converted
        /// into list-panel coordinates.
        /// </summary>
        private void PanelMouDown(object sender, Point p)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            FStates.Clear();
            FStates.Add(THeaderState.hsDragPending);
            Panel pp = (Panel)Pan.Parent;
            FLastPosition = pp.PointToClient(p);
        }

        /// <summary>
        /// Ends a drag. The list is reordered only if a drag form was shown and the pointer passed
        /// over another item, which leaves dragDownPan set. ChangeNum then rebuilds ListFile and
        /// raises ChangeVideoNum.
        /// </summary>
        private void PanelMouUp(object sender, Point p)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            FStates.Clear();
            if (DragForm != null)
            {
                if (dragDownPan != null)
                {
                    dragDownPan.DragState = 0;
                    dragDownPan.Invalidate();

                    ChangeLocation(Pan, PanLocation);
                    ChangeNum();
                }
                DragForm.Close();
            }
        }
        /// <summary>
        /// Moves TempPan to index PanLocation and shifts the items between its old and new index by
        /// one place. The direction comes from comparing its Tag with dragDownPan's. Example: in
        /// A,B,C,D, dragging B down to 3 gives A,C,D,B, and dragging D up to 1 gives A,D,B,C.
        /// </summary>
        private void ChangeLocation(CustomMenuItem TempPan, int PanLocation)
        {
            int originalId = Convert.ToInt32(TempPan.Tag);//原来所处的位置
            int destinationId = Convert.ToInt32(dragDownPan.Tag);//拖放目的位置
            if (originalId < destinationId)
            {
                // Moving down, each later item shifts one place up, up to the drop index.
                for (int i = originalId; i < PanLocation; i++)
                {
                    PanArrs[i] = PanArrs[i + 1];
                }
                PanArrs[PanLocation] = TempPan;
                ChangeSequence();
            }
            if (originalId > destinationId)
            {
                // Moving up, each earlier item shifts one place down, down to the drop index.
                for (int i = originalId; i > PanLocation; i--)
                {
                    PanArrs[i] = PanArrs[i - 1];
                }
                PanArrs[PanLocation] = TempPan;
                ChangeSequence();
            }
            // The parameter hides the field of the same name, so the reset below changes only the
            // local copy; the field keeps its value until the next drag sets it.
            DragForm.Dispose();
            PanLocation = 0;
            dragDownPan = null;
        }

        /// <summary>
        /// Called for each pointer move of an item during a press. On the first call after a press
        /// it builds and shows the drag form and switches the state to dragging. On every dragging
        /// call it moves the form and works out which item is under the pointer and where the
        /// dragged item would land. p is in screen coordinates; xL and yL are the grab offset
        /// inside the item.
        /// </summary>
        private void PanelMoudrp(object sender, Point p, Image PanBmp, int xL, int yL)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            if (FStates.Contains(THeaderState.hsDragPending))
            {
                //移动窗体
                DragForm = new Form();
                DragForm.FormBorderStyle = FormBorderStyle.None;
                DragForm.Size = new Size(Pan.Width, Pan.Height); //窗体大小
                DragForm.StartPosition = FormStartPosition.Manual; //窗体的位置由Location属性决定
                // xL and yL keep the image under the pointer at the same offset at which the item
                // was grabbed.
                DragForm.Location = new Point(FDragStart.X - xL, FDragStart.Y - yL);

                PictureBox PcPanel = new PictureBox();
                PcPanel.Location = new Point(0, 0);
                PcPanel.Size = DragForm.Size;
                PcPanel.Image = PanBmp;

                DragForm.Name = "dragform";
                DragForm.Controls.Add(PcPanel);
                DragForm.Load += new EventHandler(DragLoad);
                DragForm.ShowInTaskbar = false;//不在任务管理器中显示
                DragForm.Show();
                // Opacity is set after Show, so the form is already on screen when it turns
                // half-transparent.
                DragForm.Opacity = 0.5;
                // Takes a screen copy of the control's area when the drag begins.
                TipCapture();
                FStates.Remove(THeaderState.hsDragPending);
                FStates.Add(THeaderState.hsDragging);
            }
            if (FStates.Contains(THeaderState.hsDragging))
            {
                // The form follows the pointer, and the pointer is converted into list-panel
                // coordinates for the hit test against item bounds.
                DragForm.Location = new Point(p.X - xL, p.Y - yL);
                Panel Pp = (Panel)Pan.Parent;
                Point DownP = Pp.PointToClient(p);
                // Every item other than the dragged one is tested against its full rectangle and
                // its upper and lower halves.
                for (int i = 0; i < PanArrs.Length; i++)
                {
                    DownPan = PanArrs[i];
                    if (DownPan != Pan)
                    {
                        Rectangle ItemRect = new Rectangle(DownPan.Left, DownPan.Top, DownPan.Width, DownPan.Height);
                        Rectangle ItemUpRect = new Rectangle(DownPan.Left, DownPan.Top, DownPan.Width, DownPan.Height / 2);
                        Rectangle ItemDonRect = new Rectangle(DownPan.Left, DownPan.Top + DownPan.Height / 2, DownPan.Width, DownPan.Height / 2);

                        if (ItemRect.Contains(DownP.X, DownP.Y))
                        {
                            // On a new target the index starts at the dragged item's own, so a
                            // half that sets none drops it where it was.
                            if (DownPan != dragDownPan)
                                PanLocation = Convert.ToInt32(Pan.Tag);
                            // Dragging upward (the target sits above the source): the lower half
                            // while moving down gives target + 1, and the upper half while moving
                            // up gives target. Example: dragging item 4 over item 1 gives 2 or 1
                            // respectively.
                            if (Convert.ToInt32(Pan.Tag) > Convert.ToInt32(DownPan.Tag))//拖动方向向上  记录拖拽控件插入的位置
                            {
                                if (ItemDonRect.Contains(DownP.X, DownP.Y) && FLastPosition.Y < p.Y)
                                {
                                    DownPan.DragState = 2;
                                    DownPan.Invalidate();
                                    PanLocation = Convert.ToInt32(DownPan.Tag) + 1;
                                }

                                if (ItemUpRect.Contains(DownP.X, DownP.Y) && FLastPosition.Y > p.Y)
                                {
                                    DownPan.DragState = 1;
                                    DownPan.Invalidate();
                                    PanLocation = Convert.ToInt32(DownPan.Tag);
                                }
                            }
                            // Dragging downward: the lower half while moving down gives target,
                            // and the upper half while moving up gives target - 1. Example:
                            // dragging item 1 over item 4 gives 4 or 3.
                            if (Convert.ToInt32(Pan.Tag) < Convert.ToInt32(DownPan.Tag))
                            {
                                if (ItemDonRect.Contains(DownP.X, DownP.Y) && FLastPosition.Y < p.Y)
                                {
                                    DownPan.DragState = 2;
                                    DownPan.Invalidate();
                                    PanLocation = Convert.ToInt32(DownPan.Tag);
                                }

                                if (ItemUpRect.Contains(DownP.X, DownP.Y) && FLastPosition.Y > p.Y)
                                {
                                    DownPan.DragState = 1;
                                    DownPan.Invalidate();
                                    PanLocation = Convert.ToInt32(DownPan.Tag) - 1;
                                }
                            }
                            // Remembered as the drop target; PanelMouUp reads it.
                            dragDownPan = DownPan;
                        }
                        else
                        {
                            // Items not under the pointer lose their insertion bar.
                            DownPan.DragState = 0;
                            DownPan.Invalidate();
                        }
                    }
                }
                FLastPosition = p;
            }
        }
        private void DragLoad(object sender, EventArgs e)
        {
        }
        #endregion
        #region FillDragRectangles
        /// <summary>
        /// Splits a DragWidth×DragHeight area shifted by (DeltaX, DeltaY) into the region that
        /// moves (RScroll) and the strips around it, returning them through ref. A branch assigns
        /// only the rectangles it uses, so the others keep the caller's values. Example: 100×50
        /// with DeltaX 10 and DeltaY 0 gives RScroll (0,0,90,50), RSamp1 (0,0,10,50) and RDraw1
        /// (90,0,10,50).
        /// </summary>
        private void FillDragRectangles(
          int DragWidth,
          int DragHeight,
          int DeltaX,
          int DeltaY,
            ref Rectangle RClip,
            ref Rectangle RScroll, ref Rectangle RSamp1,
            ref Rectangle RSamp2, ref Rectangle RDraw1,
            ref Rectangle RDraw2)
        {
            RClip = new Rectangle(0, 0, DragWidth, DragHeight);
            if (DeltaX > 0)
            {

                if (DeltaY == 0)
                {
                    RScroll = new Rectangle(0, 0, DragWidth - DeltaX, DragHeight);
                    RSamp1 = new Rectangle(0, 0, DeltaX, DragHeight);
                    RDraw1 = new Rectangle(DragWidth - DeltaX, 0, DeltaX, DragHeight);
                }

                else if (DeltaY < 0)
                {
                    RScroll = new Rectangle(0, -DeltaY, DragWidth - DeltaX, DragHeight);
                    RSamp1 = new Rectangle(0, 0, DeltaX, DragHeight);
                    RSamp2 = new Rectangle(DeltaX, DragHeight + DeltaY, DragWidth - DeltaX, -DeltaY);
                    RDraw1 = new Rectangle(0, 0, DragWidth - DeltaX, -DeltaY);
                    RDraw2 = new Rectangle(DragWidth - DeltaX, 0, DeltaX, DragHeight);
                }
                else
                {
                    RScroll = new Rectangle(0, 0, DragWidth - DeltaX, DragHeight - DeltaY);
                    RSamp1 = new Rectangle(0, 0, DeltaX, DragHeight);
                    RSamp2 = new Rectangle(DeltaX, 0, DragWidth - DeltaX, DeltaY);
                    RDraw1 = new Rectangle(0, DragHeight - DeltaY, DragWidth - DeltaX, DeltaY);
                    RDraw2 = new Rectangle(DragWidth - DeltaX, 0, DeltaX, DragHeight);
                }
            }
            else
            {
                // With no horizontal shift, only RScroll, RSamp2 and RDraw2 are set. A zero DeltaY
                // lands in the second branch and yields zero-height strips.
                if (DeltaX == 0)
                {
                    if (DeltaY < 0)
                    {
                        RScroll = new Rectangle(0, -DeltaY, DragWidth, DragHeight);
                        RSamp2 = new Rectangle(0, DragHeight + DeltaY, DragWidth, -DeltaY);
                        RDraw2 = new Rectangle(0, 0, DragWidth, -DeltaY);
                    }
                    else
                    {
                        RScroll = new Rectangle(0, 0, DragWidth, DragHeight - DeltaY);
                        RSamp2 = new Rectangle(0, 0, DragWidth, DeltaY);
                        RDraw2 = new Rectangle(0, DragHeight - DeltaY, DragWidth, DeltaY);
                    }
                }
                else
                    if (DeltaY > 0)
                    {
                        RScroll = new Rectangle(-DeltaX, 0, DragWidth, DragHeight);
                        RSamp1 = new Rectangle(0, 0, DragWidth + DeltaX, DeltaY);
                        RSamp2 = new Rectangle(DragWidth + DeltaX, 0, -DeltaX, DragHeight);
                        RDraw1 = new Rectangle(0, 0, -DeltaX, DragHeight);
                        RDraw2 = new Rectangle(-DeltaX, DragHeight - DeltaY, DragWidth + DeltaX, DeltaY);
                    }
                    else
                    {
                        // A negative DeltaX with no vertical shift sets only RScroll, RSamp1 and
                        // RDraw1.
                        if (DeltaY == 0)
                        {
                            RScroll = new Rectangle(-DeltaX, 0, DragWidth, DragHeight);
                            RSamp1 = new Rectangle(DragWidth + DeltaX, 0, -DeltaX, DragHeight);
                            RDraw1 = new Rectangle(0, 0, -DeltaX, DragHeight);
                        }
                        else
                        {
                            RScroll = new Rectangle(-DeltaX, -DeltaY, DragWidth, DragHeight);
                            RSamp1 = new Rectangle(0, DragHeight + DeltaY, DragWidth + DeltaX, -DeltaY);
                            RSamp2 = new Rectangle(DragWidth + DeltaX, 0, -DeltaX, DragHeight);
                            RDraw1 = new Rectangle(0, 0, -DeltaX, DragHeight);
                            RDraw2 = new Rectangle(-DeltaX, 0, DragWidth + DeltaX, -DeltaY);
                        }
                    }
            }
        }
        #endregion

        #region 删除某项Item
        /// <summary>
        /// Removes OldPanel, found by its Tag, from the list, and moves the selection and playback
        /// to a neighbour. With an empty list or no OldPanel it does nothing.
        /// </summary>
        public void DelItem()
        {
            if (PanArrs.Length == 0) return;
            if (OldPanel != null)
            {
                int index = Convert.ToInt32(OldPanel.Tag);
                // The item is disposed before the array is rebuilt without that index.
                PanArrs[index].Dispose();

                CustomMenuItem[] TempArr = new CustomMenuItem[PanArrs.Length - 1];
                int k = 0;
                for (int i = 0; i < PanArrs.Length; i++)
                {
                    if (i != index)
                    {
                        TempArr[k] = PanArrs[i];
                        k++;
                    }
                }
                PanArrs = TempArr;
                // When the removed item was the only one, the search below finds nothing, so no
                // item is selected and no event is raised.
                ItemCount--;
                CustomMenuItem FocusItem = null;
                // This search still sees the old Tags, because ChangeSequence renumbers only
                // afterwards. With index > 0 it finds the item that preceded the removed one, with
                // index 0 the one that followed it, selects it and sends it to PlayStop.
                for (int j = 0; j < PanArrs.Length; j++)
                {
                    if (index != 0 && Convert.ToInt32(PanArrs[j].Tag) == index - 1)
                    {
                        FocusItem = PanArrs[j];
                        this.CurrMenuItem = FocusItem;
                        FocusItem.Panelstate = 2;
                        FocusItem.Invalidate();
                        OldPanel = FocusItem;
                        this.ScrollControlIntoView(OldPanel);
                        PlayPan.BtnType = 0;
                        PlayPan.Invalidate();
                        PlayPan = FocusItem;
                        if (PlayStop != null)
                        {
                            PlayStop(PlayPan.Caption);
                        }
                    }
                    if (index == 0 && Convert.ToInt32(PanArrs[j].Tag) == index + 1)
                    {
                        FocusItem = PanArrs[j];
                        this.CurrMenuItem = FocusItem;
                        FocusItem.Panelstate = 2;
                        FocusItem.Invalidate();
                        OldPanel = FocusItem;
                        this.ScrollControlIntoView(OldPanel);
                        PlayPan = FocusItem;
                        if (PlayStop != null)
                        {
                            PlayStop(PlayPan.Caption);
                        }
                    }
                }
                // Renumbering runs after the neighbour search. Example: old Tags 0, 1, 3 become 0,
                // 1, 2.
                ChangeSequence();
                ChangeWidth();
            }
        }
        #endregion

        #region 清空所有项
        /// <summary>
        /// Disposes every item and empties the list, the count, OldPanel and PlayPan. It raises no
        /// event, and leaves ListFile, OpenFiles and CurrMenuItem as they were.
        /// </summary>
        public void ClearAll()
        {
            for (int i = 0; i < PanArrs.Length; i++)
            {
                PanArrs[i].Dispose();
            }
            PanArrs = new CustomMenuItem[0];
            ItemCount = 0;
            OldPanel = null;
            PlayPan = null;
        }
        #endregion

        #region  媒体文件项事件
        #region  媒体文件项尺寸改变
        /// <summary>
        /// The item's painting depends on its width, so a resize repaints it.
        /// </summary>
        private void PanelResize(object sender, EventArgs e)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            Pan.Invalidate();
        }
        #endregion

        #region  媒体文件项鼠标移动
        /// <summary>
        /// Shows or hides the preview while the pointer is over the thumbnail, and tracks hover
        /// over the two item buttons. Both tests use the hit areas from the most recent PanelPaint.
        /// </summary>
        private void PanelMouseMove(object sender, MouseEventArgs e)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            if (ThumRect.Contains(e.X, e.Y))
            {
                toolTip1.Active = false;
                // The preview is built and placed only when it becomes visible, not on every move.
                if (!HintPan.Visible)
                {
                    HintPan.BringToFront();
                    // With less than 100 px between the item's bottom and the control's bottom,
                    // the preview goes above the item. Example: Height 409, Top 280 and item
                    // height 54 leave 75 px, so the preview's Top is 205.
                    if (this.Height - Pan.Top - Pan.Height < 100)
                    {
                        HintPan.Left = ThumRect.Left;
                        HintPan.Top = Pan.Top - 75;
                    }
                    else
                    {
                        HintPan.Left = ThumRect.Left;
                        HintPan.Top = Pan.Height + Pan.Top;
                    }
                    HintPan.Width = 120;
                    HintPan.Height = 80;
                    // Rebuilds the preview image from the item's full-size copy each time it
                    // appears.
                    CopyDestBack(Pan.Originalbmp);
                    HintPan.Visible = true;
                }
            }
            else
            {
                HintPan.Visible = false;
            }
            // Hovering a button sets isClickEffection, which the next click reads. Cursor and
            // BtnState change only when no press is in progress.
            if (TrimButtonRect.Contains(e.X, e.Y))
            {
                isClickEffection = false;
                toolTip1.Active = false;
                if (!isMouseDown)
                {
                    Pan.Cursor = Cursors.Hand;
                    if (Pan.BtnState != 1)
                    {
                        Pan.BtnState = 1;
                        Pan.Invalidate();
                    }
                }
            }
            else if (EffectionButtonRect.Contains(e.X, e.Y))
            {
                isClickEffection = true;
                toolTip1.Active = false;
                if (!isMouseDown)
                {
                    Pan.Cursor = Cursors.Hand;
                    if (Pan.BtnState != 1)
                    {
                        Pan.BtnState = 1;
                        Pan.Invalidate();
                    }
                }
            }
            else
            {
                Pan.Cursor = Cursors.Default;
                if (Pan.BtnState != 0)
                {
                    Pan.BtnState = 0;
                    Pan.Invalidate();
                }
            }
        }
        #endregion

        #region  媒体文件项鼠标按下
        /// <summary>
        /// Selects the pressed item and clears the previous one. If the press lands on a hovered
        /// button, BtnState goes to 2, which Ca_MouseClick treats as a button click. WinForms
        /// raises MouseDown before MouseClick, so that ordering is what carries the state across.
        /// </summary>
        private void PanelMouseDown(object sender, EventArgs e)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            panelList.Focus();
            if (OldPanel != null)
            {
                OldPanel.Panelstate = 0;
                OldPanel.Invalidate();
            }

            // AddRange highlights Ca_0 without making it OldPanel, so that item is cleared
            // explicitly when another one is pressed.
            if (Convert.ToInt32(Pan.Tag) != 0)
            {
                Control ctrl = panelList.Controls.Find("Ca_0", true)[0];
                CustomMenuItem pan = (CustomMenuItem)ctrl;
                pan.Panelstate = 0;
                pan.Invalidate();
            }
            Pan.Panelstate = 2;
            if (Pan.BtnState == 1)
            {
                Pan.BtnState = 2;
            }
            Pan.Invalidate();
            OldPanel = Pan;
            isMouseDown = true;
        }
        #endregion

        #region  媒体文件项鼠标弹起
        /// <summary>
        /// Ends the press and scrolls the released item into view.
        /// </summary>
        private void PanelMouseUp(object sender, EventArgs e)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            isMouseDown = false;
            Pan.Invalidate();
            this.ScrollControlIntoView(Pan);
        }
        #endregion

        #region 媒体文件项鼠标离开
        /// <summary>
        /// A selected item (Panelstate 2) keeps its look when the pointer leaves or enters. Other
        /// items switch between 0 (normal) and 1 (hover). Leaving any item hides the preview.
        /// </summary>
        private void PanelMouseLeave(object sender, EventArgs e)
        {

            CustomMenuItem Pan = (CustomMenuItem)sender;
            HintPan.Visible = false;
            if (Pan.Panelstate == 2)
            {
                return;
            }
            Pan.Panelstate = 0;
            Pan.Invalidate();


        }
        /// <summary>
        /// Forwards an item's audio-stream change with the item as sender.
        /// </summary>
        void Ca_AudioStreamChanged(object sender, EventArgs e)
        {
            if (AudioStreamChanged != null)
            {
                AudioStreamChanged(sender, EventArgs.Empty);
            }
        }
        #endregion

        #region  媒体文件项鼠标进入
        /// <summary>
        /// Marks an unselected item as hovered; a selected item keeps its look.
        /// </summary>
        private void PanelMouseEnter(object sender, EventArgs e)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            if (Pan.Panelstate == 2)
            {
                return;
            }
            Pan.Panelstate = 1;
            Pan.Invalidate();
        }
        #endregion

        #region  媒体文件项重绘
        /// <summary>
        /// Paints one item: a background and three button images chosen by Panelstate, the
        /// shortened file name, the duration, the thumbnail and any drag insertion bar. The layout
        /// shifts left when the list shows a vertical scrollbar, and the shared hit-area fields are
        /// rewritten as a side effect.
        /// </summary>
        private void PanelPaint(object sender, PaintEventArgs e)
        {
            CustomMenuItem Pan = (CustomMenuItem)sender;
            Rectangle rect;

            // With the scrollbar, the item is drawn 196 px wide and the buttons move 15 to 16 px
            // left.
            if (panelList.VerticalScroll.Visible)
            {
                rect = new Rectangle(0, 0, 196, 54);
                TrimButtonRect = new Rectangle(136, 30, 24, 20);
                EffectionButtonRect = new Rectangle(167, 30, 24, 20);
                AudioStreamButtonRect = new Rectangle(50, 30, 74, 21);
                Pan.AudioStreamBtn.Location = new Point(50, 30);
            }
            else
            {
                rect = new Rectangle(0, 0, 211, 54);
                TrimButtonRect = new Rectangle(151, 30, 24, 20);
                EffectionButtonRect = new Rectangle(183, 30, 24, 20);
                AudioStreamButtonRect = new Rectangle(55, 30, 74, 21);
                Pan.AudioStreamBtn.Location = new Point(55, 30);
            }
            Pan.AudioStreamBtn.ForeColor = ItemFontColor;
            // A Panelstate other than 0, 1 or 2 draws no background or button images.
            if (Pan.Panelstate == 2)
            {
                if (panelList.VerticalScroll.Visible)
                {
                    e.Graphics.DrawImage(this.ItemImagesB.MouseDown, rect);
                }
                else
                {
                    e.Graphics.DrawImage(this.ItemImagesA.MouseDown, rect);
                }
                e.Graphics.DrawImage(this.CutButtonImages.MouseDown, TrimButtonRect);
                e.Graphics.DrawImage(this.EffectButtonImages.MouseDown, EffectionButtonRect);
                e.Graphics.DrawImage(this.AudioStreamButtonImages.MouseDown, AudioStreamButtonRect);
            }
            else
            {
                if (Pan.Panelstate == 1)
                {
                    if (panelList.VerticalScroll.Visible)
                    {
                        e.Graphics.DrawImage(this.ItemImagesB.MouseEnter, rect);
                    }
                    else
                    {
                        e.Graphics.DrawImage(this.ItemImagesA.MouseEnter, rect);
                    }
                    e.Graphics.DrawImage(this.CutButtonImages.MouseEnter, TrimButtonRect);
                    e.Graphics.DrawImage(this.EffectButtonImages.MouseEnter, EffectionButtonRect);
                    e.Graphics.DrawImage(this.AudioStreamButtonImages.MouseEnter, AudioStreamButtonRect);
                }
                if (Pan.Panelstate == 0)
                {
                    if (panelList.VerticalScroll.Visible)
                    {
                        e.Graphics.DrawImage(this.ItemImagesB.Default, rect);

                    }
                    else
                    {
                        e.Graphics.DrawImage(this.ItemImagesA.Default, rect);
                    }
                    e.Graphics.DrawImage(this.CutButtonImages.Default, TrimButtonRect);
                    e.Graphics.DrawImage(this.EffectButtonImages.Default, EffectionButtonRect);
                    e.Graphics.DrawImage(this.AudioStreamButtonImages.Default, AudioStreamButtonRect);

                }
            }

            Font drawFont = new Font("Microsoft Sans Serif", 9);
            SolidBrush drawBrush = new SolidBrush(ItemFontColor);
            SolidBrush drawBrush1 = new SolidBrush(ItemFontColor);

            Graphics lsGraphics = this.CreateGraphics();
            string TempStr = Path.GetFileName(Pan.Caption);
            SizeF StrSize = lsGraphics.MeasureString(TempStr, drawFont);
            string ShorTemp = Path.GetExtension(Pan.Caption).ToUpper();

            string tempcopy = TempStr;
            int TempInt = 62;
            // The control's width cancels out, so the limit is TrimButtonRect.Left minus 62: 89 px
            // without a scrollbar and 74 px with one.
            if (StrSize.Width > this.Width - TempInt - (this.Width - TrimButtonRect.Left))
            {
                // Characters come off the end of the whole file name, extension included, until
                // name + "..." + upper-cased extension fits or the name is empty. A result looks
                // like "holiday_c....MP4", where the extension's own dot makes four dots.
                while (lsGraphics.MeasureString(tempcopy + "..." + ShorTemp, drawFont).Width >
                    this.Width - TempInt - (this.Width - TrimButtonRect.Left) && tempcopy != "")
                {
                    tempcopy = tempcopy.Remove(tempcopy.Length - 1);
                }
                tempcopy = tempcopy + "..." + ShorTemp;
            }
            // Convert.ToInt32 rounds the duration to the nearest second, ties to even, before
            // formatting.
            string strTimes = returnFullTimes(Convert.ToInt32(Pan.FileDuration));
            lsGraphics.Dispose();

            PointF stringPoint = new PointF(55, 5);
            e.Graphics.DrawString(tempcopy, drawFont, drawBrush, stringPoint);

            PointF stringPointTime;
            if (panelList.VerticalScroll.Visible)
            {
                stringPointTime = new PointF(135, 5);
            }
            else
            {
                stringPointTime = new PointF(148, 5);
            }
            e.Graphics.DrawString(strTimes, drawFont, drawBrush1, stringPointTime);
            drawFont.Dispose();
            drawBrush.Dispose();
            drawBrush1.Dispose();
            // Fixed thumbnail area, matching the 41×40 thumbnail made in AddRange. PanelMouseMove
            // tests against it.
            ThumRect = new Rectangle(5, 7, 41, 40);

            if (Pan.Thumbnail != null)
            {
                // The black fill shows through the empty bands ScaleImg leaves around images whose
                // shape differs from 41×40.
                e.Graphics.FillRectangle(Brushes.Black, ThumRect);

                e.Graphics.DrawImage(Pan.Thumbnail, 5, 7, 41, 40);
                Pen DownPen = new Pen(Color.FromArgb(223, 226, 231), 1);
                e.Graphics.DrawRectangle(DownPen, 5, 7, 40, 40);
                DownPen.Dispose();
            }
            // DragState 1 draws a 3 px red bar along the top edge (insert above), and 2 draws one
            // along the bottom edge (insert below).
            switch (Pan.DragState)
            {
                case 1:
                    SolidBrush DoSb = new SolidBrush(Color.Red);
                    e.Graphics.FillRectangle(DoSb, 0, 0, Pan.Width, 3);
                    DoSb.Dispose();
                    break;
                case 2:
                    SolidBrush DoSb1 = new SolidBrush(Color.Red);
                    e.Graphics.FillRectangle(DoSb1, 0, Pan.Height - 3, Pan.Width, 3);
                    DoSb1.Dispose();
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Returns a new width×height bitmap with TempBmp drawn centred with its aspect ratio kept.
        /// Images smaller in both dimensions are centred at their own size and never enlarged.
        /// </summary>
        private Bitmap ScaleImg(Bitmap TempBmp, int width, int height)
        {
            Rectangle Source = new Rectangle(0, 0, TempBmp.Width, TempBmp.Height);//原图大小
            Bitmap Thum = new Bitmap(width, height);
            Graphics gp = Graphics.FromImage(Thum);
            gp.SmoothingMode = SmoothingMode.AntiAlias;
            if (TempBmp.Width < width && TempBmp.Height < height)
            {
                Rectangle Dest = new Rectangle((width - TempBmp.Width) / 2, (height - TempBmp.Height) / 2, TempBmp.Width, TempBmp.Height);//改变后大小
                gp.DrawImage(TempBmp, Dest, Source, GraphicsUnit.Pixel);
                gp.Dispose();
                return Thum;
            }
            else if (TempBmp.Width > width || TempBmp.Height > height)
            {
                // Wider than tall: the width is capped at the canvas width. Example: 1920×1080
                // into 41×40 gives w 41 and h 23, drawn at (0,8).
                if (TempBmp.Width > TempBmp.Height)
                {//宽大
                    int w = Math.Min(width, TempBmp.Width * height / TempBmp.Height);
                    int h = TempBmp.Height * w / TempBmp.Width;
                    Rectangle Dest = new Rectangle((width - w) / 2, (height - h) / 2, w, h);//改变后大小
                    gp.DrawImage(TempBmp, Dest, Source, GraphicsUnit.Pixel);
                    gp.Dispose();
                    return Thum;
                }
                else
                {
                    // Taller than wide: full canvas height with proportional width. Example:
                    // 1080×1920 into 41×40 gives a 22×40 image at x 9.
                    if (TempBmp.Width < TempBmp.Height)
                    {
                        int w = TempBmp.Width * height / TempBmp.Height;
                        int h = height;
                        Rectangle Dest = new Rectangle((width - w) / 2, 0, w, h);//改变后大小
                        gp.DrawImage(TempBmp, Dest, Source, GraphicsUnit.Pixel);
                        gp.Dispose();
                        return Thum;
                    }
                    else
                    {
                        // Square: drawn at the canvas height on both sides, centred horizontally.
                        // Example: 78×78 at x 20 on a 118×78 canvas.
                        if (TempBmp.Width == TempBmp.Height)
                        {
                            int w = height;
                            int h = height;
                            Rectangle Dest = new Rectangle((width - w) / 2, 0, w, h);//改变后大小
                            gp.DrawImage(TempBmp, Dest, Source, GraphicsUnit.Pixel);
                            gp.Dispose();
                            return Thum;
                        }
                    }
                }
            }
            gp.Dispose();
            return Thum;
        }
        #endregion

        #region 显示缩略图
        /// <summary>
        /// Copies the screen pixels under this control's window into a new ImageDc of the same
        /// size, reading through the desktop window's DC. 0x00CC0020 is SRCCOPY, a plain copy.
        /// Without a window handle it does nothing.
        /// </summary>
        private void TipCapture()
        {
            IntPtr hwnd = Handle;
            if (hwnd == IntPtr.Zero) return;
            RECT rect = new RECT();
            NativeMethods.GetWindowRect(hwnd, ref rect);
            Size s = new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);

            _backDc = new daltavik.Controls.win32.ImageDc(s.Width, s.Height);
            IntPtr desk = NativeMethods.GetDesktopWindow();
            IntPtr deskdc = NativeMethods.GetDC(desk);
            NativeMethods.BitBlt(_backDc.Hdc, 0, 0, s.Width, s.Height, deskdc, rect.Left, rect.Top, 0x00CC0020);
            NativeMethods.ReleaseDC(desk, deskdc);
        }
        #endregion

        /// <summary>
        /// Builds the preview image at HintPan's current size: a translucent dark fill with a 1 px
        /// orange border, shadow pieces along the right and bottom edges, and then the full-size
        /// image scaled into the 118×78 space inside the border.
        /// </summary>
        private void CopyDestBack(Bitmap caption)
        {
            bmp = new Bitmap(HintPan.Width, HintPan.Height);//目标图
            Graphics gp1 = Graphics.FromImage(bmp);//画布
            // Alpha 153 makes the background partly transparent.
            gp1.Clear(Color.FromArgb(153, 0, 0, 0));
            Graphics gp = Graphics.FromImage(bmp);
            Pen RectPen = new Pen(Color.FromArgb(251, 140, 60), 1);
            gp1.DrawRectangle(RectPen, 0, 0, HintPan.Width - 1, HintPan.Height - 1);
            RectPen.Dispose();
            // The first Graphics is disposed before the second one draws the shadows, so their
            // drawing does not overlap.
            gp1.Dispose();

            Bitmap bmp1 = Resources.tshadowdownleft;
            gp.DrawImage(bmp1, 0, HintPan.Height - bmp1.Height);
            bmp1.Dispose();

            bmp1 = Resources.tshadowtopright;
            gp.DrawImage(bmp1, HintPan.Width - bmp1.Width, 0);
            bmp1.Dispose();

            bmp1 = Resources.tshadowdownright;
            gp.DrawImage(bmp1, HintPan.Width - bmp1.Width, HintPan.Height - bmp1.Height);
            bmp1.Dispose();

            bmp1 = Resources.tshadowdown;
            TextureBrush TB = new TextureBrush(bmp1);
            gp.FillRectangle(TB, 5, HintPan.Height - bmp1.Height, HintPan.Width - bmp1.Width - 9, 5);
            TB.Dispose();
            bmp1.Dispose();

            bmp1 = Resources.tshadowright;
            TB = new TextureBrush(bmp1);
            gp.FillRectangle(TB, HintPan.Width - bmp1.Width, 5, 5, HintPan.Height - bmp1.Height - 5);
            TB.Dispose();
            bmp1.Dispose();

            // The source is copied before scaling, so the item's own bitmap is never touched.
            bmp1 = new Bitmap(caption);
            Bitmap bmp2 = ScaleImg(bmp1, 118, 78);
            bmp1.Dispose();

            gp.DrawImage(bmp2, 1, 1);
            bmp2.Dispose();
            gp.Dispose();
            // The old preview is disposed only after pictureBox1 holds the new one, so the picture
            // box never shows a disposed image.
            Image oldPreview = pictureBox1.Image;
            pictureBox1.Image = bmp;
            if (oldPreview != null)
                oldPreview.Dispose();
        }


        #region 添加文件
        /// <summary>
        /// Raises AddFile and then refreshes the move buttons. Items the handler adds through
        /// AddRange before it returns are counted in that refresh.
        /// </summary>
        public void AddFile_Btn_Click(object sender, EventArgs e)
        {
            if (AddFile != null)
                AddFile();
            setEnble();
        }
        #endregion
        #region 清空文件
        /// <summary>
        /// Removes only the selected item, not the whole list. The item after it, or the item
        /// before it when the selected one was last, becomes selected, and ClearFile reports both
        /// Captions. With no selected item nothing is removed and both arguments stay empty.
        /// </summary>
        public void ClearFile_Btn_Click(object sender, EventArgs e)
        {
            string newFilePath = "";
            // panelList holds the items plus HintPan, so this is the number of items named Ca_0
            // upward.
            count = panelList.Controls.Count - 1;
            CustomMenuItem p = null;
            string deleteFilePath = string.Empty;
            for (int i = 0; i < count; i++)
            {
                Control ctrl = panelList.Controls.Find("Ca_" + i, true)[0];
                p = (CustomMenuItem)ctrl;//获得当前子控件
                if (p.Panelstate == 2)//如果有选定的进度条做删除操作
                {
                    int j = 0;
                    // Example: of three items, removing index 2 selects index 1, and removing
                    // index 0 selects index 1. A single item picks itself, so newFilePath is the
                    // removed item's own Caption.
                    if (i != PanArrs.Length - 1)
                    {
                        j = i + 1;
                    }
                    else
                    {
                        if (i != 0)
                            j = i - 1;
                        else j = PanArrs.Length - 1;
                    }

                    Control ctrl1 = panelList.Controls.Find("Ca_" + j, true)[0];
                    CustomMenuItem p1 = (CustomMenuItem)ctrl1;
                    newFilePath = p1.Caption;
                    p1.Panelstate = 2;
                    OldPanel = p1;
                    // Disposes the selected item's entry in PanArrs, found by its Tag, before it
                    // is taken out of the panel and the array.
                    PanArrs[Convert.ToInt32(p.Tag)].Dispose();
                    deleteFilePath = p.Caption;
                    this.panelList.Controls.Remove(p);//删除选择的控件
                    ItemCount -= 1;//改变菜单数量
                    CustomMenuItem[] TempArr = new CustomMenuItem[PanArrs.Length - 1];
                    int k = 0;
                    for (int i1 = 0; i1 < PanArrs.Length; i1++)
                    {
                        if (i1 != Convert.ToInt32(p.Tag))
                        {
                            TempArr[k] = PanArrs[i1];
                            k++;
                        }
                    }
                    PanArrs = TempArr;
                    // When the remaining items fit without a scrollbar, each width grows by 17 px.
                    // That is the difference between the 18 px and 1 px margins in ChangeWidth.
                    if (PanArrs.Length != 0 && PanArrs.Length * 54 <= panelList.Height)
                    {
                        if (PanArrs[0].Width<panelList.Width - 2)
                        {
                            for (int W = 0; W < PanArrs.Length; W++)
                            {
                                if (PanArrs[W] != null)
                                    PanArrs[W].Width = PanArrs[W].Width + 17;
                            }
                        }
                        
                    }
                    // Renumbers the remaining items, so the next "Ca_" lookups match their new
                    // positions.
                    ChangeSequence();
                    i = 0;
                    count = panelList.Controls.Count - 1;
                    p1.Invalidate();
                    break;
                }
            }
            // The event fires after the list is updated, and setEnble then recomputes the buttons
            // from the reduced count.
            if (ClearFile != null)
                ClearFile(deleteFilePath, newFilePath);
            setEnble();
        }
        #endregion
        #region 上移
        public delegate void _MoveUp();
        public event _MoveUp MoveUp;
        /// <summary>
        /// Swaps the selected item with the one above it in PanArrs, then ChangeSequence renumbers
        /// Tags, Names and Tops. The first item never moves up. Only one swap happens per click,
        /// because renumbering changes the names the loop looks up.
        /// </summary>
        public void ItemMoveUp_Btn_Click(object sender, EventArgs e)
        {
            if (panelList.Controls.Count > 0)
            {
                // The loop bound leaves out HintPan, and the first selected item whose Tag is not
                // 0 is the one moved.
                for (int i1 = 0; i1 < panelList.Controls.Count - 1; i1++)
                {
                    Control ctrl = panelList.Controls.Find("Ca_" + i1, true)[0];
                    CustomMenuItem p = (CustomMenuItem)ctrl;//获得当前子控件
                    if (p.Panelstate == 2 && Convert.ToInt32(p.Tag) != 0)
                    {
                        Control ctrl1 = panelList.Controls.Find("Ca_" + (Convert.ToInt32(p.Tag) - 1), true)[0];
                        CustomMenuItem p1 = (CustomMenuItem)ctrl1;
                        // Swaps the two array slots. Example: with Tag 2 selected, the item moves
                        // to index 1 and the old item 1 to index 2, and ChangeSequence then
                        // renames both.
                        PanArrs[Convert.ToInt32(p.Tag) - 1] = p;
                        PanArrs[Convert.ToInt32(p.Tag)] = p1;
                        ChangeSequence();
                        break;
                    }
                }
                // These run whether or not a swap happened, so MoveUp and ChangeVideoNum fire even
                // when the first item is selected.
                setEnble();
                if (MoveUp != null)
                {
                    MoveUp();
                }
                ChangeNum();
            }
        }
        #endregion

        #region 下移
        public delegate void _MoveDown();
        public event _MoveDown MoveDown;
        /// <summary>
        /// Mirror of ItemMoveUp_Btn_Click: swaps the selected item with the one below it. The last
        /// item never moves down, and only one swap happens per click.
        /// </summary>
        public void ItemMoveDown_Btn_Click(object sender, EventArgs e)
        {
            if (panelList.Controls.Count > 0)
            {
                for (int i1 = 0; i1 < panelList.Controls.Count - 1; i1++)
                {
                    Control ctrl = panelList.Controls.Find("Ca_" + i1, true)[0];
                    CustomMenuItem p = (CustomMenuItem)ctrl;//获得当前子控件
                    if (p.Panelstate == 2 && Convert.ToInt32(p.Tag) != PanArrs.Length - 1)
                    {
                        Control ctrl1 = panelList.Controls.Find("Ca_" + (Convert.ToInt32(p.Tag) + 1), true)[0];
                        CustomMenuItem p1 = (CustomMenuItem)ctrl1;
                        // Example: with Tag 1 selected, the item moves to index 2 and the old item
                        // 2 to index 1.
                        PanArrs[Convert.ToInt32(p.Tag) + 1] = p;
                        PanArrs[Convert.ToInt32(p.Tag)] = p1;
                        ChangeSequence();
                        break;
                    }
                }
                setEnble();
                if (MoveDown != null)
                {
                    MoveDown();
                }
                ChangeNum();
            }
        }
        #endregion

        #region 改变按键是否可用
        /// <summary>
        /// Only the remove button is affected; setEnble never changes it.
        /// </summary>
        public void SetDeleteButtonEnabled(bool b)
        {
            ClearFile_Btn.Enabled = b;
        }
        /// <summary>
        /// Sets the move buttons from the selected item's position: both off with fewer than two
        /// items, no up for the first item, no down for the last, and both on in between. Example:
        /// of three items, Tag 2 gives up on and down off. If no item is selected the buttons keep
        /// their state.
        /// </summary>
        public void setEnble()
        {
            // While IsError is true nothing changes, not even the field copies.
            if (!isError)
            {
                if (ItemCount <= 1)
                {
                    ItemMoveUp_Btn.Enabled = false;
                    ItemMoveDown_Btn.Enabled = false;
                }
                else
                {
                    for (int i1 = 0; i1 < panelList.Controls.Count - 1; i1++)
                    {
                        Control ctrl = panelList.Controls.Find("Ca_" + i1, true)[0];
                        CustomMenuItem p = ctrl as CustomMenuItem;//获得当前子控件
                        if (p != null)
                        {
                            if (p.Panelstate == 2)
                            {
                                if (Convert.ToInt32(p.Tag) == 0)
                                {
                                    ItemMoveUp_Btn.Enabled = false;
                                    ItemMoveDown_Btn.Enabled = true;
                                }
                                else if (Convert.ToInt32(p.Tag) == ItemCount - 1)
                                {
                                    ItemMoveUp_Btn.Enabled = true;
                                    ItemMoveDown_Btn.Enabled = false;
                                }
                                else
                                {
                                    ItemMoveUp_Btn.Enabled = true;
                                    ItemMoveDown_Btn.Enabled = true;
                                }
                            }
                        }
                    }
                }
                isMoveUpEnble = this.ItemMoveUp_Btn.Enabled;
                isMoveDownEnble = this.ItemMoveDown_Btn.Enabled;
            }
        }
        #endregion


        #region 改变MenuFile中文件的数量
        /// <summary>
        /// MenuFile改变
        /// </summary>
        public void ChangeNum()
        {
            // A new list is built each time, so lists handed out earlier do not change.
            ListFile = new List<string>();
            for (int i = 0; i < PanArrs.Length; i++)
            {
                ListFile.Add(PanArrs[i].Caption);
            }
            if (ChangeVideoNum != null)
            {
                ChangeVideoNum();
            }
        }
        #endregion

        /// <summary>
        /// 返回分秒节目时间
        /// </summary>
        /// <param name="theSecond">时间转换成秒</param>
        public static string returnMSTimes(int theSecond)
        {
            // Formats seconds as total minutes, a dot, and two-digit seconds; hours are folded
            // into the minutes. Example: 3725 gives hour 1, minute 2, second 5, so "62.05".
            int hour = 0;
            int minute = 0;
            int second = 0;
            hour = (int)Math.Floor((double)theSecond / 3600);
            if (hour > 0)
            {
                minute = (int)Math.Floor((double)(theSecond - hour * 3600) / 60);
                if (minute > 0)
                {
                    second = theSecond - hour * 3600 - minute * 60;
                }
                else
                {
                    second = theSecond - hour * 3600;
                }
            }
            else
            {
                minute = (int)Math.Floor((double)theSecond / 60);
                if (minute > 0)
                {
                    second = theSecond - minute * 60;
                }
                else
                {
                    second = theSecond;
                }
            }
            string h = (hour * 60 + minute).ToString();
            string s = second < 10 ? "0" + second : second.ToString();
            return h + "." + s;
        }


        /// <summary>
        /// Returns the first item whose Caption equals FilePath. An exception for one entry is
        /// swallowed and the scan goes on. A miss returns a new item that is not in the list rather
        /// than null.
        /// </summary>
        public CustomMenuItem GetSelectMenuItem(string FilePath)
        {
            for (int i = 0; i < PanArrs.Length; i++)
            {
                try
                {
                    CustomMenuItem item = PanArrs[i];
                    if (item.Caption == FilePath)
                    {
                        return item;
                    }
                }
                catch
                {

                }
            }
            return new CustomMenuItem();
        }
        #region pictureBox1

        /// <summary>
        /// The preview can lie under the pointer, so leaving it hides it as well.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.HintPan.Visible = false;
        }
        #endregion


        /// <summary>
        /// Sums the on-disk sizes of the files named by the captions. FileInfo.Length throws if one
        /// of them no longer exists.
        /// </summary>
        public long getCaptionLength()
        {
            long length = 0;
            for (int i = 0; i < PanArrs.Length; i++)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(PanArrs[i].Caption);
                length += info.Length;
            }
            return length;
        }
        #region 返回秒数对应的时间
        public string returnFullTimes(int theSecond)
        {
            // Formats seconds as HH:MM:SS, padding each part to two digits. Hours above 99 print
            // more digits. Example: 3725 gives "01:02:05".
            int hour = 0;
            int minute = 0;
            int second = 0;
            hour = (int)Math.Floor((double)theSecond / 3600);
            if (hour > 0)
            {
                minute = (int)Math.Floor((double)(theSecond - hour * 3600) / 60);
                if (minute > 0)
                {
                    second = theSecond - hour * 3600 - minute * 60;
                }
                else
                {
                    second = theSecond - hour * 3600;
                }
            }
            else
            {
                minute = (int)Math.Floor((double)theSecond / 60);
                if (minute > 0)
                {
                    second = theSecond - minute * 60;
                }
                else
                {
                    second = theSecond;
                }
            }
            string h = hour < 10 ? "0" + hour : hour.ToString();
            string m = minute < 10 ? "0" + minute : minute.ToString();
            string s = second < 10 ? "0" + second : second.ToString();
            return h + ":" + m + ":" + s;
        }
        #endregion

        
        /// <summary>
        /// Returns a new list in display order; changing it does not change the control.
        /// </summary>
        public List<CustomMenuItem> GetItemList()
        {
            List<CustomMenuItem> list = new List<CustomMenuItem>();
            for (int i = 0; i < PanArrs.Length; i++)
            {
                list.Add(PanArrs[i]);
            }
            return list;
        }
        /// <summary>
        /// Setting true turns both move buttons off and freezes setEnble; setting false recomputes
        /// the buttons at once.
        /// </summary>
        public bool IsError
        {
            get { return isError; }
            set
            {
                isError = value;
                if (isError)
                {
                    this.ItemMoveUp_Btn.Enabled = false;
                    this.ItemMoveDown_Btn.Enabled = false;
                    this.isMoveDownEnble = false;
                    isMoveUpEnble = false;
                }
                else
                {
                    this.setEnble();
                }
            }
        }

        /// <summary>
        /// Moving the current item clears IsMouseDown on the previous item and sets it on the new
        /// one. Assigning the same item does nothing, and null is allowed on either side.
        /// </summary>
        public CustomMenuItem CurrMenuItem
        {
            get { return currMenuItem; }
            set
            {
                if (currMenuItem != value)
                {
                    if (currMenuItem != null)
                    {
                        currMenuItem.IsMouseDown = false;
                    }
                    currMenuItem = value;
                    if (currMenuItem != null)
                    {
                        currMenuItem.IsMouseDown = true;
                    }
                }
            }
        }

        public Color ItemFontColor { get; set; }

        public List<string> ListFileThumi;

        /// <summary>
        /// Loop bound for ClearFile_Btn_Click, recomputed there from panelList's child count.
        /// </summary>
        private int count;

        private void panelList_SizeChanged(object sender, EventArgs e)
        {
        }


    }
}
