/*
 * Wraps a native video renderer in one shared player that callers reach through VideoPlayer.
 * StartPlay copies a MediaItem array into an unmanaged block and hands it to VideoConverter_Render
 * with the main and optional mirror panel handles. The block then serves seeking, SetPlayStyle and
 * getItem. Every PlayState assignment copies the state into ParamLists.Playerstatus and raises
 * PlayStateChanged. The class's own handler for that event runs a 100 ms timer that feeds
 * PlayProgress, and it frees the block when the state becomes Other. PlayProgress must be assigned
 * before the first state change, because the handler and the timer both use it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using daltavik.Controls;
using daltavik.Controls.EditControls;
using System.Runtime.InteropServices;
using static daltavik.Controls.ffPlayer;

namespace PublicUntility
{
    public class VideoPlay
    {
        /// <summary>
        /// A WinForms timer, so Tick runs on the UI thread and can update PlayProgress directly. It
        /// runs only while the state is Play.
        /// </summary>
        private Timer _progressTimer = null;
        public event EventHandler PlayStateChanged;
        /// <summary>
        /// Number of MediaItem slots in _pMediaItemsArray. SetPlayStyle loops over this count, and
        /// it is reset to 0 when the block is freed.
        /// </summary>
        private int _mediaItemsArrayNum = 0;
        /// <summary>
        /// The panels from the last StartPlay call are kept so that SetPlayTime can restart
        /// playback with StartPlay(null, ...) on the same windows. They are cleared when the state
        /// becomes Other.
        /// </summary>
        private Panel panelPlayer1 = null;
        private Panel panelPlayer2 = null;

        /// <summary>
        /// Backing field for the VideoPlayer singleton; Display sets it back to null.
        /// </summary>
        private static VideoPlay _videoPlayer = null;

        /// <summary>
        /// 播放窗口
        /// </summary>
        public PlayProgressBar PlayProgress { get; set; }
        /// <summary>
        /// Starts as Other, so the first StopPlay still calls the native abort. GetCurrentTime and
        /// GetDuration also query the renderer before anything has played.
        /// </summary>
        ParamLists.PlayerStatus playState = ParamLists.PlayerStatus.Other;

        /// <summary>
        /// This unmanaged block holds _mediaItemsArrayNum MediaItem structs. It is allocated in
        /// StartPlay and freed when the state becomes Other or a new list has started playing.
        /// </summary>
        private IntPtr _pMediaItemsArray = IntPtr.Zero;

        /// <summary>
        /// Private, so VideoPlayer is the only way to obtain an instance. The class subscribes its
        /// own handler here, and multicast delegates run in subscription order. Cleanup and timer
        /// control therefore happen before any handler that callers add later.
        /// </summary>
        private VideoPlay()
        {
            _progressTimer = new Timer();
            _progressTimer.Interval = 100;
            _progressTimer.Tick += new EventHandler(progressTimer_Tick);

            this.PlayStateChanged += new EventHandler(VideoPlay_PlayerStateChanged);
        }

        /// <summary>
        /// Polls the renderer on every tick. The maximum is refreshed before the value, so a
        /// changed duration is in place when the new position is applied.
        /// </summary>
        private void progressTimer_Tick(object sender, EventArgs e)
        {
            long VideoPlayPosition = GetCurrentTime();
            PlayProgress.MaxValue = GetDuration();
            PlayProgress.Value = VideoPlayPosition;
        }

        /// <summary>
        /// Runs when a drag on PlayProgress is released. The bar stays disabled during the seek so
        /// no further drag is handled meanwhile. Exceptions from the seek are discarded, and the
        /// finally block always re-enables the bar. The seek goes through the VideoPlayer
        /// singleton, which is this object while it exists.
        /// </summary>
        private void VideoTrack_TBar_DragValueChanged(object sender, PlayProgressBar.ProgressDragValueChangedEventArgs e)
        {
            //松手并开始播放
            PlayProgress.Enabled = false;
            try
            {
                VideoPlayer.SetPlayTime(e.NewValue);
            }
            catch
            {
            }
            finally
            {
                PlayProgress.Enabled = true;
            }
        }

        /// <summary>
        /// 播放状态
        /// </summary>
        public ParamLists.PlayerStatus PlayState
        {
            get { return playState; }
            // There is no equality check. Assigning the same state again still updates
            // ParamLists.Playerstatus and raises PlayStateChanged, so handlers see repeats.
            set
            {
                playState = value;
                ParamLists.Playerstatus = playState;
                if (PlayStateChanged != null)
                {
                    PlayStateChanged(this, new EventArgs());
                }
            }
        }

        private void VideoPlay_PlayerStateChanged(object sender, EventArgs e)
        {
            if (PlayState == ParamLists.PlayerStatus.Other)
            {
                //播放完毕
                //执行清除参数，释放资源操作
                Marshal.FreeHGlobal(this._pMediaItemsArray);
                // Zeroing the pointer and count makes a later StartPlay(null, ...) return -1
                // instead of rendering from released memory. FreeHGlobal ignores IntPtr.Zero, so
                // reaching Other twice does no harm.
                this._pMediaItemsArray = IntPtr.Zero;
                this._mediaItemsArrayNum = 0;
                panelPlayer1 = panelPlayer2 = null;
                PlayProgress.Value = 0;
            }
            else if (PlayState == ParamLists.PlayerStatus.Stop)
            {
                PlayProgress.Value = 0;
            }

            // Only Play runs the timer and enables the bar. Pause, Stop and Other all stop polling
            // and disable it. Stop also rewinds the bar to 0 above while keeping the block.
            if (PlayState == ParamLists.PlayerStatus.Play)
            {
                _progressTimer.Start();
                PlayProgress.Enabled = true;
            }
            else
            {
                _progressTimer.Stop();
                PlayProgress.Enabled = false;
            }

        }


        /// <summary>
        /// 开始播放(
        /// 如果该方法中的媒体列表参数为空，且上次使用的媒体列表不为空，
        /// 则会继续上次的播放(多用于暂停播放与继续播放之间的切换)，
        /// 为null且上次的媒体列表为空则会返回参数错误错误代码(-1))
        /// </summary>
        /// <param name="mediaItems">媒体列表</param>
        /// <param name="pan1">播放窗口</param>
        /// <param name="pan2">镜像窗口,可为null</param>
        /// <returns>播放错误代码</returns>
        public int StartPlay(MediaItem[] mediaItems, Panel pan1, Panel pan2 = null)
        {
            // Stays -1 if an exception is caught before a result is assigned.
            int returnValue = -1;
            // Stays IntPtr.Zero on the resume path, so the FreeHGlobal after a successful render
            // does nothing there.
            IntPtr previousItems = IntPtr.Zero;
            panelPlayer1 = pan1;
            panelPlayer2 = pan2;

            try
            {

                if (mediaItems != null)
                {
                    // Each call with a non-null list allocates a new block; the previous one is
                    // freed once the renderer plays the new one.
                    previousItems = _pMediaItemsArray;
                    _mediaItemsArrayNum = mediaItems.Length;
                    // Bytes needed for the whole list; for example, 3 items of S bytes each need
                    // 3S.
                    int length = Marshal.SizeOf(typeof(MediaItem)) * _mediaItemsArrayNum;
                    _pMediaItemsArray = Marshal.AllocHGlobal(length);

                    for (int i = 0; i < mediaItems.Length; i++)
                    {
                        MediaItem track = mediaItems[i];
                        // The length passed is the string's own UTF-16 byte count, so TrimString
                        // returns the full name and never adds "...". For "ab" the count is 4, and
                        // 4 <= 4 keeps it whole. A null FileName throws here and ends in the catch
                        // below.
                        track.FileName = TrimString(mediaItems[i].FileName, Encoding.Unicode.GetByteCount(mediaItems[i].FileName));
                        // The offset uses track.Cbsize, while SetPlayStyle and getItem use
                        // Marshal.SizeOf. The two must be equal or the items will be read from the
                        // wrong addresses. ToInt64 keeps 64-bit addresses whole.
                        IntPtr p = new IntPtr(_pMediaItemsArray.ToInt64() + track.Cbsize * i);
                        // Passes false because the freshly allocated block holds no earlier
                        // structure whose owned memory would need releasing.
                        Marshal.StructureToPtr(track, p, false);
                    }
                }
                else
                {
                    //没有新的媒体列表且保存的媒体列表为空
                    if (_pMediaItemsArray == IntPtr.Zero)
                    {
                        // A resume was requested with nothing loaded, so this returns -1 before
                        // the renderer is touched.
                        return -1;
                    }
                }

                IntPtr mirrorHandle;
                int w, h;
                // Without a mirror panel, the renderer gets a zero handle and a 0x0 size.
                if (pan2 == null)
                {
                    mirrorHandle = IntPtr.Zero;
                    w = 0;
                    h = 0;
                }
                else
                {
                    mirrorHandle = pan2.Handle;
                    w = pan2.Width;
                    h = pan2.Height;
                }

                // The renderer receives the block pointer and item count rather than a copy of the
                // list. A return of 0 means playback started.
                int ret = NativeMethods.VideoConverter_Render(_pMediaItemsArray, pan1.Handle, pan1.Width, pan1.Height,
                   _mediaItemsArrayNum, mirrorHandle, w, h);
                if (ret == 0)//成功播放
                {
                    // The old block is released only once the new list is rendering.
                    Marshal.FreeHGlobal(previousItems);
                    // Removing before adding keeps exactly one subscription across repeated
                    // StartPlay calls. Removing a handler that was never added does nothing, and
                    // delegates with the same target and method compare equal.
                    this.PlayProgress.DragValueChanged -= new PlayProgressBar.DragValueChangedHandler(VideoTrack_TBar_DragValueChanged);
                    this.PlayProgress.DragValueChanged += new PlayProgressBar.DragValueChangedHandler(VideoTrack_TBar_DragValueChanged);

                    // Raises PlayStateChanged, which starts the progress timer and enables the
                    // bar.
                    PlayState = ParamLists.PlayerStatus.Play;
                    returnValue = 0;

                    // Passes the native side the handle of the panel's top-level window, reached
                    // through TopLevelControl.
                    NativeMethods.Dvdmark_SetMessageHwind(pan1.TopLevelControl.Handle);
                }
                else
                {
                    returnValue = ret;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with a location tag instead of being rethrown, and the caller
                // still receives returnValue.
                MessageBox.Show(ex.Message+"VideoPlay 203");
            }
            return returnValue;
        }
        /// <summary>
        /// 暂停播放
        /// </summary>
        /// <returns>播放状态</returns>
        public bool PausePlay()
        {
            bool returnValue = false;
            // Pausing is accepted only from Play. A nonzero native result or an exception leaves
            // the state unchanged and returns false.
            if (PlayState == ParamLists.PlayerStatus.Play)
            {
                try
                {
                    if (NativeMethods.DvdMark_Pause() == 0)
                    {
                        PlayState = ParamLists.PlayerStatus.Pause;
                        returnValue = true;
                    }
                }
                catch
                { }
            }
            return returnValue;
        }
        /// <summary>
        /// 继续播放
        /// </summary>
        /// <returns>播放状态</returns>
        public bool ResumePlay()
        {
            bool returnValue = false;
            // Mirrors PausePlay: it is accepted only from Pause, and only a native 0 moves the
            // state back to Play.
            if (PlayState == ParamLists.PlayerStatus.Pause)
            {
                try
                {
                    if (NativeMethods.DvdMark_Resume() == 0)
                    {
                        PlayState = ParamLists.PlayerStatus.Play;
                        returnValue = true;
                    }
                }
                catch
                { }
            }
            return returnValue;
        }
        /// <summary>
        /// 停止播放
        /// </summary>
        /// <returns>播放状态</returns>
        public bool StopPlay()
        {
            bool returnValue = false;
            // A successful abort sets Other, not Stop, so the block is freed and the panels are
            // forgotten. Because the state is then not Stop, a second call still reaches
            // DvdMark_Abort.
            if (PlayState != ParamLists.PlayerStatus.Stop)
            {
                int ret = -1;
                try
                {
                    ret = NativeMethods.DvdMark_Abort();
                    if (ret == 0)
                    {
                        PlayState = ParamLists.PlayerStatus.Other;
                        returnValue = true;
                    }
                }
                catch
                { }
            }
            return returnValue;
        }
        /// <summary>
        /// 指定播放开始时间点
        /// </summary>
        /// <param name="start_time">指定播放时间点(时间微秒数)</param>
        /// <returns>播放状态</returns>
        public bool SetPlayTime(long start_time)
        {
            bool returnValue = false;
            // Positions below AV_TIME_BASE are raised to it before any other step.
            if (start_time < NativeConstants.AV_TIME_BASE)
                start_time = NativeConstants.AV_TIME_BASE;
            // When not playing, the stored list is replayed so there is something to seek in. If
            // the block was already freed, StartPlay returns -1, the state stays as it was and no
            // seek happens.
            if (this.PlayState != ParamLists.PlayerStatus.Play)
            {
                if (StartPlay(null, panelPlayer1, panelPlayer2) == 0)
                {
                    // StartPlay has already set Play on success, so this assignment raises
                    // PlayStateChanged a second time. The short sleep then comes before the seek.
                    PlayState = ParamLists.PlayerStatus.Play;
                    System.Threading.Thread.Sleep(50);
                }
            }
            // Seeks only if playback is running by now; a native 0 counts as success.
            if (this.PlayState == ParamLists.PlayerStatus.Play)
            {
                int iTemp=NativeMethods.Dvdmark_RenderSeek(start_time);
                if (iTemp == 0)
                    returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// 修改播放样式，将首尾端视频渐变将首尾视频设置成淡入淡出效果，但是中间的素材不能操作
        /// </summary>
        /// <param name="mediaItem">需要更改的对象</param>
        /// <param name="isWater">是否设置状态参数</param>
        public void SetPlayStyle(MediaItem mediaItem, bool isWater = false, int ArryIndex = -1)
        {
            // Writes mediaItem into every slot except ArryIndex (when it is 0 or more). Each slot
            // keeps its own MediaStartPos and MediaEndPos, and also its watermark changed flag
            // unless isWater is true. Every other field, FileName included, comes from mediaItem.
            // Fade-in survives only in slot 0 and fade-out only in the last slot. With 3 items,
            // slot 0 gets FadeIn_length, slot 2 gets FadeOut_length and slot 1 gets neither. With
            // one item, it gets both.
            int inTime = mediaItem.FadeIn_length;//记录淡入淡出
            int outTime = mediaItem.FadeOut_length;
            int i;
            for (i = 0; i < _mediaItemsArrayNum; i++)//循环修改列表货首尾视频播放类型
            {
                // The default ArryIndex of -1 skips nothing.
                if (ArryIndex > -1)
                { //指定artry夜索引位置
                    if (i == ArryIndex)
                    {
                        continue;
                    }
                }
                // Offsets here use Marshal.SizeOf, so they must match the stride that StartPlay
                // used when it wrote the block.
                IntPtr pMediaItemsArray = new IntPtr(_pMediaItemsArray.ToInt64() + Marshal.SizeOf(typeof(MediaItem)) * i);
                MediaItem _mediaItem = (MediaItem)Marshal.PtrToStructure(pMediaItemsArray, typeof(MediaItem));

                mediaItem.MediaStartPos = _mediaItem.MediaStartPos;
                mediaItem.MediaEndPos = _mediaItem.MediaEndPos;
                if (i != 0)
                { mediaItem.FadeIn_length = 0; }
                else
                { mediaItem.FadeIn_length = inTime; }
                if (i != _mediaItemsArrayNum - 1)
                { mediaItem.FadeOut_length = 0; }
                else
                { mediaItem.FadeOut_length = outTime; }
                // When isWater is false, the slot's existing m_changed_flag is carried into the
                // written watermark. When true, mediaItem's watermark is written exactly as given.
                if (!isWater)
                {
                   
                    WatermarkInfo watermark = mediaItem.WaterMarkInfo;
                    watermark.m_changed_flag = _mediaItem.WaterMarkInfo.m_changed_flag;
                    mediaItem.WaterMarkInfo = watermark;
                }
                Marshal.StructureToPtr(mediaItem, pMediaItemsArray, false);
            }
        }
        /// <summary>
        /// 返回mediaItem类型数组指定位置索引对象
        /// </summary>
        /// <param name="ArrayIndex"></param>
        /// <returns></returns>
        public MediaItem getItem(int ArrayIndex)
        {
            // There is no bounds or null check. ArrayIndex must be between 0 and the item count
            // minus one, and a block must be loaded, or the read falls outside the block.
            IntPtr pMediaItemsArray = new IntPtr(_pMediaItemsArray.ToInt64() + Marshal.SizeOf(typeof(MediaItem)) * ArrayIndex);
            MediaItem _mediaItem = (MediaItem)Marshal.PtrToStructure(pMediaItemsArray, typeof(MediaItem));
            
            return _mediaItem;

        }
        /// <summary>
        /// 设置播放窗口区域
        /// </summary>
        /// <param name="x">起始x坐标</param>
        /// <param name="y">起始y坐标</param>
        /// <param name="w">宽</param>
        /// <param name="h">高</param>
        public void SetCrop(int x, int y, int w, int h)
        {
            // Forwards the crop rectangle to the renderer unchanged, whatever the current player
            // state.
            NativeMethods.Dvdmark_SetCrop(x, y, w, h);
        }

        /// <summary>
        /// Returns true when every character is an ASCII digit from '0' to '9' (0x30 to 0x39).
        /// "123" gives true and "12a" gives false. An empty string gives true because the loop
        /// never runs.
        /// </summary>
        private bool panduanStrIsNum(string s)
        {
            bool num = true;
            foreach (char c in s)
            {
                if (c > 0x39 || c < 0x30)
                {
                    num = false;
                    break;
                }
            }
            return num;
        }
        /// <summary>
        /// 获取当前播放位置
        /// </summary>
        /// <returns></returns>
        public long GetCurrentTime()
        {
            long currentTime = 0;
            // Only Stop short-circuits to 0. In Other, Pause or Play, the renderer is queried.
            if (PlayState != ParamLists.PlayerStatus.Stop)
            {
                currentTime = NativeMethods.DvdMark_GetCurrentTime();
            }
            return currentTime;
        }

        /// <summary>
        /// 获取当前视频片段总时长
        /// </summary>
        /// <returns></returns>
        public long GetDuration()
        {
            long videoLength = 0;
            if (PlayState != ParamLists.PlayerStatus.Stop)
            {
                videoLength = NativeMethods.DvdMark_GetDuration();
            }
            return videoLength;

        }

        /// <summary>  VideoPlay
        /// 获取进程中的播放对象
        /// </summary>
        public static VideoPlay VideoPlayer
        {
            get
            {
                // Created lazily on first access and reused afterwards; there is no locking around
                // the null check.
                if (_videoPlayer == null)
                {
                    _videoPlayer = new VideoPlay();
                }
                return _videoPlayer;
            }
        }

        /// <summary>
        /// 关闭播放器
        /// </summary>
        public static void Display()
        {
            // Stops playback and drops the instance. The next VideoPlayer access builds a new
            // player whose PlayProgress is unset and must be assigned again before playing.
            if (_videoPlayer != null)
            {
                _videoPlayer.StopPlay();
                _videoPlayer = null;
            }
        }
        /// <summary>
        /// 将长整型时长换成00：00：00格式的时间
        /// </summary>
        /// <param name="VideoTimeLength"></param>
        /// <returns></returns>
        public static string FormatTime(long VideoTimeLength)
        {
            // Whole seconds are the duration divided by AV_TIME_BASE, truncated toward zero. If
            // that gives 3725, then ih = 1, 3725 % 3600 = 125 so im = 2, and ids = 5, producing
            // "01:02:05". The if guards only skip assignments that would store 0 anyway. Hours are
            // not capped, so 100 or more hours prints three digits.
            int time = (int)(VideoTimeLength / NativeConstants.AV_TIME_BASE);
            int ih = 0;
            int im = 0;
            int ids = 0;
            string times = "";
            ih = time / 3600;
            if ((time % 3600) != 0)
            {
                im = (time % 3600) / 60;
            }
            if ((time % 3600) % 60 != 0)
                ids = ((time % 3600) % 60);

            times = string.Format("{0:d2}:{1:d2}:{2:d2}", ih, im, ids);
            return times;

        }

        #region  视频音频分类控制
        public static bool IsVideo(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                string audios = ".aac;.ac3;.aiff;.amr;.ape;.flac;.mp3;.mp2;.wav;.mka;.ra;.ogg;.wma;.m4a;.asf";

                string ext = Path.GetExtension(fileName);
                // Contains tests for a substring of the joined list, not a whole entry. So ".mp"
                // and ".m4" count as audio because they occur inside ".mp3" and ".m4a", while
                // ".mp4" is not found and counts as video. The Length > 2 check makes a missing
                // extension, or a one-letter one such as ".a", return false.
                return ext.Length > 2 && !audios.Contains(ext.ToLower());
            }
            else
            {
                // A null or empty name is treated as video.
                return true;
            }
        }

        /// <summary>
        /// Appends each character in order, so the result equals the array read as a string; a null
        /// array throws.
        /// </summary>
        public static string GetNewString(char[] charstring)
        {
            string getstring = "";
            for (int i = 0; i < charstring.Length; i++)
            {
                getstring = getstring + charstring[i];
            }
            return getstring;
        }

        /// <summary>
        /// length is counted in UTF-16 bytes, two per code unit. If the string fits, it is returned
        /// as decoded. Otherwise the first length bytes are kept and "..." is appended; for
        /// example, "abcdef" (12 bytes) with length 6 becomes "abc...". An odd length splits a code
        /// unit in half.
        /// </summary>
        public static string TrimString(string src, int length)
        {
            char[] srcChars = src.ToCharArray();
            byte[] srcBytes = Encoding.Unicode.GetBytes(srcChars);
            string str;
            if (Encoding.Unicode.GetByteCount(src) <= length)
            {
                str = Encoding.Unicode.GetString(srcBytes);
            }
            else
            {
                str = Encoding.Unicode.GetString(srcBytes, 0, length) + "...";
            }

            return str;
        }
        #endregion
    }
}
