/*
 * Keeps the user's output folder, skin and language in one static struct. LoadUserSettingInfo sets
 * the output folder first. It then tries to fill the struct from a saved file through
 * FormatterFunc.LoadObj, falling back to default skin and language values when that fails.
 */
using System;
using System.IO;
using CommonClassLibrary;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ProjectInfoManager
{
    public static class UserSettingInfo
    {
        #region 静态结构

        public struct SettingInfoStruct
        {
            public string OutputDirectory;
            public string SkinName;
            public string LanguageName;
        }

        #endregion

        #region 静态变量

        /// <summary>
        /// Because this is a struct in a static field, its members are assigned in place, and
        /// copying it into a local gives a separate copy.
        /// </summary>
        public static SettingInfoStruct SettingInfo = new SettingInfoStruct();

        #endregion

        #region 静态方法

        /// <summary>
        /// 加载configInfo用户设置信息
        /// </summary>
        public static void LoadUserSettingInfo(string filePath)
        {
            // This is set before loading, so it has a value even when the file is missing.
            SettingInfo.OutputDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + '\\' + ReleaseInfo.CompanyName + '\\' + ReleaseInfo.ProductName + "\\Players\\";
            // The || short-circuits, so LoadObj runs only when the file exists. When the file is
            // missing or LoadObj returns false, only SkinName and LanguageName are reset.
            if (!System.IO.File.Exists(filePath) || !FormatterFunc.LoadObj(filePath, ref SettingInfo))
            {
                SettingInfo.SkinName = "Default";
                SettingInfo.LanguageName = "en_us";
            }
        }

        private static void SaveSettingInfo(string filePath)
        {
            FormatterFunc.SaveObj(filePath, SettingInfo);
        }

        #endregion

    }
}
