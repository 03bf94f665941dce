/*
 * Holds interop definitions shared with native profile, DVD menu and media code: layout constants,
 * marshalable structures, and helpers that move data between structures, raw pointers and byte
 * arrays. MarshalPtrToStructArray reads a native array from a start pointer and a count, matching
 * the pointer-plus-count pairs in GroupProfile, GroupDVDInfo, tagProfile and tagConfigItem.
 * StructToBytes and BytesToStuct convert a marshalable structure to and from its native byte image
 * through a temporary unmanaged buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PublicUntility
{
    /// <summary>
    /// 辅助工具 如有变动 请备校验
    /// </summary>
    static public class UtilityHelper
    {
        public const string praseXmlH = "";

        /// <summary>
        /// Reads count structures laid out back to back from p, stepping by the marshaled size of
        /// T. With a size of 8 and a count of 3, it reads at p, p+8 and p+16. A count of 0 or less
        /// yields an empty list, and the caller must ensure the memory really holds count items.
        /// </summary>
        public static List<T> MarshalPtrToStructArray<T>(IntPtr p, int count)
        {
            List<T> ls = new List<T>();
            for (int i = 0; i < count; i++)
            {
                T tmp = (T)Marshal.PtrToStructure(p, typeof(T));
                ls.Add(tmp);
                p = new IntPtr(p.ToInt64() + Marshal.SizeOf(typeof(T)));
            }
            return ls;

        }

        /// <summary>
        /// 列表类型
        /// </summary>
        public const int TTS_INI = 1;
        public const int TTS_CHAR = 2;
        public const int TTS_DOUBLE = 3;

        /// <summary>
        /// 控件类型
        /// </summary>
        public const int TTS_LIST = 20;
        public const int TTS_INPUT = 21;
        public const int TTS_CHECKBOX = 22;

        /// <summary>
        /// 参数
        /// </summary>
        public const int LANGCOUNT = 10;
        public const int LISTCOUNT = 20;

        public const int OUTLEN = 1024;

        public const int TYPE_VIDEO = 0;
        public const int TYPE_AUDIO = 1;
        public const int TYPE_VIDEO_ONLY = 2;

        /// <summary>
        /// Fixes the native slot count of the video and text button arrays in DVDMenuInfo.
        /// </summary>
        public const int MAX_BTN_VIDEO = 12;

        [Serializable]
        public struct TextInfo
        {
            public string Text;
            public Color TextColor;
            public Font TextFont;
            public Point TextPoint;
        }

        /// <summary>
        /// Each image name is stored inline as a fixed 256-character buffer, followed by four int
        /// fields x, y, w and h.
        /// </summary>
        [Serializable]
        public struct ButtonInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string imageName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string seleteImage;
            public int x;
            public int y;
            public int w;
            public int h;
        }

        /// <summary>
        /// Pack = 1 removes padding between fields, so the native side must use the same one-byte
        /// packing. Strings are inline fixed buffers, and button lists are inline arrays of fixed
        /// length: 12 for video and text, 3 for navigation, each kept twice with a Broadband
        /// variant.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct DVDMenuInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string thumImage;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string thumImageBroadband;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string bgImage;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string bgImageBroadband;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string buttonImage;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string buttonImageBroadband;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string seleteImage;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string seleteImageBroadband;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string maskColor;

            /// <summary>
            /// videoNumber and textNumber are plain ints stored beside the arrays; the arrays
            /// always take their full fixed size in the native layout.
            /// </summary>
            public int videoNumber;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = MAX_BTN_VIDEO)]
            public ButtonInfo[] videoBTItem;

            public int textNumber;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = MAX_BTN_VIDEO)]
            public ButtonInfo[] textBTItem;

            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 3)]
            public ButtonInfo[] navBTItem;

            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = MAX_BTN_VIDEO)]
            public ButtonInfo[] videoBTItemBroadband;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = MAX_BTN_VIDEO)]
            public ButtonInfo[] textBTItemBroadband;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 3)]
            public ButtonInfo[] navBTItemBroadband;

        }

        /// <summary>
        /// Carries a raw pointer and a count; the data it points at must be read separately, for
        /// instance with MarshalPtrToStructArray.
        /// </summary>
        public struct GroupDVDInfo
        {
            public IntPtr dvdMenuInfo;
            public int menuTmpNumber;
        }

        /// <summary>
        /// Like GroupDVDInfo, this is a pointer plus a count, and the data behind the pointer is
        /// read separately.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct GroupProfile
        {
            public IntPtr profile;
            public int profileNum;
        };

        /// <summary>
        /// Localized fields hold LANGCOUNT raw pointer-sized slots rather than strings, so each
        /// must be converted with a Marshal string reader. Plain text fields are inline buffers of
        /// 512 or 128 characters.
        /// </summary>
        public struct tagProfile
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string fileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string name;
            public int langCount;  // 多语言
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.SysUInt, SizeConst = LANGCOUNT)]
            public IntPtr[] langName;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.SysUInt, SizeConst = LANGCOUNT)]
            public IntPtr[] displayName;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.SysUInt, SizeConst = LANGCOUNT)]
            public IntPtr[] desc;




            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string format;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string extName;        // 后缀

            public int isSysProfile;
            public int type;
            public int device;

            public int groupId;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.SysUInt, SizeConst = LANGCOUNT)]
            public IntPtr[] groupName;

            /// <summary>
            /// Pointer-and-count pair that can be passed to MarshalPtrToStructArray to read the
            /// items it points at.
            /// </summary>
            public IntPtr configItems;
            public int configItemsNum;

        };

        /// <summary>
        /// m_strName holds per-language string pointers like tagProfile's localized fields, while
        /// m_strValue is an inline 512-character string.
        /// </summary>
        public struct ListItem
        {
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.SysUInt, SizeConst = LANGCOUNT)]
            public IntPtr[] m_strName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string m_strValue;
            public IntPtr configItem;
        }

        /// <summary>
        /// listItems and listItemNum form a pointer-and-count pair for the list entries; label and
        /// desc are per-language pointer slots.
        /// </summary>
        public struct tagConfigItem
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string group;
            public int readyOnly;
            public int displayType;
            public int valueType;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.SysUInt, SizeConst = LANGCOUNT)]
            public IntPtr[] label;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.SysUInt, SizeConst = LANGCOUNT)]
            public IntPtr[] desc;
            public IntPtr listItems;
            public int listItemNum;
            public int defaultListIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string defaultValue;
            public IntPtr profile;
        };

        /// <summary>
        /// Marshals the structure into a temporary unmanaged buffer of Marshal.SizeOf bytes, copies
        /// those bytes into a new array, and frees the buffer. fDeleteOld is false because the
        /// fresh buffer holds no earlier structure to release.
        /// </summary>
        public static byte[] StructToBytes(Object structObj)
        {
            int size = Marshal.SizeOf(structObj);
            byte[] bytes = new byte[size];

            IntPtr structPtr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structObj, structPtr, false);
            Marshal.Copy(structPtr, bytes, 0, size);

            Marshal.FreeHGlobal(structPtr);
            return bytes;
        }

        /// <summary>
        /// Returns null when the array is shorter than the marshaled size of type. Extra trailing
        /// bytes are ignored, so a 10-byte array for an 8-byte structure uses only its first 8.
        /// </summary>
        public static object BytesToStuct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            if (size > bytes.Length)
            {
                return null;
            }

            IntPtr structPtr = Marshal.AllocHGlobal(size);

            Marshal.Copy(bytes, 0, structPtr, size);

            object obj = Marshal.PtrToStructure(structPtr, type);

            Marshal.FreeHGlobal(structPtr);
            return obj;
        }

    }
}
