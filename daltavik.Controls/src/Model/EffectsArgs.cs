using System;
using System.Runtime.InteropServices;

namespace daltavik.Model
{
    /// <summary>
    /// The six arguments of a video effect, packed like MediaItem, which embeds two of them.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EffectsArgs
    {
        public int arg1;
        public int arg2;
        public int arg3;
        public int arg4;
        public int arg5;
        public int arg6;
    }

    /// <summary>
    /// Parameter of ffPlayer.NativeMethods.DecoderRender; no managed code reads its fields.
    /// </summary>
    public struct DecoderRenderInfo
    {
    }

    /// <summary>
    /// Parameter of ffPlayer.NativeMethods.DecoderGetInfomation; no managed code reads its fields.
    /// </summary>
    public struct DecoderFileInfo
    {
    }
}
