/*
 * Builds the purchase link shown to the user. The IsR flag picks one of two checkout URL schemes,
 * and each link is tagged with a link ID built from a timestamp. In the IsR scheme, a product type
 * of "cus" uses the configured agent number as the affiliate. Other product types first look for a
 * stored buy URL in the registry, local machine before current user. If none is found, the
 * affiliate is taken from the installer file name recorded under the current user's settings key.
 * All product identity values come from ReleaseInfo.
 */
using System;
using System.IO;
using System.Linq;

using ProjectInfoManager;

namespace PublicUntility
{
    /// <summary>
    /// 购买相关的功能
    /// </summary>
    public class BuyInfo
    {
        const string Reg_ProductRootKey = @"\Software";
        const string Reg_RegisterNameKey = @"\regname";
        const string Reg_LicenseCodeKey = "License";


        //产品的版本都是 "0"
        const string STR_GARLEZA_VERSION = "0";

        /// <summary>
        /// Registry subkey where a stored buy URL is looked up; company, registry name and the
        /// fixed version "0" are appended below it.
        /// </summary>
        const string Buy_Key_Path = @"SOFTWARE\Digital River\SoftwarePassport";
        const string Buy_Key_Str = "BuyURL";
        const string Buy_InstallName_Key_Str = "InstallName";
        const string Buy_Regedit_KeyName = "reg";
        const string Buy_Setting_KeyName = "setting";

        const string PURCHASE_LINK_VIDEO = "https://www.regnow.com/checkout/cart/new/";
        const string PURCHASE_LINK_VIDEO_H = @"https://usd.swreg.org/cgi-bin/s.cgi?s=";

        /// <summary>
        /// Static and shared across calls; it is only written in the "cus" branch, so it keeps the
        /// last affiliate suffix built there.
        /// </summary>
        static string TempOutAffiliateStr = "";

