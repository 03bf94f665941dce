/*
 * A panel used as a menu item: it keeps a selection state shared with sibling items, holds
 * thumbnail images, hosts a button that opens an audio-stream menu, and turns raw left-button
 * messages into drag events. A left press captures the mouse, raises MouDown and snapshots the
 * panel. Each move while pressed raises Moudrp with that snapshot and the press offset, and
 * release frees the capture and raises MouUp. SetAudioStreamArr fills the context menu and the
 * button's click shows it. Checking an entry updates AudioStreamIndex, raises AudioStreamChanged
 * and relabels the button.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;

namespace daltavik.Controls
{
    /// <summary>
    /// 主菜单项控件 包括普通状态，选择状态，菜单项描述，菜单项图标（高亮与普通状态）
    /// </summary>
    [Serializable]
    public partial class CustomMenuItem : System.Windows.Forms.Panel
    {
        const int WM_LBUTTONDOWN = 0x0201;
        const int WM_LBUTTONUP = 0x0202;
        public const int WM_MOUSEMOVE = 0X0200;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int WM_NCLBUTTONUP = 0xA2;
        /// <summary>
        /// Moudrp carries the cursor in screen coordinates, the snapshot taken at press time, and
        /// the press point in the item's own client coordinates as xL and yL.
        /// </summary>
        public delegate void MoudrpDel(object sender, Point P, Image PanBmp,int xL,int yL);
        public delegate void MouDownDel(object sender, Point P);
        public delegate void MouUpDel(object sender, Point P);
        public event MoudrpDel Moudrp;
        public event MouDownDel MouDown;
        public event MouUpDel MouUp;

        /// <summary>
        /// SetCapture routes all mouse input to this window while the button is held, so moves and
        /// the release still arrive when the cursor leaves the item; ReleaseCapture ends that.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        [SuppressUnmanagedCodeSecurity()]

        public static extern IntPtr SetCapture(IntPtr handle);
       [DllImport("User32.dll", CharSet = CharSet.Auto)]
       [SuppressUnmanagedCodeSecurity()]
       public static extern bool ReleaseCapture();

        private static int HiWord(int number)
        {
            // A set sign bit means the high word is negative, and the arithmetic shift keeps that
            // sign, so 0xFFF6000A gives -10; otherwise the shifted value is masked to 16 bits.
            if ((number & 0x80000000) == 0x80000000)
                return (number >> 16);
            else
                return (number >> 16) & 0xffff;
        }
        /// <summary>
        /// Low words above 3000 are taken as negative x by subtracting 0x10000, so 65526 gives -10,
        /// and an x beyond 3000 pixels cannot be reported as positive.
        /// </summary>
        private static int LoWord(int number)
        {
            if (((number & 0xffff) <= 0xffff) && ((number & 0xffff) > 3000))
                return (number & 0xffff) - 0x10000;
            else
                return (number & 0xffff);
        }

        /// <summary>
        /// Only 2 gets special handling in the setter; 0 and any other value are stored as given.
        /// </summary>
        private int panelstate; //状态 0表示未选择状态，1表示第一次选择状态，2表示第二次选择状态

        public int Panelstate
        {
            get { return panelstate; }
            set 
            {
                // Setting 2 first resets to 0 each sibling CustomMenuItem whose Name differs and
                // whose state is 2, so siblings do not share state 2 through this setter. The
                // reset goes through this same setter with 0, which does not recurse further.
                // Parent must be set before 2 is assigned.
                if (value == 2)
                {
                    for (int i = 0; i < this.Parent.Controls.Count; i++)
                    {
                        if (this.Name != this.Parent.Controls[i].Name)
                        {
                            CustomMenuItem item = this.Parent.Controls[i] as CustomMenuItem;
                            if (item != null && item.Panelstate == 2)
                                item.Panelstate = 0;
                        }
                    }
                }
                panelstate = value; 
                this.Invalidate();
            }
        }

        private string caption;     //菜单项标题

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

     
        private string thumbnailPath;//缩略图路径
        public string ThumbnailPath
        {
            get { return thumbnailPath; }
            // A repaint is requested only when the setter runs off the UI thread, where Invoke
            // blocks until RefreshControl has run there; on the UI thread the value is stored
            // without a repaint.
            set { thumbnailPath = value;if (this.InvokeRequired) { this.Invoke(new Action(RefreshControl)); } }
        }
        private void RefreshControl()
        {
            this.Invalidate();
        }
        
        private Bitmap thumbnail;   //菜单项缩略图
        public Bitmap Thumbnail
        {
            get { return thumbnail; }
            // Same threading rule as ThumbnailPath: a repaint is requested only from a non-UI
            // thread.
            set { thumbnail = value;if (this.InvokeRequired) { this.Invoke(new Action(RefreshControl)); } }
        }

        private Bitmap _originalbmp;
        public Bitmap Originalbmp
        {
            get { return _originalbmp; }
            // Same threading rule as ThumbnailPath: a repaint is requested only from a non-UI
            // thread.
            set { _originalbmp = value;if (this.InvokeRequired) { this.Invoke(new Action(RefreshControl)); } }
        }


        public int DragState; //拖动状态
        public double FileDuration;
        public int BtnState;
        public int BtnType;

        private bool _isVideo;
        private System.Windows.Forms.ContextMenuStrip cmsAudioStreamSelect;
        private ImageButton audioStreamBtn;

        public ImageButton AudioStreamBtn
        {
            get { return audioStreamBtn; }
            set { audioStreamBtn = value; }
        }
        public CustomMenuItem()
        {
            // Buffered painting avoids flicker from the frequent invalidations that the setters
            // trigger.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
            
            // The audio-stream button sits at (55, 30) inside the item; its click opens
            // cmsAudioStreamSelect, which is created just below.
            AudioStreamBtn = new ImageButton();
            AudioStreamBtn.Size = new System.Drawing.Size(72, 21);
            AudioStreamBtn.BackColor = System.Drawing.Color.Transparent;
            AudioStreamBtn.Location = new Point(55, 30);
            AudioStreamBtn.ForeColor = System.Drawing.Color.Black;
            AudioStreamBtn.Click += new EventHandler(AudioStreamBtn_Click);
            this.Controls.Add(AudioStreamBtn);
            cmsAudioStreamSelect = new System.Windows.Forms.ContextMenuStrip();
        }


        private bool isMouseDown = false;
        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        public bool IsMouseDown
        {
            get { return isMouseDown; }
            // This flag is separate from b_MouseDown, which DefWndProc maintains; setting it only
            // triggers a repaint.
            set { isMouseDown = value; this.Invalidate(); }
        }

        /// <summary>
        /// 是否显示播放按钮
        /// </summary>
        public bool BtnVisible
        {
            get { return M_BtnVisible; }
            set { M_BtnVisible = value; this.Invalidate(); }
        }

        public void SetAudioStreamArr(System.Collections.Generic.Dictionary<int, string> streams, int selectedIndex, bool audioDisable, bool isVideo)
        {
            // A null or empty dictionary returns at once, leaving the menu and AudioStreamIndex as
            // they were.
            if (streams == null || streams.Count <= 0)
            {
                return;
            }
            // Disabled audio forces -1, the tag of the mute entry, so for video the mute entry is
            // the one checked; for other media no entry is checked unless a stream key is -1.
            if (audioDisable)
            {
                selectedIndex = -1;
            }
            _isVideo = isVideo;
            // Video gets a leading mute entry tagged -1. Entries are appended to whatever the menu
            // already holds.
            if (isVideo)
            {
                AddToolStripMenuItem("mute", selectedIndex, -1);
            }
            foreach (int item in streams.Keys)
            {
                AddToolStripMenuItem(streams[item], selectedIndex, item);
            }

            // The index is stored even when no entry matched it; when one did, that entry's
            // CheckedChanged handler has already set the same value.
            _audioStreamIndex = selectedIndex;
        }
        private void AddToolStripMenuItem(string text, int selectedIndex, int item)
        {
            // Menu items must be created on the UI thread, so a call from another thread is re-run
            // there through Invoke and this call returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, int, int>(AddToolStripMenuItem), new object[] { text, selectedIndex, item });
                return;
            }
            System.Windows.Forms.ToolStripMenuItem tempStripItem = new System.Windows.Forms.ToolStripMenuItem(text);
            // Tag holds the stream key, or -1 for mute; tsmiTemp_CheckedChanged reads it back as
            // the new index.
            tempStripItem.Tag = item;
            tempStripItem.Click += new EventHandler(tsmiTemp_Click);
            tempStripItem.CheckedChanged += new EventHandler(tsmiTemp_CheckedChanged);
            // The CheckedChanged handler is attached first, so checking the selected entry here
            // already raises AudioStreamChanged and sets the button text while SetAudioStreamArr
            // runs.
            if (item == selectedIndex)
            {
                tempStripItem.Checked = true;
            }
            cmsAudioStreamSelect.Items.Add(tempStripItem);
        }
        private void tsmiTemp_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem item = sender as System.Windows.Forms.ToolStripMenuItem;
            // A click only checks an unchecked entry, and clicking the checked one changes
            // nothing; the other entries are unchecked in tsmiTemp_CheckedChanged.
            if (item != null && !item.Checked)
            {
                item.Checked = true;
            }
        }
        private void AudioStreamBtn_MouseDown(object sender, MouseEventArgs e)
        {
            (this.Parent as CustomMenu).Ca_MouseClick(this,e);
        }
        private void AudioStreamBtn_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Control temp = sender as System.Windows.Forms.Control;
            // The menu opens just below the button, at a y equal to its height, and a click while
            // it is already open does not reopen it.
            if (temp != null && !cmsAudioStreamSelect.Visible)
            {
                cmsAudioStreamSelect.Show(temp, new System.Drawing.Point(0, temp.Height));
            }
        }

        private int _audioStreamIndex;
        /// <summary>
        /// A value of -1 means the mute entry or disabled audio.
        /// </summary>
        public int AudioStreamIndex
        {
            get { return _audioStreamIndex; }
        }

        private void tsmiTemp_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem item = sender as System.Windows.Forms.ToolStripMenuItem;
            // Only an entry becoming checked acts. The unchecking below re-enters this handler
            // with Checked false, and that call returns without effect.
            if (item != null && item.Checked)
            {
                int newAudioIndex = (int)item.Tag;

                _audioStreamIndex = newAudioIndex;
                // Listeners see the new AudioStreamIndex, but they run before the other entries
                // are unchecked and before the button text changes.
                if (AudioStreamChanged != null)
                {
                    AudioStreamChanged(this, EventArgs.Empty);
                }

                // Every menu item was added as a ToolStripMenuItem, so the cast in this loop
                // holds.
                foreach (System.Windows.Forms.ToolStripMenuItem tempItem in cmsAudioStreamSelect.Items)
                {
                    if (tempItem != sender)
                    {
                        tempItem.Checked = false;
                    }
                }

                AudioStreamBtn.Text = item.Text;
            }
            
        }

        public event EventHandler AudioStreamChanged;

        /// <summary>
        /// 鼠标事件捕获
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            // Handled messages are not passed to base.DefWndProc, so default handling of left
            // presses, releases and all mouse moves is skipped, even when no button is down; any
            // other message goes to the base.
            switch (m.Msg)
            {
                case WM_MOUSEMOVE:
                    // Moves are reported only while the button is held. The client point is
                    // unpacked from LParam, converted to screen coordinates and sent with the
                    // snapshot and press point B. cxClient and cyClient are static, so every item
                    // writes the same pair.
                    if (b_MouseDown == true)
                    {
                        cxClient = LoWord((int)m.LParam.ToInt64());
                        cyClient = HiWord((int)m.LParam.ToInt64());
                        M = new Point(cxClient, cyClient);
                        M = this.PointToScreen(M);
                        if (Moudrp != null) Moudrp(this, M, BackImg, B.X, B.Y);
                    }
                    break;
                case WM_LBUTTONDOWN:
                    b_MouseDown = true;
                    SetCapture(this.Handle);
                    // B is the grab point inside the item and is sent with every later Moudrp.
                    B = new Point(LoWord((int)m.LParam), HiWord((int)m.LParam));   //鼠标在自己客户区坐标
                    Point MouScreen = this.PointToScreen(B);
                    // MouDown runs before the snapshot below is replaced, so its handlers still
                    // see the previous BackImg.
                    if (MouDown != null) MouDown(this, MouScreen);

                    // The snapshot is taken at press time, so later repaints do not change the
                    // dragged image. The previous press's drag has ended, so its snapshot is freed.
                    if (BackImg != null) BackImg.Dispose();
                    BackImg = new Bitmap(this.Width, this.Height);
                    this.DrawToBitmap(BackImg, new Rectangle(0, 0, this.Width, this.Height));
                    break;
                case WM_LBUTTONUP:
                    b_MouseDown = false;
                    ReleaseCapture();
                    P = new Point(LoWord((int)m.LParam.ToInt64()), HiWord((int)m.LParam.ToInt64()));   //鼠标在自己客户区坐标
                    Point MouseLocation = this.PointToScreen(P);
                    if (MouUp != null) MouUp(this, MouseLocation);
                    break;
                // Non-client presses only set the flag and capture. They raise no event and leave
                // B unchanged, so later Moudrp calls reuse the last client-area press point and
                // snapshot.
                case WM_NCLBUTTONDOWN:
                    b_MouseDown = true;
                    SetCapture(this.Handle);                    
                    break;
                case WM_NCLBUTTONUP:
                    b_MouseDown = false;
                    ReleaseCapture();                    
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        private bool b_MouseDown = false;    //鼠标是否按下
        private static int cxClient;
        private static int cyClient;
        /// <summary>
        /// B is the last client-area press point, P the last release point and M the last move
        /// point in screen coordinates; all are public and overwritten by DefWndProc.
        /// </summary>
        public Point B;
        public Point P; //鼠标弹起位置
        public Point M;

        private bool M_BtnVisible = false;   //是否显示播放按钮  

        /// <summary>
        /// At each client-area press BackImg is replaced and the old bitmap disposed, so a handler
        /// that keeps it past the next press holds a disposed bitmap.
        /// </summary>
        public Bitmap BackImg;
    }
}
