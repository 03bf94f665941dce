/*
 * Packed sequential layout for one audio stream's native data: a 32-byte inline ANSI name (at most
 * 31 characters) followed by six ints, 56 bytes in all.
 */
using System;
using System.Runtime.InteropServices;

namespace daltavik.Controls
{
	/// <summary>
	/// 音频流信息结构
	/// </summary>
	[Serializable]
	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1 )]
	public struct AudioStremInfo
	{
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )]
		public string		m_audioStreamName;
        public int          m_audioSteamId;
	    public int          m_bAudioStream;
	    public int          m_AudioFormat;
	    public int          m_SampleRate;
	    public int          m_nChannel;
	    public int          m_BitsPerSample;
	}
}
