/*
 * Mirrors the native BLENDFUNCTION structure that tells GDI alpha blending how to combine source
 * and destination pixels.
 */
using System.Runtime.InteropServices;


namespace daltavik.Controls.Win32.Struct
  {
    /// <summary>
    /// Sequential layout with Pack=1 keeps the four bytes in declared order with no padding, as the
    /// native structure expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
      internal struct BLENDFUNCTION
      {
      // Members.
      internal byte       BlendOp; 
      internal byte       BlendFlags; 
      internal byte       SourceConstantAlpha; 
      internal byte       AlphaFormat;
             
      // Ctors.
       internal BLENDFUNCTION(byte op, byte flags, byte alpha, byte format)
         {
         BlendOp = op;
         BlendFlags  = flags;
         SourceConstantAlpha = alpha;
         AlphaFormat = format;
     }
  }

  }
