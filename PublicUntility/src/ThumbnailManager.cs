/*
 * Creates thumbnails for media items, either in bulk through ThumbnailCreater or as a single frame
 * bitmap extracted by the native player library.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PublicUntility
{
    static public class ThumbnailManager
    {
        static public void CreateScreenshot(FileItemInfoList fileInfoList, bool isAll=false)
        {
            for (int i = 0;i < fileInfoList.Count;i++)
            {
                // With isAll, every item is reset and regenerated. Otherwise only unmarked items
                // are processed, and the flag is set only on success, so failed items are tried
                // again on the next call.
                if(isAll){fileInfoList[i].ScreenshotCreated = false;}

                if (!fileInfoList[i].ScreenshotCreated)
                {
                    FunctionClass.ThumbnailCreater creater = new FunctionClass.ThumbnailCreater();
                    if (creater.StartCreate(fileInfoList[i]))
                    {
                        fileInfoList[i].ScreenshotCreated = true;
                    }
                }
            }
        }

        static public string GetNewThumbnail(string fileName, long pos)
        {
            string thumbnailFile = ParamLists.ConvertPath + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".bmp";
            IntPtr buffer = IntPtr.Zero;

            // Both paths are passed to the native call as UTF-16 strings in unmanaged memory and
            // freed right after it returns.
            IntPtr fileNamePtr = Marshal.StringToHGlobalUni(fileName);
            IntPtr thumbnailFilePtr = Marshal.StringToHGlobalUni(thumbnailFile);

            int ret = daltavik.Controls.ffPlayer.NativeMethods.GetMediaInfo2(fileNamePtr, thumbnailFilePtr, out buffer, pos);
            Marshal.FreeHGlobal(fileNamePtr);
            Marshal.FreeHGlobal(thumbnailFilePtr);

            // The path is returned only when the call reports 0 and the bitmap exists on disk;
            // otherwise the result is null.
            if (ret==0 && File.Exists(thumbnailFile))
            {
                return thumbnailFile;
            }
                
            return null;
        }

    }
}
