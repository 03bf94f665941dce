/*
 * Holds the product's release settings as public static, non-readonly fields: web addresses behind
 * read-only properties, identity strings, purchase identifiers and uninstall-registry names.
 * Because the fields are writable, any code can reassign them, and the properties read the current
 * field value on each call. Static initializers run in textual order, so KeyPath is built once
 * from the CompanyName and ProductName declared above it.
 */
using System;

namespace ProjectInfoManager
{
    /// <summary>
    /// 发布信息
    /// </summary>
    public static class ReleaseInfo
    {
        #region 网址变量

        /// <summary>
        /// These address fields are public and writable, so code can change them without going
        /// through the properties below.
        /// </summary>
        public static string _productPage ="http://www.evretix.net/dvd-maker/";

        public static string _productHelp ="http://www.evretix.net/how-to/dvd-maker.html";

        public static string _upgradeURL ="http://www.evretix.net/upgrade/dvd-maker/";

        public static string _releaseURL ="http://www.evretix.net/release/dvd-maker/";

        public static string _supportURL ="http://support.evretix.net/";

        #endregion

        #region 静态属性

        public static string ProductPage
        {
            // The property returns the field's current value, so it reflects any reassignment of
            // _productPage.
            get { return ReleaseInfo._productPage; }
        }

        public static string ProductHelp
        {
            get { return ReleaseInfo._productHelp; }
        }

        public static string UpgradeURL
        {
            get { return ReleaseInfo._upgradeURL; }
        }

        public static string ReleaseURL
        {
            get { return ReleaseInfo._releaseURL; }
        }

        public static string SupportURL
        {
            get { return ReleaseInfo._supportURL; }
        }

        #endregion

        #region 静态变量

        public static string EvreTix ="0071011701230101011201110092011101050122";

        public static string wEbCAmFORwiN ="00710120011800680121010601180097007801070123";

        public static string FileTypes ="".ToLower();

        public static string VendorID ="18888";

        /// <summary>
        /// Also feeds KeyPath and the per-user folders built in SysSettingInfo.LoadSysSetInfo and
        /// UserSettingInfo.LoadUserSettingInfo. Changing it at run time leaves KeyPath as it was
        /// built at type initialization.
        /// </summary>
        public static string CompanyName ="Evretix";

        public static string RegistryName ="DVD Maker";

        public static string ProductID ="93";

        /// <summary>
        /// KeyPath reads this during type initialization, which works only because it is declared
        /// earlier in the file.
        /// </summary>
        public static string ProductName = "DVD Maker";

        public static string Version ="2.0.1";

        public static string CreateTime ="09/04/14";

        public static string VersionType ="Std";

        public static string ProductType ="Pro";

        //是否需要弹出注册窗口
        public static bool IsRegnow =true;

        //---------------------------购买信息--------------------------
        //发行版唯一ID标识符
        public static string LinkID ="ds-sw-93-201_evretixnet";

        //代理商的编号
        public static string AgentNo ="";


        //---------------------------卸载相关参数--------------------------
        //卸载注册文件路径
        public static string KeyPath ="Software\\"+CompanyName+"\\"+ProductName+"\\reg";

        //卸载注册名称用户信息Key名称
        public static string KeyName_Regname ="regname";

        //卸载注册名称序列号Key名称
        public static string KeyName_License ="License";

        //默认卸载选中Tab页面编号
        public static int DefaultProfileID =0;

        #endregion

    }
}
