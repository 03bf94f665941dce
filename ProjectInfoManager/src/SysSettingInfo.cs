/*
 * Holds the application's folder and file paths in static fields behind get/set properties.
 * LoadSysSetInfo fills all five paths. Temp, downloads and the settings file go under a per-user
 * folder built from the Personal special folder plus ReleaseInfo's company and product names. The
 * language and skins folders go under the executable's startup folder. Until LoadSysSetInfo runs
 * or a setter is called, each property returns null; the method only builds strings and neither
 * creates nor checks any directory.
 */
using System;

namespace ProjectInfoManager
{
    public static class SysSettingInfo
    {
        /// <summary>
        /// 用户配置信息文件路径
        /// </summary>
        private static string _userConfigInfoFilePath;

        /// <summary>
        /// 下载文件夹
        /// </summary>
        private static string _downloadsDirectory;

        /// <summary>
        /// 临时文件夹
        /// </summary>
        private static string _tempFilesDirectory;

        /// <summary>
        /// 语言文件夹
        /// </summary>
        private static string _languageDirectory;

        /// <summary>
        /// 皮肤文件夹
        /// </summary>
        private static string _skinsDirectory;


        /// <summary>
        /// 皮肤文件夹
        /// </summary>
        public static string SkinsDirectory
        {
            // The setter stores whatever it is given, null included, with no validation.
            get { return _skinsDirectory; }
            set { _skinsDirectory = value; }
        }

        /// <summary>
        /// 语言文件夹
        /// </summary>
        public static string LanguageDirectory
        {
            get { return _languageDirectory; }
            set { _languageDirectory = value; }
        }

        /// <summary>
        /// 用户配置信息文件路径
        /// </summary>
        public static string UserConfigInfoFilePath
        {
            get { return _userConfigInfoFilePath; }
            set { _userConfigInfoFilePath = value; }
        }

        /// <summary>
        /// 下载文件夹
        /// </summary>
        public static string DownloadsDirectory
        {
            get { return _downloadsDirectory; }
            set { _downloadsDirectory = value; }
        }

        /// <summary>
        /// 临时文件夹
        /// </summary>
        public static string TempFilesDirectory
        {
            get { return _tempFilesDirectory; }
            set { _tempFilesDirectory = value; }
        }

        /// <summary>
        /// 加载系统配置信息
        /// </summary>
        public static void LoadSysSetInfo()
        {
            string userDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + '\\' + ReleaseInfo.CompanyName + '\\' + ReleaseInfo.ProductName;
            SysSettingInfo.TempFilesDirectory = userDirectory + @"\Temps";
            SysSettingInfo.DownloadsDirectory = userDirectory + @"\Downloads";
            SysSettingInfo.UserConfigInfoFilePath = userDirectory + @"\VideoSetting.bin";
            // These two paths sit beside the executable rather than under the user's folder, so
            // every user of one installation shares them.
            SysSettingInfo.LanguageDirectory = System.Windows.Forms.Application.StartupPath + @"\lang";
            SysSettingInfo.SkinsDirectory = System.Windows.Forms.Application.StartupPath + @"\skins";
        }
    }
}
