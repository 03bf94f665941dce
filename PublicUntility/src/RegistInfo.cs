/*
 * Checks a user name and license code through native registration libraries and, on success,
 * stores them under the current user's registry key. CheckRegCode hashes the code, packs it with
 * the product identity into RegistrationInfo, calls the native checker, and records the outcome in
 * ParamLists.IsRegist.
 */
using System;
using System.Security.Cryptography;
using System.Reflection.Emit;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ProjectInfoManager;

namespace PublicUntility
{
    /// <summary>
    /// 注册信息
    /// </summary>
    static public class RegistInfo
    {   
        /// <summary>
        /// 常量
        /// </summary>
        public class NativeConstants
        {
            public const int TTS_CONVERTER_TTSREGLIB_H = 1;

            /// <summary>
            /// Status codes returned by the native checker: 0 is success, and the 1000x values name
            /// why registration failed.
            /// </summary>
            public const int REGISTER_STATUS_REGISTERED = 0;
            public const int REGISTER_STATUS_USERNAMEEMPTY = 10001;
            public const int REGISTER_STATUS_LICENSEEMPTY = 10002;
            public const int REGISTER_STATUS_LICENSEERROR = 10003;
            public const int REGISTER_STATUS_CANNOTREGISTER = 10004;

        }

        /// <summary>
        /// 本地方法
        /// </summary>
        public class NativeMethods
        {
            [DllImport("ttsMessageDll.dll", EntryPoint = "_getErrorInfo@12", CallingConvention = CallingConvention.StdCall)]
            public static extern string getErrorInfo(int isRegister, string regMessage, int reg);

            /// <summary>
            /// The decorated entry name is the 32-bit stdcall form for one 4-byte argument, which
            /// is the pointer behind the ref struct.
            /// </summary>
            [DllImport("reglib.dll", EntryPoint = "_checkRegCode@4", CallingConvention = CallingConvention.StdCall)]
            public static extern int checkRegCode(ref RegistrationInfo registrationInfo);

            [DllImport("reglib.dll", EntryPoint = "_checkSystemBroken@0", CallingConvention = CallingConvention.StdCall)]
            public static extern int checkSystemBroken();

            public static int CheckRegCode(string name, string code)
            {
                // A null or empty name or code returns -1 without calling the native library or
                // changing IsRegist.
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(code))
                    return -1;

                name = name.Trim();
                // The trimmed code is replaced by its MD5 hex digest in lower case. This digest,
                // not the typed code, is what gets checked and later written to the registry.
                code = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(code.Trim(), "MD5").ToLower();
                // The version field is left null.
                RegistrationInfo registrationInfo = new RegistrationInfo();
                registrationInfo.companyName = ReleaseInfo.EvreTix;
                registrationInfo.productName = ReleaseInfo.wEbCAmFORwiN;
                registrationInfo.userName = name;
                registrationInfo.md5LicenseCode = code;

                int state = checkRegCode(ref registrationInfo);
                // Here IsRegist 0 marks a registered product, and any other status sets it to 1.
                if (state == NativeConstants.REGISTER_STATUS_REGISTERED)
                {
                    ParamLists.IsRegist = 0;
                    RegistryKeys runKeys = new RegistryKeys("CURRENT_USER");
                    runKeys.CreateRegKey(ReleaseInfo.KeyPath);
                    runKeys.SetRegVal(ReleaseInfo.KeyPath, ReleaseInfo.KeyName_Regname, name);
                    runKeys.SetRegVal(ReleaseInfo.KeyPath, ReleaseInfo.KeyName_License, code);
                }
                else
                {
                    ParamLists.IsRegist = 1;
                }
                return state;
            }
        }

        /// <summary>
        /// 注册信息结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RegistrationInfo
        {
            /// <summary>
            /// Fields are marshaled in declaration order as ANSI string pointers, so their order
            /// must match the native structure.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string userName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string productName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string version;
            [MarshalAs(UnmanagedType.LPStr)]
            public string companyName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string md5LicenseCode;
        }

    }
}
