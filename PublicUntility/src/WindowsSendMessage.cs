/*
 * Sends and receives byte payloads between windows through WM_COPYDATA. SendCopyData copies the
 * bytes and a COPYDATASTRUCT into unmanaged memory, sends them synchronously and frees everything
 * afterwards. ReceivCopyData, called from the receiving window's message handler, copies the
 * payload out of lParam before returning.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PublicUntility
{
    public class WindowsSendMessage
    {
        public const int WM_COPYDATA = 0x4A;

        public const int WM_SIZE = 0x05;
        public const int WM_SHOWWINDOW = 0x0018;
        public const int WM_USER = 0x608;

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", ExactSpelling = false, PreserveSig = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// 发送
        /// </summary>
        public static int SendCopyData(IntPtr hWnd, int dwData, byte[] lpdata)
        {
            // The payload is copied into unmanaged memory so its address can travel in lpData; an
            // empty array gives a cbData of 0.
            COPYDATASTRUCT copyData = new COPYDATASTRUCT();
            copyData.dwData = (IntPtr)dwData;
            copyData.cbData = lpdata.Length;
            copyData.lpData = Marshal.AllocHGlobal(lpdata.Length);
            Marshal.Copy(lpdata, 0, copyData.lpData, lpdata.Length);

            IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(copyData));
            Marshal.StructureToPtr(copyData, intPtr, true);
            int iRet = 0;
            try
            {
                // SendMessage blocks until the receiver has handled the message, so the buffers
                // freed in finally are no longer in use. The receiver's result is returned.
                iRet = SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, intPtr);
            }
            finally
            {
                Marshal.FreeHGlobal(copyData.lpData);
                Marshal.DestroyStructure(intPtr, typeof(COPYDATASTRUCT));
                Marshal.FreeHGlobal(intPtr);
            }

            return iRet;
        }

        /// <summary>
        /// 接收
        /// </summary>
        public static void ReceivCopyData(ref Message m, out int dwData, out byte[] lpdata)
        {
            COPYDATASTRUCT copyData = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
            dwData = copyData.dwData.ToInt32();
            lpdata = new byte[copyData.cbData];
            // The bytes must be copied here, because the sender frees its buffer once the message
            // returns.
            Marshal.Copy(copyData.lpData, lpdata, 0, copyData.cbData);
            // This zero is what SendCopyData then returns to the sender.
            m.Result = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// Inline fixed 1024-character strings give this struct a constant size, so StructToBytes
        /// can turn it into a payload for SendCopyData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TAGWINDOWSMESSAGE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string FormName;
            public IntPtr FormHandle;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string ControlType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string ControlName;
        }
    }
}
