/*
 * Win32 constants grouped by prefix in internal static classes: alpha-blend operation values,
 * tooltip flags, custom-draw stages and window-long indices. Being const, their values are copied
 * into calling code.
 */
namespace daltavik.Controls.Win32.Const
{
    internal static class AC
    {
        public const byte AC_SRC_OVER = 0;
        public const byte AC_SRC_ALPHA = 1;
    }
    internal static class TTF
    {
        public const int TTF_IDISHWND         = 0x0001;
        public const int TTF_CENTERTIP        = 0x0002;
        public const int TTF_RTLREADING       = 0x0004;
        public const int TTF_SUBCLASS         = 0x0010;
        public const int TTF_TRACK            = 0x0020;
        public const int TTF_ABSOLUTE         = 0x0080;
        public const int TTF_TRANSPARENT      = 0x0100;
        public const int TTF_PARSELINKS       = 0x1000;
        public const int TTF_DI_SETITEM       = 0x8000;
    }

    internal static class CDDS
    {
        public const int CDDS_PREPAINT = 0x00000001;
        public const int CDDS_POSTPAINT = 0x00000002;
        public const int CDDS_PREERASE = 0x00000003;
        public const int CDDS_POSTERASE = 0x00000004;
        /// <summary>
        /// CDDS_ITEM is a flag bit added to the stage numbers: 0x00010000 | CDDS_PREPAINT (1) gives
        /// CDDS_ITEMPREPAINT, 0x00010001.
        /// </summary>
        public const int CDDS_ITEM = 0x00010000;
        public const int CDDS_ITEMPREPAINT = 0x00010001;
        public const int CDDS_ITEMPOSTPAINT = 0x00010002;
        public const int CDDS_ITEMPREERASE = 0x00010003;
        public const int CDDS_ITEMPOSTERASE = 0x00010004;
    }
    internal static class GWL
    {
        /// <summary>
        /// GWL indices are negative, which sets them apart from nonnegative extra-window-memory
        /// offsets.
        /// </summary>
        public const int GWL_WNDPROC = (-4);
        public const int GWL_STYLE = (-16);
        public const int GWL_EXSTYLE = (-20);
    }
}
