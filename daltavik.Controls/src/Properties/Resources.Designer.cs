namespace daltavik.Controls.Properties
{
    /// <summary>
    /// 强类型资源类，用于查找本地化的字符串等。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("daltavik.Controls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string key)
        {
            object obj = ResourceManager.GetObject(key, resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }

        internal static global::System.Drawing.Bitmap Add { get { return GetBitmap("Add"); } }
        internal static global::System.Drawing.Bitmap Add_video_1 { get { return GetBitmap("Add_video_1"); } }
        internal static global::System.Drawing.Bitmap Add_video_2 { get { return GetBitmap("Add_video_2"); } }
        internal static global::System.Drawing.Bitmap Add_video_3 { get { return GetBitmap("Add_video_3"); } }
        internal static global::System.Drawing.Bitmap Add_video_4 { get { return GetBitmap("Add_video_4"); } }
        internal static global::System.Drawing.Bitmap Backg_1 { get { return GetBitmap("Backg_1"); } }
        internal static global::System.Drawing.Bitmap Backg_2 { get { return GetBitmap("Backg_2"); } }
        internal static global::System.Drawing.Bitmap Backg_3 { get { return GetBitmap("Backg_3"); } }
        internal static global::System.Drawing.Bitmap Backg_4 { get { return GetBitmap("Backg_4"); } }
        internal static global::System.Drawing.Bitmap Background_1 { get { return GetBitmap("Background_1"); } }
        internal static global::System.Drawing.Bitmap Background_11 { get { return GetBitmap("Background_11"); } }
        internal static global::System.Drawing.Bitmap Background_2 { get { return GetBitmap("Background_2"); } }
        internal static global::System.Drawing.Bitmap Background_21 { get { return GetBitmap("Background_21"); } }
        internal static global::System.Drawing.Bitmap Bar_1 { get { return GetBitmap("Bar_1"); } }
        internal static global::System.Drawing.Bitmap Bar_1q { get { return GetBitmap("Bar_1q"); } }
        internal static global::System.Drawing.Bitmap Bar_2 { get { return GetBitmap("Bar_2"); } }
        internal static global::System.Drawing.Bitmap Bar_2q { get { return GetBitmap("Bar_2q"); } }
        internal static global::System.Drawing.Bitmap Bar_3 { get { return GetBitmap("Bar_3"); } }
        internal static global::System.Drawing.Bitmap Bar_3q { get { return GetBitmap("Bar_3q"); } }
        internal static global::System.Drawing.Bitmap Bar_4 { get { return GetBitmap("Bar_4"); } }
        internal static global::System.Drawing.Bitmap Bar_4q { get { return GetBitmap("Bar_4q"); } }
        internal static global::System.Drawing.Bitmap bt_ddt_p1 { get { return GetBitmap("bt_ddt_p1"); } }
        internal static global::System.Drawing.Bitmap bt_ddt_p2 { get { return GetBitmap("bt_ddt_p2"); } }
        internal static global::System.Drawing.Bitmap bt_ddt_p3 { get { return GetBitmap("bt_ddt_p3"); } }
        internal static global::System.Drawing.Bitmap bt_ddt_p4 { get { return GetBitmap("bt_ddt_p4"); } }
        internal static global::System.Drawing.Bitmap bt_dt_p1 { get { return GetBitmap("bt_dt_p1"); } }
        internal static global::System.Drawing.Bitmap bt_dt_p2 { get { return GetBitmap("bt_dt_p2"); } }
        internal static global::System.Drawing.Bitmap bt_dt_p3 { get { return GetBitmap("bt_dt_p3"); } }
        internal static global::System.Drawing.Bitmap bt_dt_p4 { get { return GetBitmap("bt_dt_p4"); } }
        internal static global::System.Drawing.Bitmap Clear { get { return GetBitmap("Clear"); } }
        internal static global::System.Drawing.Bitmap Delete_1 { get { return GetBitmap("Delete_1"); } }
        internal static global::System.Drawing.Bitmap Delete_2 { get { return GetBitmap("Delete_2"); } }
        internal static global::System.Drawing.Bitmap Delete_3 { get { return GetBitmap("Delete_3"); } }
        internal static global::System.Drawing.Bitmap Delete_4 { get { return GetBitmap("Delete_4"); } }
        internal static global::System.Drawing.Bitmap df { get { return GetBitmap("df"); } }
        internal static global::System.Drawing.Bitmap Down_1 { get { return GetBitmap("Down_1"); } }
        internal static global::System.Drawing.Bitmap Down_2 { get { return GetBitmap("Down_2"); } }
        internal static global::System.Drawing.Bitmap Down_3 { get { return GetBitmap("Down_3"); } }
        internal static global::System.Drawing.Bitmap Down_4 { get { return GetBitmap("Down_4"); } }
        internal static global::System.Drawing.Bitmap Down_bt1 { get { return GetBitmap("Down_bt1"); } }
        internal static global::System.Drawing.Bitmap Down_bt2 { get { return GetBitmap("Down_bt2"); } }
        internal static global::System.Drawing.Bitmap Down_bt3 { get { return GetBitmap("Down_bt3"); } }
        internal static global::System.Drawing.Bitmap Down_bt4 { get { return GetBitmap("Down_bt4"); } }
        internal static global::System.Drawing.Bitmap Frm { get { return GetBitmap("Frm"); } }
        internal static global::System.Drawing.Bitmap left1 { get { return GetBitmap("left1"); } }
        internal static global::System.Drawing.Bitmap left2 { get { return GetBitmap("left2"); } }
        internal static global::System.Drawing.Bitmap left3 { get { return GetBitmap("left3"); } }
        internal static global::System.Drawing.Bitmap left4 { get { return GetBitmap("left4"); } }
        internal static global::System.Drawing.Bitmap MainForm_148 { get { return GetBitmap("MainForm_148"); } }
        internal static global::System.Drawing.Bitmap MainForm_148_07 { get { return GetBitmap("MainForm_148_07"); } }
        internal static global::System.Drawing.Bitmap MidLeft { get { return GetBitmap("MidLeft"); } }
        internal static global::System.Drawing.Bitmap MidRight { get { return GetBitmap("MidRight"); } }
        internal static global::System.Drawing.Bitmap MouOn { get { return GetBitmap("MouOn"); } }
        internal static global::System.Drawing.Bitmap MouOnF { get { return GetBitmap("MouOnF"); } }
        internal static global::System.Drawing.Bitmap MouOnM { get { return GetBitmap("MouOnM"); } }
        internal static global::System.Drawing.Bitmap MoveDown { get { return GetBitmap("MoveDown"); } }
        internal static global::System.Drawing.Bitmap MoveUp { get { return GetBitmap("MoveUp"); } }
        internal static global::System.Drawing.Bitmap pd1 { get { return GetBitmap("pd1"); } }
        internal static global::System.Drawing.Bitmap pd2 { get { return GetBitmap("pd2"); } }
        internal static global::System.Drawing.Bitmap pd3 { get { return GetBitmap("pd3"); } }
        internal static global::System.Drawing.Bitmap pl { get { return GetBitmap("pl"); } }
        internal static global::System.Drawing.Bitmap pr { get { return GetBitmap("pr"); } }
        internal static global::System.Drawing.Bitmap right1 { get { return GetBitmap("right1"); } }
        internal static global::System.Drawing.Bitmap right2 { get { return GetBitmap("right2"); } }
        internal static global::System.Drawing.Bitmap right3 { get { return GetBitmap("right3"); } }
        internal static global::System.Drawing.Bitmap right4 { get { return GetBitmap("right4"); } }
        internal static global::System.Drawing.Bitmap Scissors_1 { get { return GetBitmap("Scissors_1"); } }
        internal static global::System.Drawing.Bitmap Scissors_2 { get { return GetBitmap("Scissors_2"); } }
        internal static global::System.Drawing.Bitmap Scissors_3 { get { return GetBitmap("Scissors_3"); } }
        internal static global::System.Drawing.Bitmap Scissors_4 { get { return GetBitmap("Scissors_4"); } }
        internal static global::System.Drawing.Bitmap set_bt1 { get { return GetBitmap("set_bt1"); } }
        internal static global::System.Drawing.Bitmap set_bt2 { get { return GetBitmap("set_bt2"); } }
        internal static global::System.Drawing.Bitmap set_bt3 { get { return GetBitmap("set_bt3"); } }
        internal static global::System.Drawing.Bitmap set_bt4 { get { return GetBitmap("set_bt4"); } }
        internal static global::System.Drawing.Bitmap Setting { get { return GetBitmap("Setting"); } }
        internal static global::System.Drawing.Bitmap tshadowdown { get { return GetBitmap("tshadowdown"); } }
        internal static global::System.Drawing.Bitmap tshadowdownleft { get { return GetBitmap("tshadowdownleft"); } }
        internal static global::System.Drawing.Bitmap tshadowdownright { get { return GetBitmap("tshadowdownright"); } }
        internal static global::System.Drawing.Bitmap tshadowright { get { return GetBitmap("tshadowright"); } }
        internal static global::System.Drawing.Bitmap tshadowtopright { get { return GetBitmap("tshadowtopright"); } }
        internal static global::System.Drawing.Bitmap Up_1 { get { return GetBitmap("Up_1"); } }
        internal static global::System.Drawing.Bitmap Up_2 { get { return GetBitmap("Up_2"); } }
        internal static global::System.Drawing.Bitmap Up_3 { get { return GetBitmap("Up_3"); } }
        internal static global::System.Drawing.Bitmap Up_4 { get { return GetBitmap("Up_4"); } }
        internal static global::System.Drawing.Bitmap Up_bt1 { get { return GetBitmap("Up_bt1"); } }
        internal static global::System.Drawing.Bitmap Up_bt2 { get { return GetBitmap("Up_bt2"); } }
        internal static global::System.Drawing.Bitmap Up_bt3 { get { return GetBitmap("Up_bt3"); } }
        internal static global::System.Drawing.Bitmap Up_bt4 { get { return GetBitmap("Up_bt4"); } }
    }
}
