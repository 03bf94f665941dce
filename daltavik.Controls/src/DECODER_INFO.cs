/*
 * Packed, sequential ANSI layout of a media file's decoding data shared with native code: a 64-bit
 * duration, twelve ints, an inline block of audio stream records and two inline 260-byte strings.
 */
using System;
using System.Runtime.InteropServices;

namespace daltavik.Controls
{
	/// <summary>
	/// 媒体文件解码信息结构
	/// </summary>
	[Serializable]
	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1 )]
	public struct DECODER_INFO
	{
		public long		m_Duration;
		public int		m_Seekable;
		public int		m_Can_Deinterlace;
		public int		m_bVideoStream;
		public int		m_VideoFormat;
        public int		m_Width;
        public int		m_Height;
        public int		m_CodecWidth;
        public int		m_CodecHeight;
        public int		m_FrameRateNum;
        public int		m_FrameRateDen;
		public int		m_defaultAudioStream;
	    public int		m_AudioStreamCount;
		/// <summary>
		/// Native layout reserves exactly 99 inline AudioStremInfo entries (99 × 56 bytes), so the
		/// managed array needs that length when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 99 )]
        public AudioStremInfo[] m_AudioStreamInfo;
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 260 )]
        public string m_Thumbnail;
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 260)]
        public string m_framesPosFileName;
	}
}
