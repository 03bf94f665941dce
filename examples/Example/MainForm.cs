/*
 * Builds one window around the clip menu, a side bar, a video panel with its seek bar, and buttons
 * for play, pause, stop, burn and registration. Clips arrive from the command line when the form
 * loads and from the file dialog. AddClip reads each one through
 * ffPlayer.NativeMethods.GetMediaInfo, then records it both in ParamLists.ListFileInfo and in the
 * menu. The menu's ClearFile and ChangeVideoNum events keep that list in step with the menu, and
 * Play and Burn both read from the list. Burning runs on a worker task, which reports back through
 * BeginInvoke.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using CustControls;
using daltavik.Controls;
using daltavik.Controls.EditControls;
using PublicUntility;

namespace Example
{
    class MainForm : Form
    {
        /// <summary>
        /// This is the one letter that BurnCD's recorder list holds, and GetRecorder returns null
        /// for any other letter.
        /// </summary>
        const string RecorderLetter = "E:";

        readonly CustomMenu menu = new CustomMenu();
        readonly CustomSideBar sideBar = new CustomSideBar();
        readonly Panel videoPanel = new Panel();
        readonly PlayProgressBar progressBar = new PlayProgressBar();
        readonly TextBox nameBox = new TextBox();
        readonly TextBox codeBox = new TextBox();
        readonly Label statusLabel = new Label();

        public MainForm(string[] files)
        {
            Text = "Example";
            ClientSize = new Size(830, 420);

            menu.Location = new Point(0, 0);
            // Every image set is made of solid bitmaps from Images, sized to the part it paints.
            menu.ItemImagesA = Images(Color.White, Color.LightYellow, Color.LightSkyBlue, 211, 54);
            menu.ItemImagesB = Images(Color.White, Color.LightYellow, Color.LightSkyBlue, 196, 54);
            menu.CutButtonImages = Images(Color.Silver, Color.Gray, Color.DimGray, 24, 20);
            menu.EffectButtonImages = Images(Color.Tan, Color.Peru, Color.Sienna, 24, 20);
            menu.AudioStreamButtonImages = Images(Color.Gainsboro, Color.Silver, Color.Gray, 74, 21);
            menu.AddFile += PickFiles;
            // Only the removed path is used here; the newly selected path is ignored.
            menu.ClearFile += (deleted, selected) => ParamLists.ListFileInfo.DeleteByFileName(deleted);
            // After a reorder in the menu, the list takes on the menu's order of paths, so Play
            // and Burn see the same order.
            menu.ChangeVideoNum += () => ParamLists.ListFileInfo.Reordering(menu.ListFile.ToArray());

            sideBar.Location = new Point(230, 0);
            sideBar.Size = new Size(202, 200);
            // Each tile gets its own colour: i = 0 gives (60, 120, 200) and i = 4 gives (220, 120,
            // 80).
            var tiles = Enumerable.Range(0, 5).Select(i => new CustomSideBarSubItem
            {
                Size = new Size(60, 40),
                BackColor = Color.FromArgb(60 + 40 * i, 120, 200 - 30 * i)
            }).ToList();
            var group = new CustomSideBarItem(1, "clips", "Backgrounds", 3, tiles, true);
            sideBar.AddSideBarItem(group);
            // Tiles are placed only when AddSubItem runs, and it also sets each tile's
            // SideBarItem.
            group.AddSubItem();

            videoPanel.SetBounds(450, 10, 320, 240);
            videoPanel.BackColor = Color.Black;
            progressBar.SetBounds(450, 255, 320, 12);
            VideoPlay.VideoPlayer.PlayProgress = progressBar;

            AddButton("Play", 450, 275, Play);
            AddButton("Pause", 530, 275, () => VideoPlay.VideoPlayer.PausePlay());
            AddButton("Stop", 610, 275, () => VideoPlay.VideoPlayer.StopPlay());
            AddButton("Burn", 690, 275, Burn);
            nameBox.SetBounds(450, 310, 150, 20);
            codeBox.SetBounds(610, 310, 160, 20);
            AddButton("Register", 450, 335, Register);
            statusLabel.SetBounds(450, 365, 340, 20);
            var buyLabel = new Label { Location = new Point(240, 395), AutoSize = true, Text = BuyInfo.getBuyNowUrl(true) };

            Controls.AddRange(new Control[] { menu, sideBar, videoPanel, progressBar, nameBox, codeBox, statusLabel, buyLabel });
            // Command-line paths are made absolute, as the dialog's FileNames already are, so both
            // sources add the same form of path.
            Load += (s, e) => { foreach (string file in files) AddClip(Path.GetFullPath(file)); };
            FormClosed += (s, e) => VideoPlay.Display();
        }

        /// <summary>
        /// Returns three solid-colour bitmaps of one size: one for the normal state, one for hover
        /// and one for pressed.
        /// </summary>
        static ControlImage Images(Color normal, Color hover, Color down, int width, int height)
        {
            return new ControlImage { Default = Plain(normal, width, height), MouseEnter = Plain(hover, width, height), MouseDown = Plain(down, width, height) };
        }

        static Bitmap Plain(Color color, int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
            return bitmap;
        }

        void AddButton(string text, int x, int y, Action click)
        {
            // Buttons are 75 by 25 pixels, and the callers place them 80 pixels apart on one row.
            var button = new Button { Text = text, Bounds = new Rectangle(x, y, 75, 25) };
            button.Click += (s, e) => click();
            Controls.Add(button);
        }

        void PickFiles()
        {
            using (var dialog = new OpenFileDialog { Multiselect = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    foreach (string file in dialog.FileNames) AddClip(file);
            }
        }

        void AddClip(string path)
        {
            // A path already listed is skipped, so choosing the same file again adds nothing.
            if (ParamLists.ListFileInfo.Contains(path)) return;
            // Both strings go to native code as UTF-16 copies in unmanaged memory. They are freed
            // right after the call, before the result is checked.
            IntPtr name = Marshal.StringToHGlobalUni(path), folder = Marshal.StringToHGlobalUni(ParamLists.ConvertPath);
            IntPtr infoPtr;
            int ret = ffPlayer.NativeMethods.GetMediaInfo(name, folder, out infoPtr, 0);
            Marshal.FreeHGlobal(name);
            Marshal.FreeHGlobal(folder);
            // A nonzero result leaves the list and the menu untouched, and the status line names
            // the file that failed.
            if (ret != 0)
            {
                statusLabel.Text = "Can't read " + path;
                return;
            }
            // The info block is copied into a managed DECODER_INFO before its fields are read.
            var info = (DECODER_INFO)Marshal.PtrToStructure(infoPtr, typeof(DECODER_INFO));
            MediaItem mediaItem = MediaItem.CreateMediaItem(path, info);
            ParamLists.ListFileInfo.Add(new FileItemInfo
            {
                FileName = path,
                MediaItem = mediaItem,
                ScreenshotFolder = Path.Combine(ParamLists.ConvertPath, Path.GetFileNameWithoutExtension(path))
            });
            // m_Duration is in microseconds, so 61,000,000 becomes 61 seconds in the menu.
            object item = menu.AddRange(path, info.m_Thumbnail, info.m_Duration / 1000000.0);
            menu.SetItemAudioStreams(item, mediaItem, ParamLists.IsVideo(path));
        }

        void Play()
        {
            VideoPlay player = VideoPlay.VideoPlayer;
            // When playback is paused, Play resumes it rather than starting again from the list.
            if (player.PlayState == ParamLists.PlayerStatus.Pause)
            {
                player.ResumePlay();
                return;
            }
            // Every listed clip is played, in list order.
            MediaItem[] items = ParamLists.ListFileInfo.GetData().Select(f => f.MediaItem).ToArray();
            int ret = player.StartPlay(items, videoPanel);
            // A nonzero code is shown together with its ResultCode text.
            statusLabel.Text = ret == 0 ? "Playing" : "Play failed: " + ret + " " + ffPlayer.GetErrorString((ffPlayer.ResultCode)ret);
        }

        void Burn()
        {
            // Screenshots are made before the disc check, so they exist even when JudgeDisc stops
            // the burn.
            ThumbnailManager.CreateScreenshot(ParamLists.ListFileInfo);
            if (!Interface.JudgeDisc()) return;
            string folder = Path.Combine(ParamLists.ConvertPath, "Burn");
            // The folder is emptied first, so files from an earlier burn are not burned again.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            foreach (FileItemInfo file in ParamLists.ListFileInfo.GetData())
                File.Copy(file.FileName, Path.Combine(folder, Path.GetFileName(file.FileName)), true);
            // The burner calls this on its own thread; BeginInvoke moves the title update onto the
            // UI thread.
            Action<object, object> progress = (done, total) => BeginInvoke(new Action(() => Text = "Example - burning " + done + " / " + total));
            // The burn runs off the UI thread. Its boolean result is shown on the status line once
            // it ends.
            Task.Run(() => IMAPI2_burner.Burn(folder, RecorderLetter, "DVD", progress))
                .ContinueWith(t => BeginInvoke(new Action(() => statusLabel.Text = t.Result ? "Burned" : "Burn failed")));
        }

        void Register()
        {
            int state = RegistInfo.NativeMethods.CheckRegCode(nameBox.Text, codeBox.Text);
            // The raw status number is always shown; the text after it tells only whether it
            // equals REGISTER_STATUS_REGISTERED.
            statusLabel.Text = "Registration status: " + state + (state == RegistInfo.NativeConstants.REGISTER_STATUS_REGISTERED ? " (registered)" : " (not registered)");
        }
    }
}
