/*
 * Declares the interop surface of the native DVD creation library. It holds constants for the
 * output kind (disc, folder or ISO image), the TV standard and the resolution, and the exported
 * functions that start, stop and poll DVD authoring and ISO making. It also holds the sequential
 * Unicode structs that carry the options, including a ConverteGroup2DVDUIOption whose
 * converte2DVDUIMenu field is a raw pointer. The stop and progress functions take no handle or
 * arguments.
 */
using System;
using System.Runtime.InteropServices;
using daltavik.Controls;

namespace PublicUntility
{
    public class SDvdCreator
    {
        public class NativeConstants
        {
            /// <summary>
            /// Assembly that define native methods
            /// </summary>
            public const string TTSDVDCREATE = "dvdCreator.dll";


            /// <summary>
            /// 刻录DVD
            /// </summary>
            public const int BURNDVD = 1;

            /// <summary>
            /// 生成文件夹
            /// </summary>
            public const int BURNDVDFOLDER = 2;

            /// <summary>
            /// 制做ISO文件DVD格式
            /// </summary>
            public const int BURNDVDISO = 3;


            /// <summary>
            /// NTSC制式
            /// </summary>
            public const int DVDNTSC = 1;

            /// <summary>
            /// PAL制式
            /// </summary>
            public const int DVDPAL = 2;


            /// <summary>
            /// 标准分辨率
            /// </summary>
            public const int DVDNORMAL = 1;
            /// <summary>
            /// 高分辨率
            /// </summary>
            public const int DVDBROADBAND = 2;
        }

        public class NativeMethods
        {
            /// <summary>
            /// The option block is passed as a raw pointer, so the caller allocates and fills the
            /// unmanaged memory and keeps it alive for the call.
            /// </summary>
            [DllImport(NativeConstants.TTSDVDCREATE, CallingConvention = CallingConvention.StdCall)]
            public static extern int startCreateDVD(
                IntPtr aDVDUIOption
                );

            [DllImport(NativeConstants.TTSDVDCREATE, CallingConvention = CallingConvention.StdCall)]
            public static extern int stopCreateDVD(
                );

            [DllImport(NativeConstants.TTSDVDCREATE, CallingConvention = CallingConvention.StdCall)]
            public static extern int getDVDProgress(
               );

            /// <summary>
            /// Both paths are passed as raw pointers, so the caller allocates and frees the string
            /// buffers; this declaration fixes no string encoding for them.
            /// </summary>
            [DllImport(NativeConstants.TTSDVDCREATE, CallingConvention = CallingConvention.StdCall)]
            public static extern int makeISOProc(
               IntPtr inputPath,
               IntPtr outputPath
               );

            [DllImport(NativeConstants.TTSDVDCREATE, CallingConvention = CallingConvention.StdCall)]
            public static extern int stopMakeIso(
                );
            [DllImport(NativeConstants.TTSDVDCREATE, CallingConvention = CallingConvention.StdCall)]
            public static extern int getIsoProgress(
                );
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct Converte2DVDUIMenu
        {
            /// <summary>
            /// The array is laid out inline as 32 pointer-sized slots, so the struct's unmanaged
            /// size depends on the process: 128 bytes of slots in 32-bit and 256 in 64-bit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.SysUInt)]
            public IntPtr[]  inputFile;
            public int  inputfileNumber;
            public IntPtr aDVDMenuInfo;
            public int isMovieMenu;
            public int menuEndTime;
            public int menuStartTime;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ConverteGroup2DVDUIOption
        {
            /// <summary>
            /// ByValTStr with CharSet.Unicode embeds 512 UTF-16 characters (1024 bytes) inline, and
            /// a longer label is cut so that the terminator fits, leaving at most 511 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string	dvdLabel;
            /// <summary>
            /// The same inline rule leaves room for at most 7 characters here.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string	dvdAspect;
            public int	dvdTVStandard;
            public int	burnType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string	burnPath;
            /// <summary>
            /// Inline as well, so up to 1023 characters fit before truncation.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string	tempPath;
            /// <summary>
            /// This is a raw pointer, so the menu data it points to must be marshaled separately
            /// and stay allocated while the native call uses it.
            /// </summary>
            public IntPtr	converte2DVDUIMenu;
            public int		menuNumber;
            public int		disableMenu;
        }
    }
}
