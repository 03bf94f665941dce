/*
 * Declares the binding to a native registration check. NativeConstants groups integer status and
 * error codes. RegistrationInfo carries five strings, each marshalled as a pointer to an ANSI C
 * string. checkRegCode passes that struct by reference to an export of reglib.dll and returns its
 * int result.
 */
using System.Runtime.InteropServices;

namespace ProjectInfoManager
{
    public static class ProjectInfoStruct
    {
        public class NativeConstants
        {
            public const int TTS_CONVERTER_TTSREGLIB_H = 1;

            /// <summary>
            /// The registered status is zero, while the other status codes run consecutively from
            /// 10001 to 10004.
            /// </summary>
            public const int REGISTER_STATUS_REGISTERED = 0x00;
            public const int REGISTER_STATUS_USERNAMEEMPTY = 10001;
            public const int REGISTER_STATUS_LICENSEEMPTY = 10002;
            public const int REGISTER_STATUS_LICENSEERROR = 10003;
            public const int REGISTER_STATUS_CANNOTREGISTER = 10004;

            //系统已被破解
            public const int ERROR_SYSTEM_HASBEENCRACK = 10053;
        }

        // C#结构体类型，映射C的结构体类型
        // LPCSTR 映射到C#的字符串类型要指定
        // [MarshalAs(UnmanagedType.LPStr)]
        // 对于数组和结构体即为:[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
        public struct RegistrationInfo
        {
            //用户名称
            [MarshalAs(UnmanagedType.LPStr)]
            public string userName;

            //产品名称
            [MarshalAs(UnmanagedType.LPStr)]
            public string productName;

            //产品版本
            [MarshalAs(UnmanagedType.LPStr)]
            public string version;

            //公司名称
            [MarshalAs(UnmanagedType.LPStr)]
            public string companyName;

            //授权序列码
            [MarshalAs(UnmanagedType.LPStr)]
            public string md5LicenseCode;
        };

        /// <summary>
        /// The decorated name matches a stdcall export taking one 4-byte argument, which is the
        /// struct pointer that ref passes in a 32-bit process.
        /// </summary>
        [DllImport("reglib.dll", EntryPoint = "_checkRegCode@4")]
        public static extern int checkRegCode(ref ProjectInfoStruct.RegistrationInfo registrationInfo);
    }
}
