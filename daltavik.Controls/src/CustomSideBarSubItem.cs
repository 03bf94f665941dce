using System.Windows.Forms;

namespace daltavik.Controls
{
    /// <summary>
    /// 侧边栏组中的子项：一个面板，记录它所在的组
    /// </summary>
    public class CustomSideBarSubItem : Panel
    {
        /// <summary>
        /// The group this tile sits in; AddSubItem sets it.
        /// </summary>
        public CustomSideBarItem SideBarItem { get; set; }
    }
}
