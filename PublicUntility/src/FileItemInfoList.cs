/*
 * Keeps an ordered list of FileItemInfo entries, with lookups by index and by file name, and keeps
 * an estimated total size in step with the list. Add, Clear and DeleteByFileName each recompute
 * the estimate through calcFileSize, which raises AllSizeChanged, and then raise FileListChanged.
 * Removing entries also deletes each entry's screenshot folder and thumbnail file through
 * deleteFiles, and any error there is only traced. Reordering moves named entries to the front in
 * the given order and raises no events. GetData hands out the internal list itself, so changes
 * made through it skip the size recompute and both events.
 */
using System;
using System.Collections.Generic;
using daltavik.Controls;
using System.Diagnostics;
using System.IO;

namespace PublicUntility
{
    [Serializable]
    public class FileItemInfoList
    {
        //本盘文件总容量大小
        private long _allFileSize = 0;

        //视频文件列表
        private List<FileItemInfo> _lstFileItemInfo = new List<FileItemInfo>();

        /// <summary>
        /// 文件总数
        /// </summary>
        public int Count
        {
            get { return _lstFileItemInfo.Count; }
        }

        /// <summary>
        /// 获取视频转码后的总时长(单位:秒)
        /// </summary>
        public int AllDurationSeconds
        {
            // Although named milliseconds, the total is divided by AV_TIME_BASE (1,000,000), so the
            // units are microseconds; 90,000,000 gives 90 seconds.
            get { return (int)(AllDurationMillisecond / ffPlayer.NativeConstants.AV_TIME_BASE); }
        }

        /// <summary>
        /// Sums OuputTimeMillisecond over every entry on each read, so the value is never cached
        /// and an empty list gives 0.
        /// </summary>
        public long AllDurationMillisecond
        {
            get
            {
                long theTime = 0;
                foreach (FileItemInfo fileInfo in _lstFileItemInfo)
                {
                    theTime += fileInfo.OuputTimeMillisecond;
                }

                return theTime;
            }
        }

        /// <summary>
        /// 获取文件列表大小
        /// </summary>
        public long AllSize
        {
            get { return _allFileSize; }
        }

        /// <summary>
        /// 文件列表容量发生变化时
        /// </summary>
        public event EventHandler AllSizeChanged;
        /// <summary>
        /// 文件列表中文件数量发生变化时
        /// </summary>
        public event EventHandler FileListChanged;

        protected virtual void OnFileListChanged(EventArgs e)
        {
            if (FileListChanged != null)
                FileListChanged(this, e);
        }

        /// <summary>
        /// An index outside 0..Count-1 returns null instead of throwing.
        /// </summary>
        public FileItemInfo this[int i]
        {
            get
            {
                if (i >= 0 && i < _lstFileItemInfo.Count)
                    return _lstFileItemInfo[i];
                return null;
            }
        }

