/*
 * Extracts still frames from a media item into its screenshot folder as numbered BMP files by
 * driving the native video converter synchronously. StartCreate empties the folder and fills a
 * ConvertOption for 320x240 BMP output with a frame rate of 1/10, a watermark logo and no audio.
 * It then copies the options and the media item into unmanaged memory and runs the conversion on
 * the calling thread. StopCreate, called from another thread while that runs, aborts the converter
 * through the stored handle. Unmanaged buffers and the converter are released in finally on every
 * path.
 */
using System;
using System.Diagnostics;
using static daltavik.Controls.ffPlayer;
using System.Runtime.InteropServices;
using daltavik.Controls;
using System.IO;
using System.Windows.Forms;

namespace PublicUntility.FunctionClass
{
    public class ThumbnailCreater
    {
        private IntPtr _timeLineConverter;
        private bool _isConverting = false;

        /// <summary>
        /// Recreates the folder empty, so frames from an earlier run never mix with new ones; the
        /// %d numbering in the output pattern starts over.
        /// </summary>
        private void resetFolder(String folder)
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);

            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Returns true only when the native conversion returns 0. A nonzero result or an exception
        /// is traced and gives false.
        /// </summary>
        public bool StartCreate(FileItemInfo fileInfo)
        {
            IntPtr convertOptionPtr = IntPtr.Zero, mediaItemPtr = IntPtr.Zero;
            try
            {
                resetFolder(fileInfo.ScreenshotFolder);

                ConvertOption convertOption = new ConvertOption();

                convertOption.outfile = fileInfo.ScreenshotFolder + "\\%d.bmp";
                convertOption.format = "image2";
                convertOption.target = "";
                convertOption.device = 0;

                convertOption.vcodec = "bmp";
                convertOption.video_bitrate = 0;
                convertOption.frame_num = 1;
                convertOption.frame_den = 10;
                convertOption.width = 320;
                convertOption.height = 240;
                convertOption.aspect_width = 1;
                convertOption.aspect_height = 1;
                convertOption.video_disable = 0;
                convertOption.unregistered = 0;
                string logoPath = "";
                // Menu types 2 and 4 take watermark2.png from the application folder, and all
                // other types take watermark.png.
                if (ParamLists.MenuType == 4 || ParamLists.MenuType == 2)
                {
                    logoPath = Application.StartupPath + "\\watermark2.png";
                }
                else
                {
                    logoPath = Application.StartupPath + "\\watermark.png";
                }
                
                convertOption.logofile = logoPath;
                convertOption.audio_disable = 1;
                // cbSize is set from the marshaled size before StructureToPtr copies the struct,
                // so the native side receives the size, and the buffer is allocated with exactly
                // that many bytes.
                convertOption.cbSize = Marshal.SizeOf(convertOption);

                convertOptionPtr = Marshal.AllocHGlobal(convertOption.cbSize);
                Marshal.StructureToPtr(convertOption, convertOptionPtr, true);

                MediaItem mediaItem = fileInfo.MediaItem;
                mediaItem.AudioDisable = 1;
                // Positions are in microseconds here: 30L * AV_TIME_BASE caps the clip at 30
                // seconds, so at one frame per ten seconds about three frames come out.
                if (mediaItem.MediaEndPos - mediaItem.MediaStartPos > 30L * NativeConstants.AV_TIME_BASE)
                {
                    mediaItem.MediaEndPos = mediaItem.MediaStartPos + 30L * NativeConstants.AV_TIME_BASE;
                }

                mediaItemPtr = Marshal.AllocHGlobal(mediaItem.Cbsize);
                Marshal.StructureToPtr(mediaItem, mediaItemPtr, false);
                // A new converter is created on each call and its handle is kept so StopCreate can
                // abort it from another thread; it is destroyed when the call ends.
                _timeLineConverter = NativeMethods.VideoConverter_CreateConverterObj();

                _isConverting = true;
                // Blocks until the conversion ends or StopCreate aborts it; _isConverting is true
                // only for the length of this call.
                int rs = NativeMethods.VideoConverter_ConvertOnCurThread(_timeLineConverter, mediaItemPtr, 1, convertOptionPtr, IntPtr.Zero, 500, 480, IntPtr.Zero);
                _isConverting = false;
                if (0 != rs)
                {
                    Trace.WriteLine("[Error] Failed to convert titles of a film, result=" + rs + ".");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Error] Failed to convert titles of a film, error:\n" + ex.Message);
            }
            finally
            {
                Marshal.FreeHGlobal(convertOptionPtr);
                Marshal.FreeHGlobal(mediaItemPtr);
                // The handle is cleared before the object is destroyed, so a later StopCreate sees
                // IntPtr.Zero and never reaches a destroyed converter.
                IntPtr converter = _timeLineConverter;
                _timeLineConverter = IntPtr.Zero;
                if (converter != IntPtr.Zero)
                    NativeMethods.VideoConverter_DestoryObj(converter);
            }

            // Reached only after an exception has been caught and traced.
            return false;
        }

        /// <summary>
        /// Does nothing unless a conversion is in progress with a live converter handle.
        /// </summary>
        public void StopCreate()
        {
            if (_isConverting && _timeLineConverter != IntPtr.Zero)
            {
                NativeMethods.VideoConverter_AbortObj(_timeLineConverter);
            }
        }
    }
}
