using System;
using System.Runtime.InteropServices;

namespace daltavik.Controls.win32
{
    /// <summary>
    /// Window rectangle in screen coordinates, as GetWindowRect fills it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// rop 0x00CC0020 (SRCCOPY) copies the source rectangle as it is.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height,
            IntPtr hdcSrc, int xSrc, int ySrc, int rop);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateBitmap(int width, int height, int planes, int bitsPerPixel, IntPtr bits);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);
    }

    /// <summary>
    /// A memory device context with a 32-bit width x height bitmap selected into it, ready to be
    /// the target of BitBlt.
    /// </summary>
    public class ImageDc
    {
        public ImageDc(int width, int height)
        {
            Hdc = NativeMethods.CreateCompatibleDC(IntPtr.Zero);
            NativeMethods.SelectObject(Hdc, NativeMethods.CreateBitmap(width, height, 1, 32, IntPtr.Zero));
        }

        public IntPtr Hdc { get; private set; }
    }
}
