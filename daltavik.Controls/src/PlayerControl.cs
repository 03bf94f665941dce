/*
 * Describes one media clip for native playback and conversion libraries, and declares how those
 * libraries are called. MediaItem is built from decoder information by CreateMediaItem, which
 * fills in defaults, records the struct's own unmanaged size and centres a quarter-size watermark.
 * Its setters clamp or rescale values before storing them in the field layout the native side
 * reads. ffPlayer supplies the limits those setters use, the WatermarkInfo and TextInfo layouts
 * nested inside MediaItem, a lazily built error-message table and the P/Invoke entry points.
 * Equality on both structs compares selected fields by value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using daltavik.Model;

namespace daltavik.Controls
{
    /// <summary>
    /// Sequential layout with Pack = 1 and Unicode strings makes field declaration order the
    /// unmanaged layout, with no padding. Reordering, adding or retyping a field changes both the
    /// offsets and Cbsize. m_isMixAudio and m_isLoopAudio are declared further down, among the
    /// properties, so in memory they sit after m_bEnableHwaccel.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct MediaItem
    {
        /// <summary>
        /// Holds the unmanaged size written by CreateMediaItem. An item made with new MediaItem()
        /// keeps 0 here until it is set.
        /// </summary>
        int m_cbsize;
        /// <summary>
        /// Marshalled as an inline buffer of 260 UTF-16 characters, so a longer path is cut to fit
        /// when the struct is passed to native code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string m_FileName;

        ViewoMediaTypes m_MediaType;
        DECODER_INFO m_Info;

        long m_MediaStartPos;
        long m_MediaEndPos;
        int m_VideoDisable;
        int m_AudioDisable;

        RotateAngles m_RotateAngle;
        int m_RotateFlip_X;
        int m_RotateFlip_Y;

        int m_cropX;
        int m_cropY;
        int m_cropW;
        int m_cropH;

        ViewTypes m_ViewType;

        int m_satruation;
        int m_brightness;
        int m_Contrast;
        int m_audioStreamIndex;
        /// <summary>
        /// Fixed-point gain where 256 means unity. The Volume property converts to and from a
        /// float.
        /// </summary>
        int m_volume;
        /// <summary>
        /// Both fade lengths are stored in AV_TIME_BASE ticks, 1,000,000 per second, while their
        /// properties expose whole seconds.
        /// </summary>
        long m_fadeIn_len;
        long m_fadeOut_len;
        Effects m_EffectID;
        Effects_3D m_EffectID_3d;
        EffectsArgs m_pEffectArgs;
        EffectsArgs m_pEffectArgs_3D;

        ffPlayer.WatermarkInfo m_watermarkInfo;
        /// <summary>
        /// No property exposes this field. isEquals compares only its two fade lengths.
        /// </summary>
        FadeInfo m_fadeVideoInfo;
        /// <summary>
        /// Public int flag that CreateMediaItem sets to 0. isEquals compares it.
        /// </summary>
        public int m_bEnableHwaccel;
        public int Cbsize
        {
            get { return m_cbsize; }
            set { m_cbsize = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public ViewoMediaTypes MediaType
        {
            get { return m_MediaType; }
            set { m_MediaType = value; }
        }

        public DECODER_INFO Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }

        public long MediaStartPos
        {
            get { return m_MediaStartPos; }
            set { m_MediaStartPos = value; }
        }

        public long MediaEndPos
        {
            get { return m_MediaEndPos; }
            set { m_MediaEndPos = value; }
        }

        public int VideoDisable
        {
            get { return m_VideoDisable; }
            set { m_VideoDisable = value; }
        }

        public int AudioDisable
        {
            get { return m_AudioDisable; }
            set { m_AudioDisable = value; }
        }

        public RotateAngles RotateAngle
        {
            get { return m_RotateAngle; }
            set { m_RotateAngle = value; }
        }

        public int RotateFlip_X
        {
            get { return m_RotateFlip_X; }
            set { m_RotateFlip_X = value; }
        }

        public int RotateFlip_Y
        {
            get { return m_RotateFlip_Y; }
            set { m_RotateFlip_Y = value; }
        }

        public int CropX
        {
            get { return m_cropX; }
            set { m_cropX = value; }
        }

        public int CropY
        {
            get { return m_cropY; }
            set { m_cropY = value; }
        }

        public int CropW
        {
            get { return m_cropW; }
            set { m_cropW = value; }
        }

        public int CropH
        {
            get { return m_cropH; }
            set { m_cropH = value; }
        }

        public ViewTypes ViewType
        {
            get { return m_ViewType; }
            set { m_ViewType = value; }
        }

        /// <summary>
        /// Clamps to the range MinViewValue to MaxViewValue, that is -200 to 200, before storing.
        /// For example, 250 is stored as 200 and -300 as -200. Brightness and Contrast below clamp
        /// the same way.
        /// </summary>
        public int Satruation
        {
            get { return m_satruation; }
            set
            {
                if (value > ffPlayer.MaxViewValue)
                {
                    value = ffPlayer.MaxViewValue;
                }

                if (value < ffPlayer.MinViewValue)
                {
                    value = ffPlayer.MinViewValue;
                }

                m_satruation = value;
            }
        }

        public int Brightness
        {
            get { return m_brightness; }
            set
            {
                if (value > ffPlayer.MaxViewValue)
                {
                    value = ffPlayer.MaxViewValue;
                }

                if (value < ffPlayer.MinViewValue)
                {
                    value = ffPlayer.MinViewValue;
                }

                m_brightness = value;
            }
        }

        public int Contrast
        {
            get { return m_Contrast; }
            set
            {
                if (value > ffPlayer.MaxViewValue)
                {
                    value = ffPlayer.MaxViewValue;
                }

                if (value < ffPlayer.MinViewValue)
                {
                    value = ffPlayer.MinViewValue;
                }

                m_Contrast = value;
            }
        }

        public int AudioStreamIndex
        {
            get { return m_audioStreamIndex; }
            set { m_audioStreamIndex = value; }
        }

        /// <summary>
        /// Maps gain piecewise: up to 1.0 the float is m_volume / 256, and above 1.0 each stored
        /// step counts double. Setting 2.0 gives (2 - 1) / 2 + 1 = 1.5, so 1.5 * 256 + 0.5
        /// truncates to 384, and reading 384 gives 1.5, which maps back to 2.0. No clamping is
        /// applied here.
        /// </summary>
        public float Volume
        {
            get
            {
                float fVolume = m_volume / 256.0f;
                if (fVolume > 1.0f)
                {
                    fVolume = (fVolume - 1.0f) * 2.0f + 1.0f;
                }

                return fVolume;
            }
            set
            {
                if (value > 1.0f)
                {
                    value = (value - 1.0f) / 2.0f + 1.0f;
                }

                // Adding 0.5 before the int cast rounds non-negative values to the nearest step.
                // For example, 0.5 becomes 128.5 and is stored as 128.
                m_volume = (int)((value * 256.0f) + 0.5);
            }
        }

        /// <summary>
        /// Takes seconds and stores ticks, so setting 3 stores 3,000,000. The getter divides by
        /// AV_TIME_BASE with integer division, so fractional seconds set elsewhere are truncated on
        /// read. FadeOut_length works the same way.
        /// </summary>
        public int FadeIn_length
        {
            get { return (int)(m_fadeIn_len / ffPlayer.NativeConstants.AV_TIME_BASE); }
            set { m_fadeIn_len = value * 1000000; }
        }

        public int FadeOut_length
        {
            get { return (int)(m_fadeOut_len / ffPlayer.NativeConstants.AV_TIME_BASE); }
            set { m_fadeOut_len = value * 1000000; }
        }

        public Effects EffectID
        {
            get { return m_EffectID; }
            set { m_EffectID = value; }
        }

        public Effects_3D EffectID_3d
        {
            get { return m_EffectID_3d; }
            set { m_EffectID_3d = value; }
        }

        public EffectsArgs PEffectArgs
        {
            get { return m_pEffectArgs; }
            set { m_pEffectArgs = value; }
        }

        public EffectsArgs PEffectArgs_3D
        {
            get { return m_pEffectArgs_3D; }
            set { m_pEffectArgs_3D = value; }
        }

        public ffPlayer.WatermarkInfo WaterMarkInfo
        {
            get { return m_watermarkInfo; }
            set { m_watermarkInfo = value; }
        }

        /// <summary>
        /// Stored as an int for the native layout. The getter returns true only when the value is
        /// exactly 1, so any other nonzero value reads as false. The setter always writes 1 or 0.
        /// m_isLoopAudio below behaves the same way.
        /// </summary>
        int m_isMixAudio;
        public bool IsMixAudio
        {
            get
            {
                return m_isMixAudio == 1;
            }
            set
            {
                m_isMixAudio = value ? 1 : 0;
            }
        }

        int m_isLoopAudio;
        public bool IsLoopAudio
        {
            get
            {
                return m_isLoopAudio == 1;
            }
            set
            {
                m_isLoopAudio = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Builds a playable default item from decoder info. It covers the full clip (the end is
        /// the duration), the full frame (the crop is width × height), unity volume (m_volume 256),
        /// no fades, no effect and hardware acceleration off. It then sets up a centred, disabled
        /// watermark with a white 72-point Arial text style.
        /// </summary>
        public static MediaItem CreateMediaItem(string fileName, DECODER_INFO mediaInfo)
        {
            MediaItem item = new MediaItem();
            item.FileName = fileName;
            item.MediaType = ViewoMediaTypes.VIDEO_MEDIA_TYPE_NORMAL;
            item.Info = mediaInfo;
            item.MediaEndPos = mediaInfo.m_Duration;
            item.RotateAngle = RotateAngles.ROTATE_ANGLE_0;
            item.CropW = mediaInfo.m_Width;
            item.CropH = mediaInfo.m_Height;
            item.ViewType = ViewTypes.Original;
            item.Volume = 1;
            item.FadeOut_length = 0;
            item.FadeIn_length = 0;
            item.m_bEnableHwaccel = 0;

            // XOR with 1 turns a "stream present" flag into a "disable" flag: 1 gives 0 and 0
            // gives 1. This inversion holds only for 0 or 1; a source value of 2 would produce 3.
            item.VideoDisable = mediaInfo.m_bVideoStream ^ 0x01; //XOR
            // Indexes m_AudioStreamInfo with the default audio stream index, so that index must be
            // valid for the collection or this line throws.
            item.AudioDisable = mediaInfo.m_AudioStreamInfo[mediaInfo.m_defaultAudioStream].m_bAudioStream ^ 0x01;
            item.AudioStreamIndex = mediaInfo.m_defaultAudioStream;
            item.EffectID = Effects.No_Effect;
            // Marshal.SizeOf returns the unmanaged size of the struct type, which depends on the
            // layout and not on field values. This call can therefore sit anywhere in the method.
            item.Cbsize = Marshal.SizeOf(item);

            // WaterMarkInfo returns a copy of a struct. Edits to winfo, and to font taken from it,
            // take effect only because they are assigned back further down. Without those
            // write-backs, the defaults would be lost.
            ffPlayer.WatermarkInfo winfo = item.WaterMarkInfo;
            winfo.watermartType = ffPlayer.Water_Type.WATERMARK_TYPE_NONE;
            // The watermark is a quarter of the frame in each dimension, centred. For 1920×1080 it
            // gives W = 480, H = 270, X = (1920 - 480) / 2 = 720 and Y = (1080 - 270) / 2 = 405.
            winfo.water_H = item.CropH / 4;
            winfo.water_W = item.CropW / 4;
            winfo.water_X = (item.CropW - winfo.water_W) / 2;
            winfo.water_Y = (item.CropH - winfo.water_H) / 2; //center;
            // DefaultTransparency is 128, roughly half of the 0 to 255 range.
            winfo.transparency = ffPlayer.DefaultTransparency;

            ffPlayer.TextInfo font = winfo.fontInfo;
            // White's ARGB value is 0xFFFFFFFF. ToArgb returns it as -1, and the cast reinterprets
            // it as the unsigned value.
            font.fontColor = (uint)Color.White.ToArgb();
            // fontName is marshalled into a 30-character inline buffer.
            font.fontName = "Arial";
            font.fontSize = 72;
            font.fontStyle = ffPlayer.FontStyle.FONTSTYLE_NONE;

            winfo.fontInfo = font;
            item.WaterMarkInfo = winfo;

            // Same copy-modify-write pattern. Only arg1 of the 3D effect arguments is set, to
            // NoneValue (-21). The other arguments, and all of PEffectArgs, stay zero.
            EffectsArgs args = item.PEffectArgs_3D;
            args.arg1 = ffPlayer.NoneValue;
            item.PEffectArgs_3D = args;

            return item;
        }

        /// <summary>
        /// Compares by the field list in isEquals rather than by reference or full memory contents.
        /// </summary>
        public static bool operator ==(MediaItem a, MediaItem b)
        {
            return isEquals(a, b);
        }

        public static bool operator !=(MediaItem a, MediaItem b)
        {
            return !(isEquals(a, b));
        }

        /// <summary>
        /// Compares field by field, and strings by value. Info and PEffectArgs are not compared,
        /// m_pEffectArgs_3D is compared through arg1 to arg6, and m_fadeVideoInfo through its two
        /// fade lengths. Two items that differ only in the uncompared data are therefore equal. The
        /// watermark comparison uses WatermarkInfo's own == operator.
        /// </summary>
        private static bool isEquals(MediaItem a, MediaItem b)
        {
            if (a.m_cbsize != b.m_cbsize
                || a.m_FileName != b.m_FileName
                || a.m_MediaType != b.m_MediaType
                || a.m_MediaStartPos != b.m_MediaStartPos
                || a.m_MediaEndPos != b.m_MediaEndPos
                || a.m_VideoDisable != b.m_VideoDisable
                || a.m_AudioDisable != b.m_AudioDisable
                || a.m_RotateAngle != b.m_RotateAngle
                || a.m_RotateFlip_X != b.m_RotateFlip_X
                || a.m_RotateFlip_Y != b.m_RotateFlip_Y
                || a.m_cropX != b.m_cropX
                || a.m_cropY != b.m_cropY
                || a.m_cropW != b.m_cropW
                || a.m_cropH != b.m_cropH
                || a.m_ViewType != b.m_ViewType
                || a.m_satruation != b.m_satruation
                || a.m_brightness != b.m_brightness
                || a.m_Contrast != b.m_Contrast
                || a.m_audioStreamIndex != b.m_audioStreamIndex
                || a.m_volume != b.m_volume
                || a.m_fadeIn_len != b.m_fadeIn_len
                || a.m_fadeOut_len != b.m_fadeOut_len
                || a.m_EffectID != b.m_EffectID
                || a.m_EffectID_3d != b.m_EffectID_3d
                || a.m_pEffectArgs_3D.arg1 != b.m_pEffectArgs_3D.arg1
                || a.m_pEffectArgs_3D.arg2 != b.m_pEffectArgs_3D.arg2
                || a.m_pEffectArgs_3D.arg3 != b.m_pEffectArgs_3D.arg3
                || a.m_pEffectArgs_3D.arg4 != b.m_pEffectArgs_3D.arg4
                || a.m_pEffectArgs_3D.arg5 != b.m_pEffectArgs_3D.arg5
                || a.m_pEffectArgs_3D.arg6 != b.m_pEffectArgs_3D.arg6
                || a.m_bEnableHwaccel != b.m_bEnableHwaccel

                || a.m_isMixAudio != b.m_isMixAudio
                || a.m_isLoopAudio != b.m_isLoopAudio

                || a.m_watermarkInfo != b.m_watermarkInfo
                || a.m_fadeVideoInfo.m_fadeIn_len != b.m_fadeVideoInfo.m_fadeIn_len
                || a.m_fadeVideoInfo.m_fadeOut_len != b.m_fadeVideoInfo.m_fadeOut_len
                )
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Groups the limits, native layouts, error text and P/Invoke declarations that MediaItem and
    /// the player code share.
    /// </summary>
    public class ffPlayer
    {
        public const int MaxDepthValue = 20;
        public const int MinDepthValue = -20;
        /// <summary>
        /// The MediaItem setters for saturation, brightness and contrast clamp against these two
        /// values. NativeConstants repeats the same numbers.
        /// </summary>
        public const int MaxViewValue = 200;
        public const int MinViewValue = -200;
        /// <summary>
        /// Volume limits expressed as integers. The MediaItem.Volume property does not check them.
        /// </summary>
        public const int MaxVolume = 300;
        public const int DefaultVolume = 100;
        public const int MaxVolumeFade = 10;
        public const int DefaultFade = 0;
        public const int DefaultTransparency = 128;
        public const int MaxTransparency = 255;
        public const int MinTransparency = 0;
        public const int Max_WaterText = 2048;

        /// <summary>
        /// -21 is one below MinDepthValue (-20), and DefaultDepthValue (21) is one above
        /// MaxDepthValue (20), so both lie outside the depth range. CreateMediaItem writes
        /// NoneValue into the 3D effect's arg1.
        /// </summary>
        public static int NoneValue
        {
            get
            {
                return -21;
            }
        }

        public static long DefaultDepthValue
        {
            get
            {
                return 21L;
            }
        }

        #region "Native Constants"

        public class NativeConstants
        {
            public const int MaxViewValue = 200;
            public const int MinViewValue = -200;

            /// <summary>
            /// A const may refer to WM_USER even though WM_USER is declared later, so WM_USER's
            /// position in the class does not matter. PLAY_END and IMAGE_CALLBACK both equal 0x0401
            /// (1025), and STOP equals 0x0402, so the message number alone cannot tell the first
            /// two apart.
            /// </summary>
            public const int CM_FFDECODER_PLAY_END = (WM_USER + 1);
            public const int CM_IMAGE_CALLBACK = (WM_USER + 1);
            /// <summary>
            /// Ticks per second. MediaItem's fade getters divide by this value.
            /// </summary>
            public const long AV_TIME_BASE = 1000000;
            public const int CM_FFDECODER_STOP = (WM_USER + 2);
            public const int WM_USER = 0x0400;
            public const int DECODER_STATUS_RUNING = 1;

            //Decoder Status
            public const int DECODER_STATUS_STOP = 0;
            public const int DECODER_STATUS_ERROR = -1;

            public const int FF_MPEG_DVD_NTSC_4x3 = 1;
            public const int FF_MPEG_DVD_NTSC_16x9 = 2;
            public const int FF_MPEG_DVD_PAL_4x3 = 3;
            public const int FF_MPEG_DVD_PAL_16x9 = 4;

            /// <summary>
            /// Static mutable fields shared by the whole process. Nothing here synchronises access
            /// to them.
            /// </summary>
            public static string[] OpenFiles;
            public static bool Is24fts = false;
        }

        #endregion

        #region "Native Structures"

        /// <summary>
        /// Inline layout: a 30-character font name, then the style, size and colour as 32-bit
        /// values. WatermarkInfo embeds it, so its size counts toward MediaItem's size.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
        public struct TextInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
            public string fontName;
            public FontStyle fontStyle;
            public int fontSize;
            public uint fontColor;
        }

        /// <summary>
        /// The CHANGE values are bits: CHANGE_ALL is 12, which equals CHANGE_AREA (4) combined with
        /// CHANGE_IMAGE (8).
        /// </summary>
        public enum WATERMARK_FLAG : int
        {
            WATERMARK_FLAG_SUCCESS = 0,
            WATERMARK_FLAG_FAILED = 1,
            WATERMARK_FLAG_PROCESSING = 2,

            WATERMARK_FLAG_CHANGE_AREA = 4,
            WATERMARK_FLAG_CHANGE_IMAGE = 8,
            WATERMARK_FLAG_CHANGE_ALL = 12,
        }

        /// <summary>
        /// Embedded in MediaItem. Its two inline strings of 260 and 2048 characters make up most of
        /// MediaItem's unmanaged size.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
        public struct WatermarkInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string imagePath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
            public string waterText;
            public TextInfo fontInfo;
            public int transparency;
            public Water_Type watermartType;
            public int m_RotateAngle;
            public int m_RotateFlip_X;
            public int m_RotateFlip_Y;
            public int water_X;
            public int water_Y;
            public int water_W;
            public int water_H;

            /// <summary>
            /// isEquals does not compare this flag, so two infos that differ only in m_changed_flag
            /// are equal.
            /// </summary>
            public WATERMARK_FLAG m_changed_flag;

            /// <summary>
            /// Compares the texts, the font fields, the transparency, the type, the rotation and
            /// the placement rectangle, all by value.
            /// </summary>
            private static bool isEquals(WatermarkInfo a, WatermarkInfo b)
            {
                if (a.imagePath != b.imagePath
                || a.waterText != b.waterText
                || a.fontInfo.fontName != b.fontInfo.fontName
                || a.fontInfo.fontStyle != b.fontInfo.fontStyle
                || a.fontInfo.fontSize != b.fontInfo.fontSize
                || a.fontInfo.fontColor != b.fontInfo.fontColor
                || a.transparency != b.transparency
                || a.watermartType != b.watermartType
                || a.m_RotateAngle != b.m_RotateAngle
                || a.m_RotateFlip_X != b.m_RotateFlip_X
                || a.m_RotateFlip_Y != b.m_RotateFlip_Y
                || a.water_X != b.water_X
                || a.water_Y != b.water_Y
                || a.water_W != b.water_W
                || a.water_H != b.water_H

                )
                {
                    return false;
                }

                return true;
            }

            public static bool operator ==(WatermarkInfo a, WatermarkInfo b)
            {
                return isEquals(a, b);
            }

            public static bool operator !=(WatermarkInfo a, WatermarkInfo b)
            {
                return !(isEquals(a, b));
            }
        }

        public enum Water_Type : int
        {
            WATERMARK_TYPE_NONE = 0,
            WATERMARK_TYPE_IMAGE = 1,
            WATERMARK_TYPE_TEXT = 2,
        }
        /// <summary>
        /// The values are powers of two, so styles can be combined: bold | italic = 3. The enum has
        /// no Flags attribute, so ToString() of a combined value returns the number itself.
        /// </summary>
        public enum FontStyle : int
        {
            FONTSTYLE_NONE = 0,
            FONTSTYLE_BOLD = 1,
            FONTSTYLE_ITALIC = 2,
            FONTSTYLE_UNDERLINE = 4,
            FONTSTYLE_STIKEOUT = 8
        }

        #endregion

        #region "RenderEngineErrorCode"

        /// <summary>
        /// Unassigned members continue from the previous value, so MEDIAITEM_COUNT = 1002,
        /// PTHREAD_FAILED = 1003, WAVE_OPEN = 1101, DIRECTSOUND_INIT = 1102, VIDEO_CREATEWINDOW =
        /// 1111 and VIDEO_DIRECTX = 1112.
        /// </summary>
        public enum ResultCode : int
        {
            RENDER_OK = 0,

            RENDER_MEDIAITEM_SIZE = 1001,

            RENDER_MEDIAITEM_COUNT,

            RENDER_PTHREAD_FAILED,

            RENDER_AUDIO_INIT = 1100,

            RENDER_WAVE_OPEN,

            RENDER_DIRECTSOUND_INIT,

            RENDER_VIDEO_INIT = 1110,

            RENDER_VIDEO_CREATEWINDOW,

            RENDER_VIDEO_DIRECTX,
        }

        /// <summary>
        /// Built lazily on the first lookup and kept for the rest of the process. Nothing guards
        /// against two threads building it at once.
        /// </summary>
        static Dictionary<ResultCode, string> _errorString;

        /// <summary>
        /// Returns the message for a code, or an empty string when none is registered. For example,
        /// RENDER_OK (0), RENDER_PTHREAD_FAILED (1003) and any undefined number all return "".
        /// </summary>
        public static string GetErrorString(ResultCode code)
        {
            string des = "";

            // Rebuilds the table when it is missing or has been emptied, so the first call pays
            // the setup cost.
            if (_errorString == null || _errorString.Values.Count == 0)
            {
                _errorString = new Dictionary<ResultCode, string>();
                _errorString.Add(ResultCode.RENDER_MEDIAITEM_SIZE, "Wrong parameter size.");
                _errorString.Add(ResultCode.RENDER_MEDIAITEM_COUNT, "Wrong parameter quantity.");
                _errorString.Add(ResultCode.RENDER_AUDIO_INIT, "Failed to initialization audio player.");
                _errorString.Add(ResultCode.RENDER_WAVE_OPEN, "Failed to Turn on the sound device.");
                _errorString.Add(ResultCode.RENDER_VIDEO_INIT, "Failed to initialization video player.");
                _errorString.Add(ResultCode.RENDER_VIDEO_CREATEWINDOW, "Failed to create view.");
                _errorString.Add(ResultCode.RENDER_VIDEO_DIRECTX, "Failed to create DirectX.");
                _errorString.Add(ResultCode.RENDER_DIRECTSOUND_INIT, "Failed to create DirectSound.");
            }

            // ContainsKey is checked before indexing because the dictionary indexer throws for a
            // missing key.
            if (_errorString.ContainsKey(code))
            {
                des = _errorString[code];
            }

            return des;
        }

        #endregion

        /// <summary>
        /// Standard-call P/Invoke declarations. Each parameter's managed type decides how the
        /// runtime marshals it, so a signature here has to match the native export exactly.
        /// </summary>
        public class NativeMethods
        {
            /// <summary>
            /// HandleRef keeps the owner of each window handle reachable until the call returns.
            /// The flags are the Win32 SetWindowPos option bits.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
            public static extern bool SetWindowPos(HandleRef hWnd, HandleRef hWndInsertAfter,
                                int x, int y, int cx, int cy, int flags);

            /// <summary>
            /// Returns an IntPtr. The following Decoder* functions take an IntPtr decoder argument,
            /// and DecoderDestroy takes one as well.
            /// </summary>
            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr DecoderRender(DecoderRenderInfo info);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern void DecoderDestroy(IntPtr CDecoder);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int DecoderGetInfomation(DecoderFileInfo fileinfo, IntPtr decInfo);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int DecoderPause(IntPtr CDecoder);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int DecoderResume(IntPtr CDecoder);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int DecoderSeek(IntPtr CDecoder, Int64 time);

            /// <summary>
            /// Returns a position, and the native side writes the decoder status back through the
            /// ref argument. The DECODER_STATUS constants define -1, 0 and 1.
            /// </summary>
            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Int64 DecoderGetPosition(IntPtr CDecoder, ref int Status);


            /// <summary>
            /// The context is a plain int, which the other PS* functions take as their first
            /// argument.
            /// </summary>
            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int PSCreateContext();

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern double PSGetTimer(int PSContext);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern double PSDestroyContext(int PSContext);

            /// <summary>
            /// 建立视频片段
            /// </summary>
            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int PSCreate(int PSContext, PSVideo opt);

            /// <summary>
            /// 将图片底板作为菜单
            /// </summary>
            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int PSPictures(int pContext, PSPic opt);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int PSFromImage(int pContext, PSEnc opt);

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int CreateLogFile();

            [DllImport("PSEncoder.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int PSLoadLogo(IntPtr logofile);

            //=========================================================
            /// <summary>
            /// 获取媒体文件信息
            /// </summary>
            /// <param name="fileName">文件路径</param>
            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_GetMediaInfo", CallingConvention = CallingConvention.StdCall)]
            public static extern int GetMediaInfo(IntPtr fileName,//char *
                IntPtr tempFolder,
                out IntPtr mediaInfo,
                int Disable);

            /// <summary>
            /// Has the same shape as GetMediaInfo, but the last argument is a 64-bit time position
            /// instead of an int. The file name and folder are raw pointers that the caller must
            /// marshal.
            /// </summary>
            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_GetMediaInfo2", CallingConvention = CallingConvention.StdCall)]
            public static extern int GetMediaInfo2(IntPtr fileName, IntPtr tempFolder, out IntPtr mediaInfo, Int64 timepos);
            
            /// <summary>
            /// 开始转换
            /// </summary>
            [DllImport("VideoConverterDLL.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int VideoConverter_Convert(IntPtr ConvertItem, int Count,
                IntPtr ConvertOpts, IntPtr hRendParent, int C_rendWidth, int C_rendHeight, IntPtr hMsg);

            /// <summary>
            /// Takes a raw pointer plus Count. The caller handles allocating and filling the memory
            /// behind MediaItem.
            /// </summary>
            [DllImport("VideoConverterDLL.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int VideoConverter_Render(IntPtr MediaItem,
                IntPtr hParent, int mWindowWidth, int mWindowHeight, int Count,
                IntPtr hCorpParent, int mCropWindowWidth, int mCropWindowHeight);

            /// <summary>
            /// Returns an object pointer. The ConvertOnCurThread, AbortObj, GetObjDuration,
            /// GetObjCurrentTime and DestoryObj functions take it as their TimeLineConverter
            /// argument.
            /// </summary>
            [DllImport("VideoConverterDLL.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr VideoConverter_CreateConverterObj();

            [DllImport("VideoConverterDLL.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr VideoConverter_DestoryObj(IntPtr TimeLineConverter);

            [DllImport("VideoConverterDLL.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int VideoConverter_ConvertOnCurThread(IntPtr TimeLineConverter,
                IntPtr MediaItem, int Count,
                IntPtr convertOpts, IntPtr hRendParent, int C_rendWidth, int C_rendHeight, IntPtr hMsg);

            [DllImport("VideoConverterDLL.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int VideoConverter_AbortObj(IntPtr TimeLineConverter);

            /// <summary>
            /// EntryPoint lets the managed name differ from the export name. This overload and the
            /// parameterless DvdMark_GetDuration bind to different exports, and C# tells them apart
            /// by their parameter lists.
            /// </summary>
            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_GetObjDuration", CallingConvention = CallingConvention.StdCall)]
            public static extern long DvdMark_GetDuration(IntPtr TimeLineConverter);

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_GetObjCurrentTime", CallingConvention = CallingConvention.StdCall)]
            public static extern long DvdMark_GetCurrentTime(IntPtr TimeLineConverter);

            /// <summary>
            /// The parameterless DvdMark_* functions take no object pointer.
            /// </summary>
            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_GetDuration", CallingConvention = CallingConvention.StdCall)]
            public static extern long DvdMark_GetDuration();

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_GetCurrentTime", CallingConvention = CallingConvention.StdCall)]
            public static extern long DvdMark_GetCurrentTime();

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_Pause", CallingConvention = CallingConvention.StdCall)]
            public static extern int DvdMark_Pause();

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_Resume", CallingConvention = CallingConvention.StdCall)]
            public static extern int DvdMark_Resume();

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_Abort", CallingConvention = CallingConvention.StdCall)]
            public static extern int DvdMark_Abort();

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_Destory", CallingConvention = CallingConvention.StdCall)]
            public static extern int DvdMark_Destory();

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_Render_SetVolume", CallingConvention = CallingConvention.StdCall)]
            public static extern int DvdMark_SetVolume(int mVolume);

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_Render_SetCrop", CallingConvention = CallingConvention.StdCall)]
            public static extern int Dvdmark_SetCrop(int cx, int cy, int cWidth, int cHeight);

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_Render_SetWatermark", CallingConvention = CallingConvention.StdCall)]
            public static extern void Dvdmark_SetWatermark(int cx, int cy, int cwidth, int cheight);

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_RenderSeek", CallingConvention = CallingConvention.StdCall)]
            public static extern int Dvdmark_RenderSeek(long pos);

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_SetMsgHWND", CallingConvention = CallingConvention.StdCall)]
            public static extern void Dvdmark_SetMessageHwind(IntPtr hMsgWind);

            /// <summary>
            /// ImageItem is passed by value, so its layout must match what the native export
            /// expects.
            /// </summary>
            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_ConvertFromImage", CallingConvention = CallingConvention.StdCall)]
            public static extern int Dvdmark_ConvertFromImage(ImageItem imageItem, IntPtr pConvert, IntPtr hRendParent, int C_rendWidth,
                int C_rendHeight, IntPtr hMsg);

            [DllImport("VideoConverterDLL.dll", EntryPoint = "VideoConverter_ConvertFromImageOnCurThread", CallingConvention = CallingConvention.StdCall)]
            public static extern int Dvdmark_ConvertFromImageOnCurThread(IntPtr pConverter, ImageItem imageItem, IntPtr pConvert, IntPtr hRendParent,
                                        int C_rendWidth,
                int C_rendHeight, IntPtr hMsg);
        }

        /// <summary>
        /// Holds a single int field.
        /// </summary>
        public struct HWND__
        {
            public int unused;
        }
    };

}
