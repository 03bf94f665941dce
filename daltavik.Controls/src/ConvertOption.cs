using System.Runtime.InteropServices;

namespace daltavik.Controls
{
    /// <summary>
    /// Unicode with Pack = 1: each string buffer takes two bytes per character and fields sit
    /// unpadded, so order and sizes must match the native layout exactly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ConvertOption
    {
        public int          cbSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string       outfile;		/** path for output file */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string       format;			/** force format */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string       target;		/** format and bitrate preset */
        public int          device;		/** desinated to device type (-1: auto) */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string       vcodec;		/** vcodec name */
        public int          video_tag;		/** video codec tag */
        public int          video_bitrate;	/** average bitrate */
        public int          video_quality;	/** quantization scale */
        public int          frame_num;
        public int          frame_den;
        public int          width;			/** default (0=auto) */
        public int          height;
        public int          aspect_width;	/** aspect ratio keeps "0:0" means not defined, force source value*/
        public int          aspect_height;
        public int          video_disable;	/** disable video stream */
        /// <summary>
        /// Marshaled as its underlying int, so only the VideoQuality numbers reach the other side.
        /// </summary>
        public VideoQuality video_qp;       /** video quality  */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string       acodec;		/** acodec name */
        public int          audio_tag;		/** audio codec tag */
        public int          audio_bitrate;	/** average bitrate */
        public int          audio_quality;	/** 100~0 (0=auto) */
        public int          audio_sample_rate;	/** default (0=auto) */
        public int          audio_channels;	/** default (0=auto) */
        public int          audio_sample_bits;	/** 8, 16 or 24 (default=0) */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string       audio_lang;		/** ISO-639 code */
        public int          audio_disable;	/** disable audio stream */
        /// <summary>
        /// Private filler that holds m_SplitTime at its expected offset; removing it shifts every
        /// later field.
        /// </summary>
        private int          reserved;
        /// <summary>
        /// Eight bytes wide, and with Pack = 1 it follows reserved directly with no alignment gap.
        /// </summary>
        public long         m_SplitTime;
        public int          unregistered;	/** output file was unregistered */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string       logofile;		/** add logo image file for output */
    }
}
