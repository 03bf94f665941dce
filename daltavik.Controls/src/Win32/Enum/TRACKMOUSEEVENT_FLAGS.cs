/*
 * uint base type holds TME_CANCEL, whose high bit 0x80000000 exceeds int range.
 */
using System;

namespace daltavik.Controls.Win32.Enum
{
    internal enum TRACKMOUSEEVENT_FLAGS : uint
    {
        TME_HOVER = 0x00000001,
        TME_LEAVE = 0x00000002,
        TME_QUERY = 0x40000000,
        TME_CANCEL = 0x80000000,
    }
}
