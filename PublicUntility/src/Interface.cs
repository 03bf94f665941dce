/*
 * Declares the native entry points of RecLib.dll used for disc recording, plus GetDriveType from
 * kernel32 and ShellExecute from shell32. The RecLib calls cover registering, choosing a driver or
 * device, querying disc state and speeds, staging files, writing data, audio, video and image
 * discs, reading progress and copying discs. Two helpers sit on top of these imports. JudgeDisc
 * calls Rec_IsDeviceReady and then Rec_GetDiscInfoEx, and stops with an error message box at the
 * first check that fails. GetResultInfo turns a RecLib return code into a readable Chinese
 * message.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PublicUntility
{
    /// <summary>
    /// Every member is static and no field exists, so nothing on the managed side remembers the
    /// chosen driver or device between calls.
    /// </summary>
    public class Interface
    {
        /// <summary>
        /// String parameters with no CharSet use the DllImport default, Ansi, so each string
        /// reaches the library as a narrow, null-terminated copy. Entries marked Cdecl must match
        /// how RecLib exports them.
        /// </summary>
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_Regist(string regCode);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_SetDriver(string DriverName);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_SetDevice(byte DeviceID);
        /// <summary>
        /// By default, each ref bool is marshalled as a 4-byte Win32 BOOL. The native side writes
        /// one int per flag, and the runtime turns it back into true or false after the call.
        /// </summary>
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_GetSupportedWriteModes(ref bool IsTaoSupported, ref bool IsDaoSupported, ref bool IsSaoSupported);
        /// <summary>
        /// Each byte array is passed as a pointer to its first element and filled by the library.
        /// The caller must size both arrays beforehand, and the CharSet setting does not change how
        /// byte arrays are marshalled.
        /// </summary>
        [DllImport("RecLib.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int Rec_GetVendorProductStrings(Byte[] VendorNamePtr, Byte[] ProductNamePtr);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_Load();
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_Unload();
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_EraseDisc();
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_IsDeviceReady();
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_GetDiscInfo(ref bool IsDiscBlank, ref bool IsDiscWriteable, ref int DiscType);
        /// <summary>
        /// Gives the same outputs as Rec_GetDiscInfo, plus a 64-bit unsigned remaining-capacity
        /// value that JudgeDisc uses to reject full discs.
        /// </summary>
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_GetDiscInfoEx(ref bool IsDiscBlank, ref bool IsDiscWriteable, ref int DiscType, ref ulong DiscRemainCapability);
        /// <summary>
        /// Speeds come back through uint references. The Ex form adds the minimum write speed as a
        /// trailing output, and Ex2 also adds the best write speed.
        /// </summary>
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_GetCdSpeeds(ref uint CurrentReadSpeed, ref uint CurrentWriteSpeed, ref uint MaximumReadSpeed, ref uint MaximumWriteSpeed);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_GetCdSpeedsEx(ref uint CurrentReadSpeed, ref uint CurrentWriteSpeed, ref uint MaximumReadSpeed, ref uint MaximumWriteSpeed, ref uint MinimunWriteSpeed);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_GetCdSpeedsEx2(ref uint CurrentReadSpeed, ref uint CurrentWriteSpeed, ref uint MaximumReadSpeed, ref uint MaximumWriteSpeed, ref uint MinimunWriteSpeed, ref uint BestWriteSpeed);
        /// <summary>
        /// The Ex form adds a separate target file name next to the target parent folder. The
        /// isMp3CD flag also appears on the data-disc write calls.
        /// </summary>
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_AddFiles(string SourName, string TarParentFolder, bool isMp3CD);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_AddFilesEx(string SourName, string TarParentFolder, bool isMp3CD, string TarFileName);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_DeleteFiles(string TargetName, bool isFolder);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_ClearFiles();
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_WriteDataCD(string VolumeName, bool IsMp3CD, bool IsTestWrite);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_WriteDataCDEx(string VolumeName, bool IsMp3CD, bool IsTestWrite, bool IsMultiSession, bool IsEjectDiscAfterRecord);
        /// <summary>
        /// This import and several that follow give no CallingConvention, so they use the platform
        /// default (StdCall on Windows) rather than Cdecl. The Ex2 and Ex variants name the
        /// recorder with a DriverName string on every call.
        /// </summary>
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteDataCDEx2(string DriverName, string VolumeName, bool IsMp3CD, bool IsTestWrite, bool IsMultiSession, bool IsEjectDiscAfterRecord);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteDataCDEx2_Async(string DriverName, string VolumeName, bool IsMp3CD, bool IsTestWrite, bool IsMultiSession, bool IsEjectDiscAfterRecord);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteUDFDataCD(string VolumeName, bool IsTestWrite);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteClose();
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_WriteImageToCD(string ImageFileName, bool IsTestWrite);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_WriteGetProgress();
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteGetProgressEx(string DriverName);
        /// <summary>
        /// CurrBurnFile is a buffer that the caller allocates and the library writes into. Its
        /// contents are meaningful only after the call returns.
        /// </summary>
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_WriteGetCurrBurnFileName(byte[] CurrBurnFile);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteGetCurrBurnFileNameEx(string DriverName, byte[] CurrBurnFile);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_StopWrite();
        [DllImport("RecLib.dll")]
        public static extern int Rec_GetWriteAsyncIsOverEx(string DriverName);
        [DllImport("RecLib.dll")]
        public static extern int Rec_GetWriteAsyncErrCodeEx(string DriverName);
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Rec_VerifyDisc(string DriverName);
        /// <summary>
        /// CharSet.Ansi is given explicitly here. TimeLength is a byte buffer filled alongside the
        /// two uint outputs.
        /// </summary>
        [DllImport("RecLib.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int Rec_GetAudioFileInfo(string FileName, ref uint TrackLength, ref uint SectorLength, byte[] TimeLength);
        [DllImport("RecLib.dll")]
        public static extern int Rec_SetImageFile(string ImageFileName);
        /// <summary>
        /// The audio file names are handed over as one raw byte buffer, not a string array, so the
        /// caller builds its layout. The same applies to the Mpeg file-name buffers of the video
        /// writers below, which pass the file count separately.
        /// </summary>
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteAudioCD(bool IsTestWrite, byte[] AudioFileNames);
        [DllImport("RecLib.dll")]
        public static extern int Rec_SetAutoRunDisc(string pAutoRunExeFileNameOfDisc, string pAutoRunIconFileNameOfDisc);
        /// <summary>
        /// Declared StdCall, unlike the Cdecl entries above. The track-info array is passed by
        /// reference as a native array pointer.
        /// </summary>
        [DllImport("RecLib.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int Rec_GetTrackInfo(byte DeviceId,string ImageFileName,[MarshalAs(UnmanagedType.LPArray)]ref DISCTRACK_INFO[] pDiscTrack_Info);
        [DllImport("RecLib.dll")]
        public static extern int Rec_SaveAudioTrack(byte DeviceId, int TrackIndex, string SaveFileName);
        /// <summary>
        /// CopyTempFile is a byte buffer rather than a string, so the caller encodes the temp-file
        /// path itself.
        /// </summary>
        [DllImport("RecLib.dll")]
        public static extern int Rec_CopyDisc(byte SourceDeviceId, byte TargetDeviceId, byte[] CopyTempFile);
        [DllImport("RecLib.dll")]
        public static extern int Rec_CopyDiscGetProgress();
        [DllImport("RecLib.dll")]
        public static extern int Rec_CopyStop();
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteVideoCD(string VolumeName, int VCDSourceMpegFileNumber, byte[] VCDSourceMpegFileNames);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteVideoCDEx(string VolumeName, bool bRecompress, int Format, int AspectRatio, int DVDSourceMpegFileNumber, byte[] DVDSourceMpegFileNames);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteSVCD(string VolumeName, bool bRecompress, int Format, int AspectRatio, int DVDSourceMpegFileNumber, byte[] DVDSourceMpegFileNames);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteDVDVideo(string VolumeName, int DVDSourceMpegFileNumber, byte[] DVDSourceMpegFileNames);
        [DllImport("RecLib.dll")]
        public static extern int Rec_WriteDVDVideoEx(string VolumeName, bool bRecompress, int Format, int AspectRatio, int DVDSourceMpegFileNumber, byte[] DVDSourceMpegFileNames);

        /// <summary>
        /// Exposed under the managed name GetDriverType but bound through EntryPoint to kernel32's
        /// GetDriveType, which classifies a root path and returns a drive-type code.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetDriveType")]
        public static extern uint GetDriverType(string name);
        /// <summary>
        /// This is the Win32 ShellExecute. FsShowCmd takes an SW_ show-window value, and the
        /// instance-handle result is received as an int.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int ShellExecute(IntPtr hwnd, String lpszOp, String lpszFile, String lpszParams, String lpszDir, int FsShowCmd);

        /// <summary>
        /// 判断光盘
        /// </summary>
        public static bool JudgeDisc()
        {
            // Only a return of exactly 1 counts as ready, matching case 1 in GetResultInfo. Zero
            // and every negative code show the retry message and end the check.
            if (Rec_IsDeviceReady() != 1)
            {
                MessageBox.Show("Recorder is not ready, please retry!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            //Judge the disc
            bool isDiscBlank = false;
            bool isDiscWriteable = false;
            int DiscType = 0;
            ulong DiscRemainCapability = 0;
            // Uses the Ex form because the remaining capacity is needed for the test below. Any
            // result other than 1 returns before the flags are read, so their initial false and
            // zero values are never examined.
            if (Rec_GetDiscInfoEx(ref isDiscBlank, ref isDiscWriteable, ref DiscType, ref DiscRemainCapability) != 1)
            {
                MessageBox.Show("Get disc information failed, please retry!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // DiscRemainCapability is unsigned, so <= 0 holds only for exactly 0. A disc passes
            // only when it is reported writable and has some space left. For example, a writable
            // disc with 0 remaining fails.
            if (!isDiscWriteable || DiscRemainCapability <= 0)
            {
                MessageBox.Show("Can't write to disc, insert a writable disc to continue.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Reached only after all three checks pass. Each failure path has already shown its
            // own message box, so callers need only act on false.
            return true;
        }
        /// <summary>
        /// 获取刻录错误结果说明
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        public static string GetResultInfo(int ret)
        {
            string info;
            // Codes are matched exactly. 1 and 0 give the generic success and failure texts, each
            // listed negative code gives its specific description, and any other value falls
            // through to default.
            switch (ret)
            {
                case 1:
                    info = "调用成功";
                    break;
                case 0:
                    info = "调用失败";
                    break;
                case -5:
                    info = "发送操作命令失败";
                    break;
                case -6:
                    info = "发送刻录命令失败";
                    break;
                case -7:
                    info = "错误的命令请求";
                    break;
                case -8:
                    info = "错误的驱动器号";
                    break;
                case -10:
                    info = "错误的操作命令";
                    break;
                case -15:
                    info = "设备没有准备好或者设备忙";
                    break;
                case -44:
                    info = "空白盘片检查错误";
                    break;
                case -50:
                    info = "该盘片是空白盘片";
                    break;
                case -100:
                    info = "用户终止了刻录操作";
                    break;
                case -109:
                    info = "文件创建失败";
                    break;
                case -113:
                    info = "写盘片错误";
                    break;
                case -124:
                    info = "刻录的数据量超过了盘片容量";
                    break;
                case -144:
                    info = "错误的轨道类型";
                    break;
                case -156:
                    info = "不能识别的镜像文件";
                    break;
                case -157:
                    info = "不能刻录到DVD盘片";
                    break;
                case -158:
                    info = "在目标盘上没有足够的空间";
                    break;
                case -159:
                    info = "在硬盘上没有足够的空间保存临时文件";
                    break;
                case -160:
                    info = "复制盘片时临时文件创建错误";
                    break;
                case -161:
                    info = "复制盘片时找不到临时文件";
                    break;
                case -162:
                    info = "复制盘片时使用的文件格式不正确";
                    break;
                case -301:
                    info = "不是可写盘片";
                    break;
                case -304:
                    info = "读盘片错误";
                    break;
                case -305:
                    info = "读取轨道信息错误";
                    break;
                case -510:
                    info = "解码音乐文件错误";
                    break;
                case -511:
                    info = "准备刻录时盘片错误";
                    break;
                case -512:
                    info = "文件容量太大";
                    break;
                case -601:
                    info = "转换文件初始化错误";
                    break;
                case -602:
                    info = "转换文件错误";
                    break;
                case -603:
                    info = "转换文件开始错误";
                    break;
                // Unknown codes keep their number in the text, so -999 yields the prefix followed
                // by -999. This also covers positive values other than 1.
                default:
                    info = "其它错误: 错误码= " + ret.ToString();
                    break;
            }
            return info;
        }
    }
}
