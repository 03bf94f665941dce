/*
 * Structures and enums for native calls that take an input file, times or output size and an
 * output path. The three PS structs use packed sequential Unicode layout, so each 512-character
 * path field takes 1024 bytes and holds at most 511 characters.
 */
using System;
using System.Runtime.InteropServices;

namespace daltavik.Controls
{
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PSVideo
    {
        public int m_cbSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public String m_in_file;
        /// <summary>
        /// DECODER_INFO is embedded by value and keeps its own packed ANSI layout inside this
        /// Unicode struct.
        /// </summary>
        public DECODER_INFO m_info;
        public long m_start_time;
        public long m_stop_time;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public String m_out_file;
        public int m_out_type;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PSPic
    {
        public int m_cbSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public String m_in_file;
        public DECODER_INFO m_info;
        public int m_out_width;
        public int m_out_height;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public String m_out_files;
    } 

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PSEnc
    {
        public int m_cbSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public String m_audio_file;
        public DECODER_INFO m_audio_info;
        public long m_start_time;
        public long m_stop_time;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public String m_out_file;
        public int m_out_type;
        /// <summary>
        /// Both IntPtr fields are pointer-sized, so PSEnc's native size differs between 32-bit and
        /// 64-bit processes.
        /// </summary>
        public IntPtr hwndMessage;
        public IntPtr pContext;
    } 


    /// <summary>
    /// 视频转码结果回调
    /// </summary>
    public struct ImageCallback
    {
        /// <summary>
        /// Without a StructLayout attribute this struct uses default sequential layout, with the
        /// two pointer-sized fields before three ints.
        /// </summary>
        public IntPtr pContext;
        public IntPtr Context;
        public int width;
        public int height;
        public int index;
    }

    /// <summary>
    /// Each value equals its angle in degrees, for example ROTATE_ANGLE_270 is 270.
    /// </summary>
    public enum RotateAngles
    {
        /// <summary>
        /// 正常
        /// </summary>
        ROTATE_ANGLE_0 = 0,
        /// <summary>
        /// 正90
        /// </summary>
        ROTATE_ANGLE_90 = 90,
        /// <summary>
        /// 按180
        /// </summary>
        ROTATE_ANGLE_180 = 180,
        /// <summary>
        /// 逆90 即 正270
        /// </summary>
        ROTATE_ANGLE_270 = 270
    };

    /// <summary>
    /// 导出视频质量参数
    /// </summary>
    public enum VideoQuality
    {
        /// <summary>
        /// 高质量
        /// </summary>
        High = 24,
        /// <summary>
        /// 中质量
        /// </summary>
        Middle = 27,
        /// <summary>
        /// 低质量
        /// </summary>
        Low = 30
    }
}
