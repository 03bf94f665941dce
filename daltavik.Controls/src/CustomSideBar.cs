/*
 * A user control that stacks CustomSideBarItem bars in an inner panel as an accordion: the
 * expanded bar fills the height left over and every other bar collapses to 20 pixels.
 * AddSideBarItem passes each bar to SideBarItems.Add, whose BarAdded handler sizes the bar and
 * puts it in the panel. The panel's ControlAdded then expands the first bar and lays out the stack
 * again. Panel resizes and a bar's OnExpanded event both re-run the layout, and SideBarInit is
 * raised on Load.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace daltavik.Controls
{
    public partial class CustomSideBar : UserControl
    {
        public delegate void _SideBarInit();    //SideBar的初始化操作

        public class CustomSideBarItems : System.Collections.Generic.List<CustomSideBarItem>
        {

            public delegate void BarAddedHandler(CustomSideBarItem bar);
            private BarAddedHandler BarAddedEvent;

            /// <summary>
            /// Only calls made through the CustomSideBarItems type raise BarAdded; Add through a
            /// List reference, AddRange or Insert adds silently.
            /// </summary>
            public new void Add(CustomSideBarItem Bar)
            {
                base.Add(Bar);
                if (BarAddedEvent != null)
                {
                    BarAddedEvent(Bar);
                }
            }
            public event BarAddedHandler BarAdded
            {
                add { BarAddedEvent += new BarAddedHandler(value); }
                remove { BarAddedEvent -= new BarAddedHandler(value); }
            }
        }

        private System.Collections.Generic.List<CustomSideBarItem> listItem;

        public System.Collections.Generic.List<CustomSideBarItem> ListItem
        {
            get
            {
                return listItem;
            }
            set
            {
                listItem = value;
            }
        }

        /// <summary>
        /// SideBar的项集合
        /// </summary>
        public CustomSideBarItems SideBarItems { get; set; }

        /// <summary>
        /// 添加侧边栏项并初始化
        /// </summary>
        public CustomSideBar()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                        | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            DoubleBuffered = true;

            PanelSideBarItem.AutoScroll = false;
            PanelSideBarItem.BackColor = Color.White;

            SideBarItems = new CustomSideBarItems();
            SideBarItems.BarAdded += (CustomSideBarItem bar) =>
                {
                    // Bars are inset one pixel on each side of the panel.
                    bar.Left = 1;
                    bar.Width = PanelSideBarItem.Width - 2;
                    PanelSideBarItem.Controls.Add(bar);
                };

            PanelSideBarItem.ControlAdded += new ControlEventHandler(PanelSideBarItem_ControlAdded);
            PanelSideBarItem.SizeChanged += new EventHandler(PanelSideBarItem_SizeChanged);
        }

        void PanelSideBarItem_SizeChanged(object sender, EventArgs e)
        {
            CustomSideBarItem sideBar = SideBarItems.Find(b => b.IsExpand);
            if (sideBar != null)
            {
                bar_OnExpanded(sideBar);
            }
        }

        void PanelSideBarItem_ControlAdded(object sender, ControlEventArgs e)
        {
            // Each addition re-expands the first bar, so after any add the first bar is open
            // again, whatever was expanded before.
            SideBarItems[0].IsExpand = true;
            SideBarItems[0].innerPanel.Select();

            CustomSideBarItem item = e.Control as CustomSideBarItem;
            // Every control that reaches the panel is expected to be a CustomSideBarItem.
            item.OnExpanded += new CustomSideBarItem.ExpandedHandler(bar_OnExpanded);
            bar_OnExpanded(SideBarItems[0]);
        }

        private void bar_OnExpanded(CustomSideBarItem sender)
        {
            // With a 381-pixel panel and three bars, the expanded one gets 381 - 2 * 20 - 2 = 339.
            // Bars stacked in Controls order then take tops 0, 20 and 40 if it is last, or 0, 20
            // and 359 if it is second.
            sender.Height = PanelSideBarItem.Height - (PanelSideBarItem.Controls.Count-1) * 20-2;

            int currentTop = 0;
            for (int i = 0; i < PanelSideBarItem.Controls.Count; i++)
            {
                CustomSideBarItem tempSideBar = PanelSideBarItem.Controls[i] as CustomSideBarItem;
                tempSideBar.Top = currentTop;

                if (!tempSideBar.Equals(sender))
                {
                    tempSideBar .IsExpand = false;
                    tempSideBar.Height = 20;
                    currentTop += 20;
                }
                else
                {
                    currentTop += sender.Height;
                }
                tempSideBar.Invalidate();
            }
        }

        public event _SideBarInit SideBarInit;
        private void CustomSideBar_Load(object sender, EventArgs e)
        {
            if (SideBarInit != null)
            {
                SideBarInit();
            }
        }

       public void AddSideBarItem(params CustomSideBarItem[] Bars)
        {
            if (Bars != null)
            {
                for (int i = 0; i < Bars.Length; i++)
                {
                    SideBarItems.Add(Bars[i]);
                }
            }
        }
    }
}
