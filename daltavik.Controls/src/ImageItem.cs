/*
 * No StructLayout attribute, so this struct gets default sequential layout, default packing and
 * ANSI strings, with the MediaItem embedded by value.
 */
using System.Runtime.InteropServices;


namespace daltavik.Controls
{
    public struct ImageItem
    {
        public int m_cbsize;  /*size of the structure*/

        public int m_FrameRateNum;
        public int m_FrameRateDen;

        public int m_ImageStartPos;
        public int m_ImageCount;
        public int m_isLoop;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string m_FileName;
        public MediaItem m_audioItem;
    } 
}