        /// <summary>
        /// 获取购买链接
        /// </summary>
        static public string getBuyNowUrl(bool IsR)
        {
            string payLinkAddress = string.Empty;
            string prefixLinkID = string.Empty;

            // The link ID is a timestamp, prefixed by ReleaseInfo.LinkID and an underscore when
            // LinkID is set. With LinkID "abc" and IsR true the parameter becomes "linkid=abc_"
            // followed by the timestamp; with IsR false it starts with "t=" instead.
            if (ReleaseInfo.LinkID == "")
            {
                prefixLinkID = DateTime.Now.ToString("yyyyMMddhhmmssffff");
            }
            else
            {
                prefixLinkID = ReleaseInfo.LinkID + "_" + DateTime.Now.ToString("yyyyMMddhhmmssffff");
            }
            if (IsR)
            {
                prefixLinkID = "linkid=" + prefixLinkID;
            }
            else
            {
                prefixLinkID = "t=" + prefixLinkID;
            }
            if (IsR)
            {
                // ToLower makes the "cus" check case-insensitive, so "CUS" also takes this branch
                // and appends the agent number as affiliate before the link ID.
                if (ReleaseInfo.ProductType.ToLower().Equals("cus"))
                {
                    TempOutAffiliateStr = "?affiliate=" + ReleaseInfo.AgentNo;
                    payLinkAddress = PURCHASE_LINK_VIDEO + ReleaseInfo.VendorID + "-" + ReleaseInfo.ProductID + TempOutAffiliateStr + "&" + prefixLinkID;
                }
                else
                {
                    string Buy_url = string.Empty;
                    string Buy_url_def = string.Empty;
                    string Buy_InstallName = string.Empty;
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[1-9]\d*|0$");
                    RegistryKeys RK_Lm = new RegistryKeys("LOCAL_MACHINE");
                    // A non-empty BuyURL value found here is returned as is, with no link ID or
                    // affiliate appended; the current-user key is read only when this one yields
                    // nothing.
                    string str_url = RK_Lm.GetRegVal(Buy_Key_Path
                        + @"\" + ReleaseInfo.CompanyName + @"\" + ReleaseInfo.RegistryName + @"\" + STR_GARLEZA_VERSION, Buy_Key_Str, Buy_url);
                    if (!string.IsNullOrEmpty(str_url))
                    {
                        payLinkAddress = str_url;
                    }
                    else
                    {
                        RegistryKeys RK_Cu = new RegistryKeys("CURRENT_USER");
                        string sCu_url = RK_Cu.GetRegVal(Buy_Key_Path
                            + @"\" + ReleaseInfo.CompanyName + @"\" + ReleaseInfo.RegistryName + @"\" + STR_GARLEZA_VERSION, Buy_Key_Str, Buy_url_def);
                        if (!string.IsNullOrEmpty(sCu_url))
                        {
                            payLinkAddress = sCu_url;
                        }
                        else
                        {
                            // Neither registry location held a URL, so the checkout base is built
                            // from the vendor and product IDs, and the recorded install name
                            // decides the query string.
                            payLinkAddress = PURCHASE_LINK_VIDEO + ReleaseInfo.VendorID + "-" + ReleaseInfo.ProductID;
                            string str_Installname = RK_Cu.GetRegVal(@"Software"
                                + @"\" + ReleaseInfo.CompanyName + @"\" + ReleaseInfo.RegistryName + @"\" + Buy_Setting_KeyName, Buy_InstallName_Key_Str, Buy_InstallName);
                            string strTempOutAffiliate = string.Empty;
                            if (!string.IsNullOrEmpty(str_Installname))
                            {

                                str_Installname = str_Installname.Trim();
                                // Only an install name that starts with a double quote is parsed:
                                // the text up to the next quote is taken as a path and cut down to
                                // its file name. Every other case falls back to "?" plus the link
                                // ID.
                                if (str_Installname[0] == '\"')
                                {
                                    int nindex = str_Installname.IndexOf('\"', 1);
                                    if (nindex >= 0)
                                    {
                                        str_Installname = str_Installname.Substring(1, nindex - 1);
                                        str_Installname = Path.GetFileName(str_Installname);
                                        bool hasAffiliate = false;
                                        if (str_Installname.Contains('-'))
                                        {

                                            // Takes the text from the first '-' of the file name
                                            // toward its last '.', drops its first two characters,
                                            // and uses the rest as the affiliate value when the
                                            // regex matches it.
                                            string strSource = str_Installname.Substring(str_Installname.IndexOf('-'), str_Installname.LastIndexOf('.') - str_Installname.LastIndexOf('-'));
                                            if (regex.Match(strSource.Trim().Substring(2, strSource.Trim().Length - 2)).Success)
                                            {
                                                hasAffiliate = true;
                                                strTempOutAffiliate = "?affiliate=" + strSource.Trim().Substring(2, strSource.Trim().Length - 2);
                                            }
                                        }                                      
                                        // With an affiliate, the link ID is joined with "&"
                                        // because "?affiliate=" already opened the query;
                                        // otherwise "?" opens the query before the link ID.
                                        if (hasAffiliate)
                                        {
                                            payLinkAddress = payLinkAddress + strTempOutAffiliate + "&" + prefixLinkID;
                                        }
                                        else
                                        {
                                            payLinkAddress = payLinkAddress + "?" + prefixLinkID;
                                        }

                                    }
                                    else
                                    {
                                        payLinkAddress = payLinkAddress + "?" + prefixLinkID;
                                    }
                                }
                                else
                                {
                                    payLinkAddress = payLinkAddress + "?" + prefixLinkID;
                                }
                            }
                            else
                            {
                                payLinkAddress = payLinkAddress + "?" + prefixLinkID;
                            }
                        }
                    }
                    // Only the local-machine key object is closed here.
                    RK_Lm.CloseRootKey();
                }
            }
            else
            {
                // This scheme puts the vendor ID in both the s and p parameters, fixes q, v and d,
                // and appends the "t=" link ID.
                payLinkAddress = PURCHASE_LINK_VIDEO_H + ReleaseInfo.VendorID + "&p=" + ReleaseInfo.VendorID + "-" + ReleaseInfo.ProductID
                    + "&q=1&v=0&d=0&" + prefixLinkID;
            }
            return payLinkAddress;
        }
    }
}
