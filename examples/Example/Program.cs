using System;
using System.IO;
using System.Windows.Forms;
using ProjectInfoManager;
using PublicUntility;

namespace Example
{
    /// <summary>
    /// A small host for the three libraries: it does the start-up of the DVD-authoring program
    /// and opens one window with the clip list, the side bar and the player.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            SysSettingInfo.LoadSysSetInfo();
            UserSettingInfo.LoadUserSettingInfo(SysSettingInfo.UserConfigInfoFilePath);
            ParamLists.ConvertPath = Path.Combine(Path.GetTempPath(), "Example") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(ParamLists.ConvertPath);

            Application.Run(new MainForm(args));
        }
    }
}
