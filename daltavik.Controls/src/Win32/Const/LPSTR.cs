using System;

namespace daltavik.Controls.Win32.Const
{
    /// <summary>
    /// An IntPtr of -1 is the Win32 sentinel meaning the text is supplied later by a callback.
    /// </summary>
    class LPSTR
    {
        // special LPSTR used to handle text tip callbacks
        public static readonly IntPtr LPSTR_TEXTCALLBACK = new IntPtr(-1);
    }
}
