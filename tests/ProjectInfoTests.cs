/*
 * Checks the settings layer: where the system paths land, how the user settings file is read with
 * a fallback to defaults, and that the licence check refuses a sample code. UserFolder holds the
 * per-user path that the expected values of the first two tests are built from.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ProjectInfoManager;
using Xunit;

public class ProjectInfoTests
{
    /// <summary>
    /// Joined with backslashes by plain concatenation, so every expected path below uses Windows
    /// separators.
    /// </summary>
    static readonly string UserFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
        + "\\" + ReleaseInfo.CompanyName + "\\" + ReleaseInfo.ProductName;

    [Fact]
    public void P1_LoadSysSetInfo_PutsUserDataUnderPersonalAndSkinsBesideTheProgram()
    {
        // Called first so that the properties read below hold the paths this call computes.
        SysSettingInfo.LoadSysSetInfo();
        Assert.Equal(new[] { UserFolder + "\\Temps", UserFolder + "\\Downloads", UserFolder + "\\VideoSetting.bin" },
            new[] { SysSettingInfo.TempFilesDirectory, SysSettingInfo.DownloadsDirectory, SysSettingInfo.UserConfigInfoFilePath });
        Assert.Equal(new[] { Application.StartupPath + "\\lang", Application.StartupPath + "\\skins" },
            new[] { SysSettingInfo.LanguageDirectory, SysSettingInfo.SkinsDirectory });
    }

    [Fact]
    public void P2_LoadUserSettingInfo_ReadsTheFileOrFallsBackToTheDefaults()
    {
        string folder = Ui.TempFolder();
        string settings = Path.Combine(folder, "VideoSetting.bin"), garbled = Path.Combine(folder, "garbled.bin");
        // The file is XML with one element for each field the test reads back.
        File.WriteAllText(settings, "<SettingInfoStruct><OutputDirectory>/discs/</OutputDirectory><SkinName>Blue</SkinName><LanguageName>de_de</LanguageName></SettingInfoStruct>");
        File.WriteAllText(garbled, "not settings");

        UserSettingInfo.LoadUserSettingInfo(settings);
        Assert.Equal(new[] { "/discs/", "Blue", "de_de" }, Values());
        // A missing file and a file that is not this XML must both leave the defaults; after the
        // good load this also shows that each load replaces the earlier values.
        foreach (string path in new[] { Path.Combine(folder, "missing.bin"), garbled })
        {
            UserSettingInfo.LoadUserSettingInfo(path);
            Assert.Equal(new[] { UserFolder + "\\Players\\", "Default", "en_us" }, Values());
        }
    }

    /// <summary>
    /// Reads the three compared fields from the current static settings, in the order the expected
    /// arrays use.
    /// </summary>
    static string[] Values()
    {
        UserSettingInfo.SettingInfoStruct info = UserSettingInfo.SettingInfo;
        return new[] { info.OutputDirectory, info.SkinName, info.LanguageName };
    }

    [Fact]
    public void P3_LicenceCheck_RefusesTheCode()
    {
        var info = new ProjectInfoStruct.RegistrationInfo { userName = "user", md5LicenseCode = "0123456789abcdef" };
        // Expects the licence-error status for this user name and code.
        Assert.Equal(ProjectInfoStruct.NativeConstants.REGISTER_STATUS_LICENSEERROR, ProjectInfoStruct.checkRegCode(ref info));
    }
}
