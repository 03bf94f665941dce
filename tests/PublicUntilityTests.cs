/*
 * Exercises the utility layer: purchase links built from registry values and release info, the
 * clip list with its size estimate and events, screenshot creation and cancellation, disc burning
 * and disc checks aimed at a folder through BURNCD_DISC, registration checks, the shared video
 * player, and text, file, struct and window-message helpers. Tests that change registry keys,
 * release info or the environment put them back in finally blocks. The Ui class turns off parallel
 * runs for the assembly, because these tests share static state and the single
 * VideoPlay.VideoPlayer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using daltavik.Controls;
using daltavik.Controls.EditControls;
using Microsoft.Win32;
using ProjectInfoManager;
using PublicUntility;
using PublicUntility.FunctionClass;
using Xunit;

public class PublicUntilityTests
{
    /// <summary>
    /// Builds a list entry whose media is a stereo clip of the given length; Media.Info takes
    /// microseconds, so 60 s becomes 60,000,000.
    /// </summary>
    static FileItemInfo Item(string clip, long seconds, string screenshots = "")
    {
        return new FileItemInfo
        {
            FileName = clip,
            ScreenshotFolder = screenshots,
            MediaItem = MediaItem.CreateMediaItem(clip, Media.Info(seconds * 1000000L, "Stereo"))
        };
    }

    [Fact]
    public void U1_BuyLink_UsesTheRegistryLinkOrBuildsOneWithTheAffiliate()
    {
        // The registry key a buy URL is read from; the machine hive's value wins over the user
        // hive's.
        string buyKey = @"SOFTWARE\Digital River\SoftwarePassport\" + ReleaseInfo.CompanyName + "\\" + ReleaseInfo.RegistryName + "\\0";
        // InstallName under this key supplies an affiliate number taken from the installer's file
        // name, so "setup-a123.exe" yields affiliate=123.
        string settingKey = @"Software\" + ReleaseInfo.CompanyName + "\\" + ReleaseInfo.RegistryName + "\\setting";
        // Generated links end in the link ID, an underscore and eighteen digits, which is why the
        // checks use regex patterns and not exact text.
        string cart = "https://www.regnow.com/checkout/cart/new/18888-93", stamp = ReleaseInfo.LinkID + "_";
        // Saved so the finally block can put back the static release info changed near the end.
        string productType = ReleaseInfo.ProductType, agentNo = ReleaseInfo.AgentNo;
        try
        {
            // With no registry values the cart link carries only the link ID.
            Assert.Matches("^" + Regex.Escape(cart + "?linkid=" + stamp) + @"\d{18}$", BuyInfo.getBuyNowUrl(true));
            // A quoted installer path followed by arguments still gives its affiliate number from
            // the file name.
            Registry.CurrentUser.CreateSubKey(settingKey).SetValue("InstallName", "\"C:\\dl\\setup-a123.exe\" /S");
            Assert.Matches("^" + Regex.Escape(cart + "?affiliate=123&linkid=" + stamp) + @"\d{18}$", BuyInfo.getBuyNowUrl(true));
            // A file name without the "-a" part adds no affiliate.
            Registry.CurrentUser.CreateSubKey(settingKey).SetValue("InstallName", "\"C:\\dl\\setup.exe\"");
            Assert.Matches("^" + Regex.Escape(cart + "?linkid=" + stamp) + @"\d{18}$", BuyInfo.getBuyNowUrl(true));
            Registry.CurrentUser.CreateSubKey(buyKey).SetValue("BuyURL", "https://user.test/buy");
            Assert.Equal("https://user.test/buy", BuyInfo.getBuyNowUrl(true));
            Registry.LocalMachine.CreateSubKey(buyKey).SetValue("BuyURL", "https://machine.test/buy");
            Assert.Equal("https://machine.test/buy", BuyInfo.getBuyNowUrl(true));
            // Passing false gives the other store's link, which ignores the registry buy URLs set
            // above.
            Assert.Matches("^" + Regex.Escape("https://usd.swreg.org/cgi-bin/s.cgi?s=18888&p=18888-93&q=1&v=0&d=0&t=" + stamp) + @"\d{18}$", BuyInfo.getBuyNowUrl(false));

            // With product type CUS the machine buy URL set above is passed over and the agent
            // number becomes the affiliate.
            ReleaseInfo.ProductType = "CUS";
            ReleaseInfo.AgentNo = "77";
            Assert.Matches("^" + Regex.Escape(cart + "?affiliate=77&linkid=" + stamp) + @"\d{18}$", BuyInfo.getBuyNowUrl(true));
        }
        finally
        {
            ReleaseInfo.ProductType = productType;
            ReleaseInfo.AgentNo = agentNo;
            // Passing false makes DeleteSubKeyTree skip keys that were never created, so cleanup
            // also works when an assertion fails early.
            Registry.LocalMachine.DeleteSubKeyTree(buyKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(buyKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(settingKey, false);
        }
    }

    [Fact]
    public void U2_FileList_KeepsOrderSizeEstimateAndEvents()
    {
        var list = new FileItemInfoList();
        int sizeEvents = 0, listEvents = 0;
        list.AllSizeChanged += (s, e) => sizeEvents++;
        list.FileListChanged += (s, e) => listEvents++;
        string screenshots = Ui.TempFolder();
        // Only this entry has a screenshot folder, and deleting the entry is expected to remove
        // that folder.
        list.Add(Item("a", 60, screenshots));
        list.Add(Item("b", 30));
        list.Add(Item("c", 30));

        // 35,000,000 bytes a minute of video and 20,000,000 a file.
        Assert.Equal(120, list.AllDurationSeconds);
        // 60 s gives 35,000,000 and each 30 s clip 17,500,000, so 70,000,000 of video, plus 3 x
        // 20,000,000 for the three files.
        Assert.Equal(70000000L + 60000000L, list.AllSize);
        // Each Add raises both events once.
        Assert.Equal(new[] { 3, 3 }, new[] { sizeEvents, listEvents });
        Assert.Equal(30, list["b"].OuputTimeSecond);
        Assert.True(list.Contains("b"));
        // Lookup by name is case-sensitive.
        Assert.False(list.Contains("B"));
        Assert.Equal(new[] { 2, -1 }, new[] { list.IndexOf("c"), list.IndexOf("") });
        // An index past the end gives null and does not throw.
        Assert.Null(list[3]);

        // A name that is not in the list is passed over.
        list.Reordering(new[] { "missing", "b", "c" });
        Assert.Equal(new[] { "b", "c", "a" }, list.GetData().Select(f => f.FileName));
        list.Reordering(new[] { "c", "a" });
        Assert.Equal(new[] { "c", "a", "b" }, list.GetData().Select(f => f.FileName));
        list.DeleteByFileName("a");
        Assert.Equal(new[] { "c", "b" }, list.GetData().Select(f => f.FileName));
        Assert.False(Directory.Exists(screenshots));
        // Two 30 s clips give 35,000,000 of video, plus 2 x 20,000,000 for the files.
        Assert.Equal(35000000L + 40000000L, list.AllSize);
        list.Clear();
        Assert.Equal(0, list.Count);
        // Reordering raised no events; the delete and the clear add one each, taking both counts
        // from 3 to 5.
        Assert.Equal(new[] { 5, 5 }, new[] { sizeEvents, listEvents });
    }

    [Fact]
    public void U3_Screenshots_WriteTheFramesOfEachClip()
    {
        string folder = Ui.TempFolder(), shots = Path.Combine(folder, "shots");
        // At 10,000 bytes a second this clip lasts 40 s.
        string clip = Ui.Clip(folder, "clip.mp4", 400000), missing = Path.Combine(folder, "missing.mp4");
        // The clip's info as the host reads it from the engine: its DECODER_INFO layout.
        IntPtr name = Marshal.StringToHGlobalUni(clip), temp = Marshal.StringToHGlobalUni(folder), info;
        // A result of 0 means success; info points to native memory that PtrToStructure copies
        // into a managed DECODER_INFO.
        Assert.Equal(0, ffPlayer.NativeMethods.GetMediaInfo(name, temp, out info, 0));
        var decoded = (DECODER_INFO)Marshal.PtrToStructure(info, typeof(DECODER_INFO));
        Assert.Equal(new[] { "Audio 1", "True" }, new[] { decoded.m_AudioStreamInfo[0].m_audioStreamName, File.Exists(decoded.m_Thumbnail).ToString() });
        var list = new FileItemInfoList();
        list.Add(new FileItemInfo { FileName = clip, ScreenshotFolder = shots, MediaItem = MediaItem.CreateMediaItem(clip, decoded) });
        // This entry names a file that doesn't exist, so it must end without screenshots.
        list.Add(Item(missing, 40, Path.Combine(folder, "none")));

        ThumbnailManager.CreateScreenshot(list);
        Assert.Equal(new[] { true, false }, new[] { list[0].ScreenshotCreated, list[1].ScreenshotCreated });
        // The first 30 s of the clip, one 320x240 frame every 10 s.
        Assert.Equal(new[] { "1.bmp", "2.bmp", "3.bmp" }, Directory.GetFiles(shots).Select(Path.GetFileName).OrderBy(n => n));
        using (var frame = new Bitmap(Path.Combine(shots, "1.bmp"))) Assert.Equal(new Size(320, 240), frame.Size);

        // The trailing separator is part of the value set here.
        ParamLists.ConvertPath = folder + Path.DirectorySeparatorChar;
        Assert.True(File.Exists(ThumbnailManager.GetNewThumbnail(clip, 5000000)));
        // A missing clip gives null and not a path.
        Assert.Null(ThumbnailManager.GetNewThumbnail(missing, 0));
    }

    [Fact]
    public void U3_StopCreate_AbortsARunningConversion()
    {
        string folder = Ui.TempFolder(), shots = Path.Combine(folder, "shots");
        FileItemInfo item = Item(Ui.Clip(folder, "clip.mp4", 400000), 40, shots);
        var creater = new ThumbnailCreater();
        // Starts as true, so the later false can only come from StartCreate's return value.
        bool created = true;
        var thread = new Thread(() => created = creater.StartCreate(item));
        thread.Start();
        // Waits up to 5 s for the first frame, so the stop lands while the conversion is still
        // running.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(shots, "1.bmp")), 5000));
        creater.StopCreate();
        // Joined before created is read, so the thread's write is visible here.
        thread.Join();
        Assert.False(created);
        // The third frame must never be written after the stop.
        Assert.False(File.Exists(Path.Combine(shots, "3.bmp")));
    }

    [Fact]
    public void U4_Burn_CopiesTheFolderOntoTheDiscWithProgress()
    {
        string disc = Ui.TempFolder(), source = Ui.TempFolder();
        Directory.CreateDirectory(Path.Combine(source, "VIDEO_TS"));
        // The two files make 300 + 100 = 400 bytes, the total that progress reports.
        File.WriteAllBytes(Path.Combine(source, "VIDEO_TS", "VTS_01_1.VOB"), new byte[300]);
        File.WriteAllBytes(Path.Combine(source, "menu.bmp"), new byte[100]);
        var progress = new List<string>();
        // Burns and disc checks are aimed at this folder, which plays the role of the disc.
        Environment.SetEnvironmentVariable("BURNCD_DISC", disc);
        try
        {
            IMAPI2_burner.StopBurn();
            // The callback gets bytes done and the total; the last of its two reports is 400/400.
            Assert.True(IMAPI2_burner.Burn(source, "E:", "MY_DVD", (done, total) => progress.Add(done + "/" + total)));
            // The source contents land under a folder named after the volume label.
            Assert.Equal(300, new FileInfo(Path.Combine(disc, "MY_DVD", "VIDEO_TS", "VTS_01_1.VOB")).Length);
            Assert.True(File.Exists(Path.Combine(disc, "MY_DVD", "menu.bmp")));
            Assert.Equal(2, progress.Count);
            Assert.Equal("400/400", progress.Last());

            // Drive Z: fails, and so does a missing source folder; a null callback is accepted.
            Assert.False(IMAPI2_burner.Burn(source, "Z:", "MY_DVD", null));
            Assert.False(IMAPI2_burner.Burn(Path.Combine(source, "missing"), "E:", "MY_DVD", null));
        }
        finally
        {
            Environment.SetEnvironmentVariable("BURNCD_DISC", null);
        }
    }

    [Fact]
    public void U5_JudgeDisc_AcceptsAWritableDiscAndGetResultInfoExplainsCodes()
    {
        var captions = new List<string>();
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        // A failed check shows a modal box. This timer runs inside that box's message loop,
        // closing each modal form and recording its caption, so the test doesn't block.
        timer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                captions.Add(box.Text);
                box.Close();
            }
        };
        try
        {
            // An existing folder passes the disc check; a path that doesn't exist is refused with
            // a single box captioned "Information".
            Environment.SetEnvironmentVariable("BURNCD_DISC", Ui.TempFolder());
            Assert.True(Interface.JudgeDisc());
            Environment.SetEnvironmentVariable("BURNCD_DISC", Path.Combine(Ui.TempFolder(), "no-disc"));
            timer.Start();
            Assert.False(Interface.JudgeDisc());
            Assert.Equal(new[] { "Information" }, captions);
        }
        finally
        {
            timer.Dispose();
            Environment.SetEnvironmentVariable("BURNCD_DISC", null);
        }
        // Known codes map to fixed text; any other code gets a generic message with the number
        // appended, as 7 shows.
        Assert.Equal("调用成功", Interface.GetResultInfo(1));
        Assert.Equal("用户终止了刻录操作", Interface.GetResultInfo(-100));
        Assert.Equal("其它错误: 错误码= 7", Interface.GetResultInfo(7));
    }

    [Fact]
    public void U6_CheckRegCode_RefusesEveryCodeAndWritesNothing()
    {
        // Removes the registration key first, so the final check proves the refused code wrote
        // nothing.
        Registry.CurrentUser.DeleteSubKeyTree(ReleaseInfo.KeyPath, false);
        // An empty user name or a null code returns -1 before any licence check.
        Assert.Equal(-1, RegistInfo.NativeMethods.CheckRegCode("", "code"));
        Assert.Equal(-1, RegistInfo.NativeMethods.CheckRegCode("user", null));
        // Reset to 0 so the change to 1 below can only come from this call.
        ParamLists.IsRegist = 0;

        // A name padded with spaces still reaches the licence check, which returns the licence
        // error yet sets IsRegist to 1.
        Assert.Equal(RegistInfo.NativeConstants.REGISTER_STATUS_LICENSEERROR, RegistInfo.NativeMethods.CheckRegCode(" user ", "ABCD-1234"));
        Assert.Equal(1, ParamLists.IsRegist);
        Assert.Null(Registry.CurrentUser.OpenSubKey(ReleaseInfo.KeyPath));
    }

    /// <summary>
    /// Sleeps in 10 ms steps while pumping messages, so timers and player updates on the UI thread
    /// run during the wait.
    /// </summary>
    static void Wait(int milliseconds)
    {
        DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
        while (DateTime.Now < until)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void U7_VideoPlayer_PlaysTheClipListAndMovesTheSeekBar()
    {
        var panel = new Panel { Size = new Size(320, 240) };
        var bar = new PlayProgressBar { Size = new Size(320, 10), Top = 250 };
        Form form = Ui.Show(panel, bar);
        VideoPlay player = VideoPlay.VideoPlayer;
        player.PlayProgress = bar;
        // Durations are in microseconds: 2 s and 3 s, so the whole list lasts 5,000,000.
        MediaItem first = MediaItem.CreateMediaItem("a.mp4", Media.Info(2000000, "Stereo"));
        MediaItem second = MediaItem.CreateMediaItem("b.mp4", Media.Info(3000000, "Stereo"));

        // StartPlay returns 0 on success.
        Assert.Equal(0, player.StartPlay(new[] { first, second }, panel));
        Assert.Equal(ParamLists.PlayerStatus.Play, player.PlayState);
        Assert.Equal(5000000, player.GetDuration());
        // The seek bar is updated only while messages are pumped, so the wait lets its value move
        // past 0.
        Wait(400);
        Assert.Equal(5000000, bar.MaxValue);
        Assert.InRange(bar.Value, 1, 5000000);

        // Pausing returns true the first time and false when already paused; the position stays
        // put while paused.
        Assert.True(player.PausePlay());
        long paused = player.GetCurrentTime();
        Wait(50);
        Assert.Equal(paused, player.GetCurrentTime());
        Assert.False(player.PausePlay());
        Assert.True(player.ResumePlay());
        // Seeks to 2.5 s; the position is then somewhere between there and the end.
        Assert.True(player.SetPlayTime(2500000));
        Assert.InRange(player.GetCurrentTime(), 2500000, 5000000);

        // The fade-in stays on the first clip and the fade-out on the last; positions are kept.
        first.FadeIn_length = 2;
        first.FadeOut_length = 3;
        // The fade-in of 2 lands only on the first item and the fade-out of 3 only on the last;
        // the second item's end stays at its 3,000,000 duration.
        player.SetPlayStyle(first);
        Assert.Equal(new[] { 2, 0, 0, 3 }, new[] { player.getItem(0).FadeIn_length, player.getItem(0).FadeOut_length, player.getItem(1).FadeIn_length, player.getItem(1).FadeOut_length });
        Assert.Equal(3000000, player.getItem(1).MediaEndPos);
        player.SetCrop(0, 0, 160, 120);

        // Stopping sets the state to Other and resets and disables the seek bar.
        Assert.True(player.StopPlay());
        Assert.Equal(ParamLists.PlayerStatus.Other, player.PlayState);
        Assert.Equal(0, bar.Value);
        Assert.False(bar.Enabled);
        form.Close();
    }

    [Fact]
    public void U7_StartPlay_ReturnsTheRendererErrors()
    {
        var panel = new Panel();
        MediaItem item = MediaItem.CreateMediaItem("a.mp4", Media.Info(2000000, "Stereo"));
        // An empty list gives the count error.
        Assert.Equal((int)ffPlayer.ResultCode.RENDER_MEDIAITEM_COUNT, VideoPlay.VideoPlayer.StartPlay(new MediaItem[0], panel));
        // Setting Cbsize to 100 makes StartPlay report the size error.
        item.Cbsize = 100;
        Assert.Equal((int)ffPlayer.ResultCode.RENDER_MEDIAITEM_SIZE, VideoPlay.VideoPlayer.StartPlay(new[] { item }, panel));
    }

    [Fact]
    public void U8_TextAndTimeHelpers()
    {
        // ParamLists.IsVideo counts an empty string as video and VideoPlay.IsVideo counts null as
        // video; .MP3 and .wma are not video.
        Assert.Equal(new[] { true, false, false, true }, new[] { "a.mp4", "a.MP3", "a", "" }.Select(ParamLists.IsVideo));
        Assert.Equal(new[] { true, false, false, true }, new[] { "a.avi", "a.wma", "a.z", null }.Select(VideoPlay.IsVideo));
        // 3725 s is 1 h 2 min 5 s; 59 s pads to 00:00:59.
        Assert.Equal(new[] { "01:02:05", "00:00:59" }, new[] { 3725, 59 }.Select(ParamLists.returnFullTimes));
        Assert.Equal("01:02:05", new CustomMenu().returnFullTimes(3725));
        // Minutes and seconds: 3725 s is 62 min 5 s.
        Assert.Equal("62.05", CustomMenu.returnMSTimes(3725));
        // Takes microseconds, so 3,725,000,000 is 3725 s.
        Assert.Equal("01:02:05", VideoPlay.FormatTime(3725000000L));
        // ParamLists counts characters, VideoPlay UTF-16 bytes.
        Assert.Equal(new[] { "abc...", "abc" }, new[] { ParamLists.TrimString("abcdef", 3), ParamLists.TrimString("abc", 3) });
        // 4 bytes is two UTF-16 characters, so "ab" plus the ellipsis.
        Assert.Equal("ab...", VideoPlay.TrimString("abcdef", 4));
        // True only for text with non-ASCII characters.
        Assert.Equal(new[] { false, true }, new[] { "abc", "刻录abc" }.Select(ParamLists.CheckEncode));
        var label = new Label { Width = 40 };
        ParamLists.SetLabelCenterInControl(label, new Panel { Width = 100 });
        // Centred: (100 - 40) / 2 = 30.
        Assert.Equal(30, label.Left);
    }

    [Fact]
    public void U8_FileHelpers()
    {
        string source = Ui.TempFolder(), target = Path.Combine(Ui.TempFolder(), "copy");
        Directory.CreateDirectory(Path.Combine(source, "sub"));
        File.WriteAllText(Path.Combine(source, "a.txt"), "abc");
        File.WriteAllBytes(Path.Combine(source, "sub", "b.bin"), new byte[1000]);

        // Counts files in subfolders too: 3 + 1000 = 1003.
        Assert.Equal(1003, ParamLists.GetDirectorySize(source));
        // The hash is written as hyphen-separated uppercase hex pairs.
        Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", ParamLists.GetMD5(Path.Combine(source, "a.txt")));
        ParamLists.CopyFiles(source, target);
        Assert.Equal("abc", File.ReadAllText(Path.Combine(target, "a.txt")));
        Assert.Equal(1000, new FileInfo(Path.Combine(target, "sub", "b.bin")).Length);

        // DeleteFolder must also remove a read-only file; it empties the tree but leaves the
        // folders.
        File.SetAttributes(Path.Combine(target, "a.txt"), FileAttributes.ReadOnly);
        ParamLists.DeleteFolder(target);
        Assert.Empty(Directory.GetFiles(target, "*", SearchOption.AllDirectories));
        Assert.True(Directory.Exists(Path.Combine(target, "sub")));
    }

    [Fact]
    public void U8_StructHelpers_CopyStructsToBytesAndBack()
    {
        var button = new UtilityHelper.ButtonInfo { imageName = "play.png", seleteImage = "", x = 1, y = 2, w = 30, h = 40 };
        byte[] bytes = UtilityHelper.StructToBytes(button);
        var back = (UtilityHelper.ButtonInfo)UtilityHelper.BytesToStuct(bytes, typeof(UtilityHelper.ButtonInfo));
        Assert.Equal(new object[] { "play.png", 1, 2, 30, 40 }, new object[] { back.imageName, back.x, back.y, back.w, back.h });
        // An array shorter than the struct gives null.
        Assert.Null(UtilityHelper.BytesToStuct(new byte[3], typeof(UtilityHelper.ButtonInfo)));

        int size = Marshal.SizeOf(typeof(UtilityHelper.ButtonInfo));
        // Three ButtonInfo structs in a row, with x set to 0, 1 and 2.
        IntPtr block = Marshal.AllocHGlobal(size * 3);
        try
        {
            for (int i = 0; i < 3; i++)
            {
                button.x = i;
                // false because freshly allocated memory holds no earlier structure to free.
                Marshal.StructureToPtr(button, new IntPtr(block.ToInt64() + size * i), false);
            }
            // Reads the given count of structs at a stride of SizeOf.
            Assert.Equal(new[] { 0, 1, 2 }, UtilityHelper.MarshalPtrToStructArray<UtilityHelper.ButtonInfo>(block, 3).Select(b => b.x));
        }
        finally
        {
            Marshal.FreeHGlobal(block);
        }
    }

    delegate IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// The user32 stand-in's way for a window to receive what SendMessage sends it.
    /// </summary>
    [DllImport("user32")]
    static extern int StubRegisterWindow(IntPtr hwnd, WindowProc proc);

    [Fact]
    public void U9_SendCopyData_DeliversTheBytesToTheReceivingWindow()
    {
        var window = new IntPtr(0x4242);
        // No receiver is registered yet, so nothing handles the message and the result is 0.
        Assert.Equal(0, WindowsSendMessage.SendCopyData(window, 7, new byte[] { 1 }));
        int message = 0, kind = 0;
        byte[] received = null;
        WindowProc receiver = (hwnd, msg, wParam, lParam) =>
        {
            // Rebuilds a WinForms Message from the raw arguments, so ReceivCopyData decodes the
            // data just as it would in a form's message handler.
            Message m = Message.Create(hwnd, msg, wParam, lParam);
            message = msg;
            WindowsSendMessage.ReceivCopyData(ref m, out kind, out received);
            return (IntPtr)1;
        };
        StubRegisterWindow(window, receiver);
        try
        {
            // The result is 1, the value the receiver returns.
            Assert.Equal(1, WindowsSendMessage.SendCopyData(window, 7, new byte[] { 1, 2, 3 }));
            Assert.Equal(new[] { WindowsSendMessage.WM_COPYDATA, 7 }, new[] { message, kind });
            Assert.Equal(new byte[] { 1, 2, 3 }, received);
        }
        finally
        {
            StubRegisterWindow(window, null);
            // Keeps the delegate from being collected while native code holds it.
            GC.KeepAlive(receiver);
        }
    }
}
