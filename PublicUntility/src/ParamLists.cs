/*
 * Holds application-wide state as static fields shared by the program's screens: player status,
 * the current disc's file list, menu and title settings, decoder handles and working paths.
 * ListFileInfo is the FileItemInfoList for the disc, and VideoCount reads straight through it. The
 * static helpers classify files by extension, format seconds as a time, walk directory trees
 * recursively to size, copy or empty them, hash a file with MD5, measure strings by their encoded
 * bytes and end processes by name. No locking guards these fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using static daltavik.Controls.ffPlayer;
using daltavik.Controls;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Diagnostics;

namespace PublicUntility
{
    public class ParamLists
    {
        /// <summary>
        /// 播放器状态
        /// </summary>
        public enum PlayerStatus
        {
            /// <summary>
            /// 播放
            /// </summary>
            Play,
            /// <summary>
            /// 暂停
            /// </summary>
            Pause,
            /// <summary>
            /// 停止
            /// </summary>
            Stop,
            /// <summary>
            /// 其它
            /// </summary>
            Other
        }

        public enum ProductFormat
        {
            ALL,
            AVCHD,
            AVI,
            FLV,
            MOD,
            MOV,
            MP4,
            MPG,
            MTS,
            WMV,
            YouTube
        }

        /// <summary>
        /// Starts as Other until a player sets it.
        /// </summary>
        public static PlayerStatus Playerstatus = PlayerStatus.Other;

        public static List<UtilityHelper.DVDMenuInfo> listMenuinfo = new List<UtilityHelper.DVDMenuInfo>();
        public static Dictionary<string, UtilityHelper.DVDMenuInfo> dicDVDMenuInfo = new Dictionary<string, UtilityHelper.DVDMenuInfo>();

        /// <summary>
        /// 默认截图路径
        /// </summary>
        public static string ThumbnailPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

        public static ProductFormat productFormatInfo;
        /// <summary>
        /// 当前盘文件列表
        /// </summary>
        public static FileItemInfoList ListFileInfo = new FileItemInfoList();

        /// <summary>
        /// 当前盘文件数量
        /// </summary>
        public static int VideoCount
        {
            get { return ListFileInfo.Count; }
        }
        /// <summary>
        /// 当前显示在列表中的所有文件，例如：文件1>文件2>文件3
        /// </summary>
        public static string fileStr = "";

        /// <summary>
        /// 项目文件全路径
        /// </summary>
        public static string ProjectFilePath = "";

        /// <summary>
        /// 当前选择烧录盘符
        /// </summary>
        public static int CurrentDriverIndex = 0;

        /// <summary>
        /// 是否保存项目文件
        /// </summary>
        public static bool CheckSaveProject = false;

        /// <summary>
        /// 是否注册
        /// </summary>
        public static int IsRegist = 0;
        /// <summary>
        /// 标题信息
        /// </summary>
        public static Dictionary<int, UtilityHelper.TextInfo> textInfo = new Dictionary<int, UtilityHelper.TextInfo>();
        /// <summary>
        /// 是否选择本地（主界面左侧）
        /// </summary>
        public static bool isLocalFilePath = false;
        /// <summary>
        /// 默认浏览器
        /// </summary>
        public static string DefaultBrowser = "";
        public static int DefaultWidth = 720;
        public static int DefaultHeight = 540;

        public static UtilityHelper.DVDMenuInfo? selectDVDMenuInfo = null;

        public static DECODER_INFO decorderInfo;
        public static MediaItem currMediaItem;
        public static IntPtr decoderPtr;

        /// <summary>
        /// This is a struct, so a local copy of it is independent; only writes through
        /// ParamLists.objDVDUIOption change the shared value.
        /// </summary>
        public static SDvdCreator.ConverteGroup2DVDUIOption objDVDUIOption = new SDvdCreator.ConverteGroup2DVDUIOption();

        /// <summary>
        /// 转码存放位置默认路径
        /// </summary>
        public static string ConvertPath;
        /// <summary>
        /// 以物理盘符为一级目录的刻录路径
        /// </summary>
        public static string BurnPath;
        /// <summary>
        /// 同BurnPath,但以物理盘符为一级目录,类似D盘下的Temp目录,存放启动时创建，退出时删除的临时目录,提高程序健壮性
        /// </summary>
        public static string TempBurnPath;


        /// <summary>
        /// 软件模板路径
        /// </summary>
        public static string templetePath;

        /// <summary>
        /// 当前选中驱动
        /// </summary>
        public static string CurrentDriver;

        /// <summary>
        /// 音乐路径
        /// </summary>
        public static string musicPath;

        /// <summary>
        /// 自定义背景图
        /// </summary>
        public static string CustomizeBgPath;

        /// <summary>
        /// 单个菜单信息
        /// </summary>
        public static Dictionary<int, UtilityHelper.DVDMenuInfo> MenuInfo;
        /// <summary>
        /// 临时菜单背景图，存储已套用全部用户设置的项
        /// </summary>
        public static Dictionary<int, UtilityHelper.DVDMenuInfo> tempApplyToAllMenuInfo;

        /// <summary>
        /// 菜单标题颜色
        /// </summary>
        public static Color? MenuColor;

        /// <summary>
        /// 菜单标题字体
        /// </summary>
        public static Font MenuFont;
        /// <summary>
        /// 菜单标题名称
        /// </summary>
        public static string MenuStr;
        /// <summary>
        /// 菜单标题位置
        /// </summary>
        public static Point MenuLocation;
        /// <summary>
        /// 菜单模板类型：1-播放预览界面，2-AVC播放预览界面，3-主界面，4-AVC主界面，5-扉页界面，6-非支持菜单
        /// </summary>
        public static int MenuType;



        /// <summary>
        /// Win32 call that returns a handle to the icon at nIconIndex inside the named file; the
        /// caller owns the handle.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ExtractIcon(int hInst, string lpszExeFileName, int nIconIndex);



        public static bool IsVideo(string fileName)
        {
            const String audioFormat = ".aac;.ac3;.aiff;.amr;.ape;.flac;.mp3;.mp2;.wav;.mka;.ra;.ogg;.wma;.m4a;.asf;.wv;.tta;.tak;.shn;.dts;.caf;.m4b;.mpc;.mka;.qcp;.amr;.awb;.voc;.vox";
            if (!string.IsNullOrEmpty(fileName))
            {
                string fileExtension = Path.GetExtension(fileName);
                // The extension is lowercased and looked up as a substring of the list, so ".MP3"
                // and also a partial extension such as ".mp" count as audio and give false. An
                // extension of two characters or fewer, including none, gives false, while a null
                // or empty file name gives true.
                return (fileExtension.Length > 2) && (!audioFormat.Contains(fileExtension.ToLower()));
            }
            return true;
        }

        /// <summary>
        /// 刻录光盘剩余空间
        /// </summary>
        static public long DiscRemainCapability = 0;
        /// <summary>
        /// 将秒转换成时分秒格式
        /// </summary>
        /// <param name="theSecond">秒</param>
        /// <returns></returns>
        public static string returnFullTimes(int theSecond)
        {
            int paramHours = 0;
            int paramMinutes = 0;
            int paramSeconds = 0;

            // For 3725 the hours are 1, the minutes are (3725-3600)/60 = 1 and the seconds are 5,
            // which gives "01:01:05". Each part under 10 gets a leading zero, and hours are not
            // capped, so 360000 gives "100:00:00".
            paramHours = (int)Math.Floor((double)theSecond / 3600);
            if (paramHours > 0)
            {
                paramMinutes = (int)Math.Floor((double)(theSecond - paramHours * 3600) / 60);
                if (paramMinutes > 0)
                {
                    paramSeconds = theSecond - paramHours * 3600 - paramMinutes * 60;
                }
                else
                {
                    paramSeconds = theSecond - paramHours * 3600;
                }

            }
            else
            {
                paramMinutes = (int)Math.Floor((double)theSecond / 60);
                if (paramMinutes > 0)
                {
                    paramSeconds = theSecond - paramMinutes * 60;
                }
                else
                {
                    paramSeconds = theSecond;
                }
            }
            string rHour = paramHours < 10 ? "0" + paramHours : paramHours.ToString();
            string rMinute = paramMinutes < 10 ? "0" + paramMinutes : paramMinutes.ToString();
            string rSecond = paramSeconds < 10 ? "0" + paramSeconds : paramSeconds.ToString();
            return rHour + ":" + rMinute + ":" + rSecond;
        }



        /// <summary>
        /// 计算文件夹大小
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static long GetDirectorySize(string path)
        {
            // Adds up the length of every file in the tree by recursing into each subfolder.
            // Exceptions, such as one for a missing path, are not caught here.
            long totalSize = 0;
            DirectoryInfo dirInfo = new DirectoryInfo(path);

            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                totalSize += fi.Length;
            }

            foreach (DirectoryInfo di in dirInfo.GetDirectories())
            {
                totalSize += GetDirectorySize(di.FullName);
            }

            return totalSize;
        }

        /// <summary>
        /// 根据进程名杀死进程
        /// </summary>
        /// <param name="proName"></param>
        public static void DelProcessByName(string proName)
        {
            try
            {
                // GetProcessesByName takes the name without ".exe", which is appended again to
                // build the path that is compared. Any failure in the outer lookup is ignored.
                System.Diagnostics.Process[] procList = System.Diagnostics.Process.GetProcessesByName(proName);
                if (procList != null)
                {
                    foreach (System.Diagnostics.Process p in procList)
                    {
                        // Only kills processes whose executable sits in this application's folder;
                        // a process whose MainModule can't be read is passed over.
                        try
                        {
                            if (p.MainModule.FileName == Application.StartupPath + "\\" + proName + ".exe")
                            {
                                p.Kill();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {


            }
        }

        /// <summary>
        /// 截取指定长度字符串尾加...（长度单位为ASCII）
        /// </summary>
        /// <param name="src"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string TrimString(string src, int length)
        {

            string dst = null;
            char[] c = src.ToCharArray();

            // length counts ASCII characters; UTF-16 takes two bytes for each, so 5 keeps five
            // characters and no cut splits one.
            byte[] bs = Encoding.Unicode.GetBytes(c);

            // For "abcdefgh" and length 5, the 16 bytes exceed 10, so the first 10 bytes decode to
            // "abcde" and the result is "abcde..."; the suffix adds three characters beyond
            // length. A null src throws.
            if (Encoding.Unicode.GetByteCount(src) <= length * 2)
            {
                dst = Encoding.Unicode.GetString(bs);
            }
            else
            {
                dst = Encoding.Unicode.GetString(bs, 0, length * 2) + "...";
            }


            return dst;
        }

        /// <summary>
        /// 获取文件MD5
        /// </summary>
        /// <param name="fileName">文件全路径</param>
        /// <returns></returns>
        public static string GetMD5(string fileName)
        {
            string str_md5 = string.Empty;

            FileStream get_file = null;
            try
            {
                // Errors from opening or reading propagate to the caller; the stream is still
                // closed in finally.
                get_file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                MD5 get_md5 = MD5.Create();
                byte[] hash_byte = get_md5.ComputeHash(get_file);
                // BitConverter formats the 16 hash bytes as uppercase hex pairs joined by hyphens,
                // 47 characters in all.
                str_md5 = BitConverter.ToString(hash_byte);
            }
            finally
            {
                if (get_file != null)
                {
                    get_file.Close();
                    get_file.Dispose();
                }
            }
            return str_md5;
        }

        /// <summary>
        /// 删除文件夹下的所有文件（包括只读文件）
        /// </summary>
        /// <param name="dir"></param>
        public static void DeleteFolder(string dir)
        {
            // Deletes every file in the tree but leaves the folders themselves. Any exception
            // silently ends the work at that level, so the remaining entries there stay.
            try
            {
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (File.Exists(d))
                    {
                        FileInfo fi = new FileInfo(d);
                        // Attributes.ToString lists the set flag names separated by commas, so
                        // ReadOnly is found among other flags. Setting Normal lets File.Delete
                        // remove the file, since it refuses read-only files.
                        if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                            fi.Attributes = FileAttributes.Normal;
                        File.Delete(d);//直接删除其中的文件
                    }
                    else
                        DeleteFolder(d);//递归删除子文件夹
                }
            }
            catch
            { }


        }
        /// <summary>
        /// 复制文件到目的路径
        /// </summary>
        /// <param name="varFromDirectory">源路径</param>
        /// <param name="varToDirectory">目的路径</param>
        public static void CopyFiles(string varFromDirectory, string varToDirectory)
        {
            try
            {
                // The target is created before the source is checked, so a missing source still
                // leaves an empty target folder.
                if (!Directory.Exists(varToDirectory))
                {
                    Directory.CreateDirectory(varToDirectory);
                }

                if (!Directory.Exists(varFromDirectory))
                {
                    return;
                }

                string[] directories = Directory.GetDirectories(varFromDirectory);

                if (directories.Length > 0)
                {
                    foreach (string d in directories)
                    {
                        // Recursion runs before the file copy; an existing target file is
                        // overwritten.
                        CopyFiles(d, varToDirectory + "\\" + Path.GetFileName(d));
                    }
                }
                string[] files = Directory.GetFiles(varFromDirectory);
                if (files.Length > 0)
                {
                    foreach (string s in files)
                    {
                        File.Copy(s, varToDirectory + "\\" + Path.GetFileName(s), true);

                    }
                }
            }
            catch (Exception ex)
            {
                // The first failure stops the rest of the copy at this level, so the target may be
                // left only partly copied.
                Trace.WriteLine("[ERROR]Failed to copy files, message:\n" + ex.Message);
            }

        }
        /// <summary>
        /// 判断字符串是否含有汉字
        /// 特殊：如果字符串中同时含有汉字和英文字符，只要有一个是汉字返回值就为true，
        /// 因为判断断是一个字节一个字节的拿，所以只要其中有汉字就意味着一个字符占了2个字节
        /// </summary>
        /// <param name="srcString">要判断的字符串</param>
        public static bool CheckEncode(string srcString)
        {
            int i = srcString.Length;//返回的是字符数量，如果有汉字也作为一个长度  
            // Encoding.Default is the runtime's default encoding, so any character that takes more
            // than one byte in it makes the byte count exceed the character count and gives true,
            // not only Chinese characters; "ab" gives 2 and 2, so false.
            int k = System.Text.Encoding.Default.GetBytes(srcString).Length;//默认编码方式中获取字节长度  
            bool result = false;
            if (i < k)
            {
                //如果字符数小于字节数必定含有汉字  
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 设置标签相对容器水平居中
        /// </summary>
        /// <param name="lab"></param>
        /// <param name="control"></param>
        public static void SetLabelCenterInControl(System.Windows.Forms.Control lab, System.Windows.Forms.Control control)
        {
            // Shifting right by 1 halves the gap, so a 300-wide control and a 100-wide label give
            // Left 100. Top is untouched, and Left is measured in the label's parent, so this
            // centers only when that parent is control.
            lab.Left = (control.Width - lab.Width) >> 1;
        }
        public static List<string> messagesList = new List<string>();
    }
}
