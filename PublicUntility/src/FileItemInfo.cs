using System;

using daltavik.Controls;
using System.Drawing;

namespace PublicUntility
{
    /// <summary>
    /// Binary serialization also stores the media item and thumbnail, so their types must be
    /// serializable as well.
    /// </summary>
    [Serializable]
    public class FileItemInfo
    {
        private string _fileName = "";
        private string _screenshotFolder = "";
        private bool _screenshotCreated = false;

        private MediaItem _mediaItem;

        private Image _thumbnail;

        /// <summary>
        ///导出的时间 毫秒
        /// </summary>
        public long OuputTimeMillisecond
        {
            // MediaItem is a struct, so while it is unset both positions are 0 and so is this.
            get { return _mediaItem.MediaEndPos - _mediaItem.MediaStartPos; }
        }

        /// <summary>
        ///导出的时间 秒
        /// </summary>
        public long OuputTimeSecond
        {
            get { return OuputTimeMillisecond / ffPlayer.NativeConstants.AV_TIME_BASE; }
        }

        /// <summary>
        /// 水印选择
        /// </summary>
        public int WatermarkSelect { get; set; }
        
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// 文件路径及序列缩略图所在目录
        /// </summary>
        public string ScreenshotFolder
        {
            get { return _screenshotFolder; }
            set { _screenshotFolder = value; }
        }

        /// <summary>
        /// 缩略图是否已生成
        /// </summary>
        public bool ScreenshotCreated
        {
            get { return _screenshotCreated; }
            set { _screenshotCreated = value; }
        }

        /// <summary>
        /// 媒体信息
        /// </summary>
        public MediaItem MediaItem
        {
            get { return _mediaItem; }
            set { _mediaItem = value; }
        }

        /// <summary>
        /// 缩略图
        /// </summary>
        public Image Thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; } 
        }

    }
}