        /// <summary>
        /// Returns the first entry whose FileName matches exactly with string.Equals, which is
        /// ordinal and case-sensitive; a null or empty name, or no match, gives null.
        /// </summary>
        public FileItemInfo this[string fileName]
        {
            get
            {
                if (String.IsNullOrEmpty(fileName))
                    return null;

                foreach (FileItemInfo fileInfo in _lstFileItemInfo)
                {
                    if (fileName.Equals(fileInfo.FileName))
                        return fileInfo;
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the same matching rule as the name indexer and returns the position of the first
        /// match, or -1 for a null or empty name or no match.
        /// </summary>
        public int IndexOf(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return -1;
            }

            for (int i = 0; i < _lstFileItemInfo.Count; i++)
            {
                if (fileName.Equals(_lstFileItemInfo[i].FileName))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <returns>文件列表</returns>
        public List<FileItemInfo> GetData()
        {
            // The returned list is the live internal list, not a copy.
            return _lstFileItemInfo;
        }

        public void calcFileSize()
        {
            // Multiplying by 35L promotes the int seconds to long before the product, so it can't
            // overflow int; for example, 1800 seconds and 2 files give 1800*35*1000000/60 =
            // 1,050,000,000 plus 2*20,000,000, so 1,090,000,000.
            _allFileSize = AllDurationSeconds * 35L * 1000000L / 60 + 20L * 1000000L * Count;

            // AllSizeChanged is raised on every recompute, even when the value is unchanged.
            if (AllSizeChanged != null)
                AllSizeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// There is no duplicate check. The size is recomputed before FileListChanged fires, so
        /// handlers of that event already see the new AllSize.
        /// </summary>
        public void Add(FileItemInfo fileItemInfo)
        {
            _lstFileItemInfo.Add(fileItemInfo);
            calcFileSize();
            //触发列表大小发生更改事件
            OnFileListChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Creates an entry with only FileName set, then goes through Add(FileItemInfo), so both
        /// events fire.
        /// </summary>
        public void Add(String fileName)
        {
            FileItemInfo fileInfo = new FileItemInfo();
            fileInfo.FileName = fileName;
            Add(fileInfo);
        }

        /// <summary>
        /// A null or empty array does nothing; otherwise each name is added on its own, so both
        /// events fire once per name.
        /// </summary>
        public void Add(String[] fileNames)
        {
            if (fileNames == null || fileNames.Length <= 0)
                return;

            foreach (String fileName in fileNames)
            {
                FileItemInfo fileInfo = new FileItemInfo();
                fileInfo.FileName = fileName;
                Add(fileInfo);
            }
        }

        /// <summary>
        /// Removes the screenshot folder with everything in it, and deletes the thumbnail file only
        /// when a Thumbnail object exists, after disposing it. An exception at any step is traced
        /// and ends the cleanup for that entry, so later steps are skipped.
        /// </summary>
        private void deleteFiles(FileItemInfo fileInfo)
        {
            try
            {
                if (Directory.Exists(fileInfo.ScreenshotFolder)) Directory.Delete(fileInfo.ScreenshotFolder, true);

                if (fileInfo.Thumbnail != null)
                {
                    fileInfo.Thumbnail.Dispose();

                    if (File.Exists(fileInfo.MediaItem.Info.m_Thumbnail))
                        File.Delete(fileInfo.MediaItem.Info.m_Thumbnail);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Error] Failed delete files for FileItemInfo, error:\n" + ex.Message);
            }
        }

        public void Clear()
        {
            // Every entry's files are deleted before the list is emptied; after the recompute
            // AllSize is 0, since both terms are 0.
            for (int i = 0; i < _lstFileItemInfo.Count; i++)
            {
                deleteFiles(_lstFileItemInfo[i]);
            }

            _lstFileItemInfo.Clear();
            calcFileSize();

            //触发列表大小发生更改事件
            OnFileListChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Only the first entry whose name matches is removed; the break stops the loop right after
        /// RemoveAt, so the index shift it causes never matters. The size recompute and both events
        /// run even when nothing matched.
        /// </summary>
        public void DeleteByFileName(String fileName)
        {
            for (int i = 0; i < _lstFileItemInfo.Count; i++)
            {
                if (_lstFileItemInfo[i].FileName.Equals(fileName))
                {
                    deleteFiles(_lstFileItemInfo[i]);
                    _lstFileItemInfo.RemoveAt(i);
                    break;
                }
            }

            calcFileSize();

            //触发列表大小发生更改事件
            OnFileListChanged(EventArgs.Empty);
        }

        public void Delete(FileItemInfo item)
        {
            // Removal goes by name, so the first entry with the same FileName is removed, which
            // need not be this instance.
            DeleteByFileName(item.FileName);
        }

        public bool Contains(String fileName)
        {
            bool bContains = false;
            // The null or empty check comes first, and the loop then uses the same exact match as
            // the name indexer.
            if (string.IsNullOrEmpty(fileName)) return false;

            foreach (FileItemInfo fileInfo in _lstFileItemInfo)
            {
                if (fileName.Equals(fileInfo.FileName))
                {
                    bContains = true;
                    break;
                }
            }

            return bContains;
        }

        public bool Contains(FileItemInfo fileItemInfo)
        {
            // A null item gives false; otherwise the item is matched by its FileName, not by
            // reference.
            if (fileItemInfo == null) return false;

            return Contains(fileItemInfo.FileName);
        }

        public void SetScreenshotFolder(String fileName, String folder)
        {
            // Only the first entry with this name is updated; an unknown name is traced and
            // changes nothing.
            FileItemInfo fileInfo = this[fileName];
            if (fileInfo != null)
            {
                fileInfo.ScreenshotFolder = folder;
                return;
            }

            Trace.WriteLine("[Error]Failed to set screenshot folder,the CurrPath not found in ListFileInfo, file=" + fileName + ".");
        }

        /// <summary>
        /// 输出所有文件名
        /// </summary>
        public void WriteAllFileToLog()
        {
            Trace.WriteLine("All files:");
            foreach (FileItemInfo fileInfo in _lstFileItemInfo)
            {
                Trace.WriteLine(fileInfo.FileName);
            }
        }

        /// <summary>
        /// 根据各个文件名重新排序列表中的文件顺序
        /// </summary>
        /// <param name="fileNames">以指定顺序排列的文件名列表</param>
        public void Reordering(String[] fileNames)
        {
            // A name that is not in the list takes no place.
            int placed = 0;
            // Each found entry is moved to slot placed, so for the list A,B,C and names C,X,A: C
            // moves to 0 (C,A,B), X is skipped, and A moves to 1, which gives C,A,B. Entries not
            // named keep their relative order after the placed ones. A null array throws, and no
            // events are raised.
            for (int i = 0; i < fileNames.Length; i++)
            {
                for (int j = 0; j < _lstFileItemInfo.Count; j++)
                {
                    if (_lstFileItemInfo[j].FileName == fileNames[i])
                    {
                        FileItemInfo fileInfo = _lstFileItemInfo[j];
                        _lstFileItemInfo.RemoveAt(j);
                        _lstFileItemInfo.Insert(placed++, fileInfo);

                        break;
                    }
                }
            }
        }

    }
}
