/*
 * Implements a collapsible side-bar group: a self-painted 20-pixel header strip above an inner
 * scrolling panel that holds sub-item controls. Clicking the header while collapsed sets IsExpand,
 * which raises OnExpanded; collapsing shrinks the control back to the header height. Every click
 * also re-runs AddSubItem, which lays ListSubItem out in a grid of SubItemCount columns inside
 * innerPanel. AddGroup instead stacks added sub-items vertically and restacks them whenever one
 * changes size. ShowSelectedItem scrolls a control's scrollable parent until that control is in
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using daltavik.Controls.Properties;
using System.Drawing.Design;
using System.ComponentModel;

namespace daltavik.Controls
{
    [TypeConverter(typeof(ExpandableObjectConverter))]//使PropertyGrid支持嵌套
    [Serializable]
    public class CustomSideBarItem : Panel
    {
        /// <summary>
        /// Hidden hint panel placed inside innerPanel; its PictureBox fills it.
        /// </summary>
        public Panel HintPan;
        public PictureBox HintPic;

        public CustomSideBarItem()
        {
             
            
        }

        public CustomSideBarItem(int classID, string name, string text, int subItemCount, List<CustomSideBarSubItem> list,bool isExpand)
        {
            // Assigned before any OnExpanded subscriber can exist, so an initial true value never
            // raises the event.
            IsExpand = isExpand;
            this.ClassId = classID;
            // Name and Text hide the Control members of the same names, so the base Control values
            // stay unchanged and are what a Control-typed reference sees.
            this.Name = name;//组名称
            this.Text = text;//组文本
            
            this.SubItemCount = subItemCount;//每行显示个数
            this.ListSubItem = list;

            base.AutoScroll = false;
            base.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;//锚点靠左靠上拉伸填充
            this.AllowDrop = true;
            // The control paints itself, all in WM_PAINT and double-buffered, so the header image
            // and text are drawn in one pass without background erase flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
            this.DoubleBuffered = true;
            this.Paint += new PaintEventHandler(CustomSideBarItem_Paint);
            this.MouseWheel += new MouseEventHandler(CustomSideBarItem_MouseWheel);
            HintPan = new Panel();
            HintPan.Visible = false;
            HintPic = new PictureBox();
            HintPic.Dock = DockStyle.Fill;
            HintPan.Controls.Add(HintPic);

            innerPanel = new Panel();
            innerPanel.Controls.Add(HintPan);

            innerPanel.AutoScroll = true;
            innerPanel.BackColor = Color.White;
            // Sized from this control's size at construction time; later resizing is followed
            // through the four-side anchor, keeping a 2-pixel side margin and the 20-pixel header
            // above it.
            innerPanel.SetBounds(2, 20, this.Width - 4, this.Height - 20);
            innerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            innerPanel.Controls.Add(HintPan);

            this.Controls.Add(innerPanel);
            innerPanel.MouseClick += (a, b) =>
            {
                innerPanel.Focus();
            };
        }

        void CustomSideBarItem_MouseWheel(object sender, MouseEventArgs e)
        {
            // Moves focus to the scrollable inner panel so later wheel input can scroll it.
            innerPanel.Focus();
        }

        public Panel innerPanel { get; set; }
        bool isExpand = false;
        /// <summary>
        /// 组展开状态
        /// </summary>
        public bool IsExpand
        {
            get { return isExpand; }
            set 
            {
                // The event and the height change run only on a real change, so assigning the
                // current value is a no-op.
                if (isExpand != value)
                {
                    isExpand = value;
                    //展开状态更改时：触发组展开
                    if (isExpand && onExpanded != null)
                    {
                        onExpanded(this);
                    }
                    //收起时恢复为标题高度
                    if (!isExpand)
                    {
                        // Only the header strip stays visible; nothing here restores a taller
                        // height on expand, so that is left to OnExpanded handlers.
                        this.Height = 20;
                    }
                }
            }
        }

        int classId = 0;
        /// <summary>
        /// 组ID
        /// </summary>
        public int ClassId
        {
            get { return classId; }
            set { classId = value; }
        }

        string text=string.Empty;
        /// <summary>
        /// 组显示文本
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        string name=string.Empty;

        
        /// <summary>
        /// 组名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        Image backImage;

        /// <summary>
        ///  组背景图片
        /// </summary>
        public Image BackImage
        {
            get { return backImage; }
            set { backImage = value; }
        }



        int subItemCount = 0;


        /// <summary>
        /// 每行显示组件个数
        /// </summary>
        public int SubItemCount
        {
            get { return subItemCount; }
            set { subItemCount = value; }
        }


        List<CustomSideBarSubItem> listSubItem = null;

        /// <summary>
        /// 显示组件集合
        /// </summary>
        public List<CustomSideBarSubItem> ListSubItem
        {
            get { return listSubItem; }
            set { listSubItem = value; }
        }

        CustomSideBarSubItem _nextSelectSubItem = null;
        /// <summary>
        /// 右键菜单关联的记录条目
        /// </summary>
        public CustomSideBarSubItem NextSelectSubItem
        {
            get { return _nextSelectSubItem; }
            set { _nextSelectSubItem = value; }
        }

        //控件的滚动显示
        public void ShowSelectedItem(System.Windows.Forms.Control con)
        {
            // Child Top values are relative to the scrolled view, so a negative Top lies above the
            // visible area and a bottom past sc.Height lies below it.
            if (con == null) return;
            ScrollableControl sc = con.Parent as ScrollableControl;
            if (sc == null) return;
            int newValue = -1;

            if (con.Top < 0)
            {
                // Scrolls up by the overhang, e.g. Value 100 and Top -30 give 70.
                newValue = sc.VerticalScroll.Value + con.Top;
            }
            else if ((con.Top + con.Height) > sc.Height)
            {
                // DisplayRectangle.Top is minus the current offset, so Top 150, Height 40, offset
                // 50, sc.Height 120 give 150+40+50-120 = 120, aligning the bottom edge with the
                // view.
                newValue = con.Top + con.Height - sc.DisplayRectangle.Top - sc.Height;
            }
            else
            {
                return;
            }
            // Clamped into the scroll bar's range before being applied.
            if (newValue > sc.VerticalScroll.Maximum)
            {
                newValue = sc.VerticalScroll.Maximum;
            }
            else if (newValue < sc.VerticalScroll.Minimum)
            {
                newValue = sc.VerticalScroll.Minimum;
            }

            sc.AutoScrollPosition = new System.Drawing.Point(0, newValue);
        }

        bool _mouseIn = false;
        private bool mouseIn
        {
            get { return _mouseIn; }
            set
            {
                if (_mouseIn != value)
                {
                    _mouseIn = value;
                    //绘制标题（背景、游标符号）
                    this.Invalidate(new Rectangle(4, 12, this.Width - 9, 7));//覆盖
                    //鼠标悬停改变手型状态
                    this.Cursor = _mouseIn ? Cursors.Hand : Cursors.Default;
                }
            }
        }
        void CustomSideBarItem_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Both states draw the same header background; only the arrow image and its 7x4 versus
            // 4x7 size differ.
            if (IsExpand)
            {
                
                e.Graphics.DrawImage(Resources.Frm, new Rectangle(0, 0, 200, 20));
                e.Graphics.DrawImage(Resources.Down_bt1, 10, 5, 7, 4);
            }
            else
            {
                e.Graphics.DrawImage(Resources.Frm, new Rectangle(0, 0, 200, 20));
                e.Graphics.DrawImage(Resources.Up_bt1, 10, 5, 4, 7);
            }

            e.Graphics.DrawString(this.Text, this.Font, Brushes.SteelBlue, 20, 3);


        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The hover area is a fixed 200x26 box, a little taller than the 20-pixel header, and
            // does not follow the control's width.
            Rectangle mouseRect = new Rectangle(0, 0, 200, 26);
            if (mouseRect.Contains(e.Location))
            {
                mouseIn = true;
            }
            else
            {
                mouseIn = false;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseIn = false;
        }

        public void AddGroup(CustomSideBarSubItem subItem)
        {
            innerPanel.Controls.Add(subItem);
            // Each sub-item's handler restacks every sub-item in innerPanel, not just the resized
            // one; other controls such as HintPan are skipped.
            subItem.SizeChanged += (a, b) =>
            {
                //重新设置子项位置，否则子项会重叠移动
                int top = innerPanel.VerticalScroll.Visible ? -innerPanel.VerticalScroll.Value : 0;
                for (int i = 0; i < innerPanel.Controls.Count; ++i)
                {
                    CustomSideBarSubItem newSub = innerPanel.Controls[i] as CustomSideBarSubItem;
                    if (newSub != null)
                    {
                        newSub.Top = top;
                        top += newSub.Height;
                    }
                }
            };
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button == MouseButtons.Left)
            {
             
                // A left click inside the header can only expand; no click here collapses the
                // group.
                Rectangle headRect = new Rectangle(3, 0, this.Width - 7, 20);
                if (headRect.Contains(e.Location) && !IsExpand)
                {
                    IsExpand = true;
                    
                }
            }
            // Runs for every click, any button and position, so the grid layout is rebuilt each
            // time.
            this.Focus();
            this.AddSubItem();
            this.Invalidate();
        }
        public delegate void ExpandedHandler(CustomSideBarItem sender);
        public event ExpandedHandler OnExpanded
        {
            add { onExpanded += value; }
            remove { onExpanded -= value; }
        }

        /// <summary>
        /// Backing delegate for OnExpanded, invoked from the IsExpand setter.
        /// </summary>
        ExpandedHandler onExpanded;
        private void innerPanel_Paint(object sender, PaintEventArgs e)
        {
        }
      


        public void AddSubItem()
        {
            // Scrolling to the top first makes the computed Top values absolute positions within
            // the panel.
            if (innerPanel.VerticalScroll.Visible)
            {
                innerPanel.VerticalScroll.Value = 0;
            }
            // Expects ListSubItem to be set (the parameterless constructor leaves it null) and
            // SubItemCount above zero, since the layout divides by it.
            if (listSubItem.Count == 0) return;

            List<CustomSideBarSubItem> listAdd = new List<CustomSideBarSubItem>();
            
            int count = listSubItem.Count;
            for (int i = 0; i < count; i++)
            {
                CustomSideBarSubItem subItem = listSubItem[i];
                // Setting Parent moves the sub-item into innerPanel and links it back to this
                // group.
                subItem.Parent = innerPanel;
                subItem.SideBarItem = this;
                // listAdd.Count equals the item's index, so it picks column index % SubItemCount
                // and row index / SubItemCount with a 2-pixel gap; with 3 columns and 60x50 items,
                // index 4 lands at Left 64, Top 54.
                subItem.Left = (listAdd.Count % subItemCount) * (subItem.Width + 2) + 2;
                subItem.Top = (listAdd.Count / subItemCount) * (subItem.Height + 2) + 2;

                listAdd.Add(subItem);
            }
        }
    }
}
