/*
 * xUnit tests for the controls. They cover the CustomMenu clip list (listing, selection, removal,
 * reordering by buttons and by dragging, the audio-stream menu, the hover preview and the trim and
 * effect buttons), the side bar layout, NewRadioButton painting, DoubleBufferedPanel styles,
 * MediaItem defaults and limits, and PlayProgressBar seeking. Most tests call handlers directly or
 * send raw mouse messages through Send, then check events, properties or painted pixels. Each test
 * that shows a form closes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CustControls;
using daltavik.Controls;
using daltavik.Controls.EditControls;
using Xunit;

public class ControlsTests
{
    /// <summary>
    /// These are the Windows mouse message ids that Send posts to a menu item.
    /// </summary>
    const int WM_MOUSEMOVE = 0x0200, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202;

    [Fact]
    public void C1_AddRange_ListsEachClipWithItsThumbnailAndSelectsTheFirst()
    {
        Form form;
        string[] clips;
        CustomMenu menu = Ui.MenuWithClips(3, out form, out clips);
        List<CustomMenuItem> items = menu.GetItemList();

        // Captions are the clip paths in the order they were added.
        Assert.Equal(clips, items.Select(i => i.Caption));
        // The clips' durations are expected as 61, 62 and 63 seconds.
        Assert.Equal(new double[] { 61, 62, 63 }, items.Select(i => i.FileDuration));
        Assert.All(items, i => Assert.Equal(new Size(41, 40), i.Thumbnail.Size));
        // Panelstate 2 marks the selected item; only the first one starts selected.
        Assert.Equal(new[] { 2, 0, 0 }, items.Select(i => i.Panelstate));
        // The item's background is the image set of its state: selected, then normal.
        Assert.Equal(Ui.Selected.ToArgb(), Ui.PixelOf(items[0], 140, 25).ToArgb());
        Assert.Equal(Ui.Normal.ToArgb(), Ui.PixelOf(items[1], 140, 25).ToArgb());
        form.Close();
    }

    [Fact]
    public void C2_SelectAndRemove_ReportTheClipsAndKeepTheRestInOrder()
    {
        Form form;
        string[] clips;
        CustomMenu menu = Ui.MenuWithClips(4, out form, out clips);
        List<CustomMenuItem> items = menu.GetItemList();
        string clicked = null;
        var cleared = new List<string>();
        menu.MouseClick += path => clicked = path;
        menu.ClearFile += (deleted, selected) => cleared.AddRange(new[] { deleted, selected });

        // A left click at (5, 5) passed straight to Ca_MouseClick reports the clip's path through
        // MouseClick and makes that item CurrMenuItem.
        menu.Ca_MouseClick(items[1], new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        Assert.Equal(clips[1], clicked);
        Assert.Same(items[1], menu.CurrMenuItem);

        // The clear button acts on the item whose Panelstate is 2, and ClearFile receives that
        // item's path followed by the newly selected path.
        items[1].Panelstate = 2;
        menu.ClearFile_Btn_Click(null, EventArgs.Empty);
        items[3].Panelstate = 2;
        menu.ClearFile_Btn_Click(null, EventArgs.Empty);
        // A removed item hands the selection to the next one, the last one to the one before.
        Assert.Equal(new[] { clips[1], clips[2], clips[3], clips[2] }, cleared);
        Assert.Equal(new[] { clips[0], clips[2] }, menu.GetItemList().Select(i => i.Caption));
        Assert.Equal(clips[2], menu.GetItemCaption(1));
        Assert.Same(menu.GetItemList()[1], menu.GetSelectMenuItem(clips[2]));
        // A path that is not listed yields no item from the list.
        Assert.DoesNotContain(menu.GetSelectMenuItem("missing.mp4"), menu.GetItemList());
        Assert.Equal(200, menu.getCaptionLength());
        form.Close();

        menu = Ui.MenuWithClips(3, out form, out clips);
        string played = null;
        menu.PlayStop += (path, type) => played = path;
        // On a fresh three-clip menu, DelItem removes the third clip, and PlayStop reports
        // clips[1], which is now the last clip.
        menu.DelItem();
        Assert.Equal(new[] { clips[0], clips[1] }, menu.GetItemList().Select(i => i.Caption));
        Assert.Equal(clips[1], played);
        // ClearAll leaves no items at all.
        menu.ClearAll();
        Assert.Empty(menu.GetItemList());
        form.Close();

        // Removing the first item selects the next one; after the delete button, DelItem removes
        // the item that button selected.
        menu = Ui.MenuWithClips(4, out form, out clips);
        menu.PlayStop += (path, type) => played = path;
        // A press at (100, 10) selects the first item, so DelItem removes clips[0], and PlayStop
        // and CurrMenuItem both move to clips[1].
        Ui.Mouse(menu.GetItemList()[0], "OnMouseDown", 100, 10);
        menu.DelItem();
        Assert.Equal(clips[1], played);
        Assert.Same(menu.GetItemList()[0], menu.CurrMenuItem);
        // The list is now clips[1], clips[2], clips[3]. The clear button removes clips[3] and
        // selects clips[2], which DelItem then removes.
        Ui.Mouse(menu.GetItemList()[2], "OnMouseDown", 100, 10);
        menu.ClearFile_Btn_Click(null, EventArgs.Empty);
        menu.DelItem();
        Assert.Equal(new[] { clips[1] }, menu.GetItemList().Select(i => i.Caption));
        form.Close();
    }

    [Fact]
    public void C3_MoveButtons_ReorderTheClipsAndFollowTheSelection()
    {
        Form form;
        string[] c;
        CustomMenu menu = Ui.MenuWithClips(3, out form, out c);
        var orders = new List<string[]>();
        menu.ChangeVideoNum += () => orders.Add(menu.ListFile.ToArray());

        // With the first item selected, only move down is enabled.
        menu.setEnble();
        Assert.Equal(new[] { false, true }, new[] { menu.isMoveUpEnble, menu.isMoveDownEnble });
        // Each move carries the selection with the item. After two moves down the item is last, so
        // move down turns off.
        menu.ItemMoveDown_Btn_Click(null, EventArgs.Empty);
        Assert.Equal(new[] { true, true }, new[] { menu.isMoveUpEnble, menu.isMoveDownEnble });
        menu.ItemMoveDown_Btn_Click(null, EventArgs.Empty);
        Assert.Equal(new[] { true, false }, new[] { menu.isMoveUpEnble, menu.isMoveDownEnble });
        menu.ItemMoveUp_Btn_Click(null, EventArgs.Empty);

        // Each move raises ChangeVideoNum once, and the three orders recorded are down, down, then
        // up.
        Assert.Equal(new[] { new[] { c[1], c[0], c[2] }, new[] { c[1], c[2], c[0] }, new[] { c[1], c[0], c[2] } }, orders);
        Assert.Equal(new[] { c[1], c[0], c[2] }, ffPlayer.NativeConstants.OpenFiles);
        // IsError turns both move buttons off. Clearing it brings back the state that the
        // selection gives.
        menu.IsError = true;
        Assert.Equal(new[] { false, false }, new[] { menu.isMoveUpEnble, menu.isMoveDownEnble });
        menu.IsError = false;
        Assert.Equal(new[] { true, true }, new[] { menu.isMoveUpEnble, menu.isMoveDownEnble });
        form.Close();
    }

    /// <summary>
    /// For example, x = 10 and y = 45 give 45 &lt;&lt; 16 | 10 = 2949130. A negative y such as -1
    /// puts 0xFFFF in the high word, with no sign bits above it.
    /// </summary>
    static void Send(CustomMenuItem item, int msg, int x, int y)
    {
        // Packed as a 64-bit Windows does it: the two words, zero-extended.
        object[] args = { Message.Create(item.Handle, msg, IntPtr.Zero, (IntPtr)(long)(uint)((y << 16) | (x & 0xFFFF))) };
        // DefWndProc is protected, so it is invoked through reflection with the message addressed
        // to the item's handle.
        typeof(CustomMenuItem).GetMethod("DefWndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, args);
    }

    [Fact]
    public void C4_DraggingAnItem_DropsItWhereThePointerIs()
    {
        Form form;
        string[] c;
        CustomMenu menu = Ui.MenuWithClips(3, out form, out c);
        var orders = new List<string[]>();
        menu.ChangeVideoNum += () => orders.Add(menu.ListFile.ToArray());

        // The first item down onto the lower half of the last.
        List<CustomMenuItem> items = menu.GetItemList();
        // Coordinates are in the dragged item's space. This y is 45 pixels below the last item's
        // top.
        int y = items[2].Top + 45 - items[0].Top;
        Send(items[0], WM_LBUTTONDOWN, 10, 10);
        Send(items[0], WM_MOUSEMOVE, 10, y);
        Send(items[0], WM_LBUTTONUP, 10, y);
        // The drop raises ChangeVideoNum, and the first clip ends up last.
        Assert.Equal(new[] { c[1], c[2], c[0] }, orders.Last());

        // And back up onto the upper half of the first.
        items = menu.GetItemList();
        // This y is negative, because the point lies above the dragged item.
        y = items[0].Top + 10 - items[2].Top;
        Send(items[2], WM_LBUTTONDOWN, 10, 10);
        Send(items[2], WM_MOUSEMOVE, 10, 5);
        Send(items[2], WM_MOUSEMOVE, 10, y);
        Send(items[2], WM_LBUTTONUP, 10, y);
        Assert.Equal(new[] { c[0], c[1], c[2] }, orders.Last());
        // Each of the two drops that reordered raised exactly one ChangeVideoNum.
        Assert.Equal(2, orders.Count);

        // A later drop on a half that sets no insert index leaves the order as it is.
        items = menu.GetItemList();
        // This point is 10 pixels into the third item, as seen from the second.
        y = items[2].Top + 10 - items[1].Top;
        Send(items[1], WM_LBUTTONDOWN, 10, 10);
        Send(items[1], WM_MOUSEMOVE, 10, y);
        Send(items[1], WM_LBUTTONUP, 10, y);
        Assert.Equal(new[] { c[0], c[1], c[2] }, orders.Last());
        form.Close();
    }

    [Fact]
    public void C5_AudioStreamMenu_ChoosesTheClipsStreamAndReportsChanges()
    {
        Form form;
        string[] clips;
        CustomMenu menu = Ui.MenuWithClips(2, out form, out clips);
        List<CustomMenuItem> items = menu.GetItemList();
        // The clip has two audio streams, English then French.
        MediaItem media = MediaItem.CreateMediaItem(clips[0], Media.Info(1000000, "English", "French"));
        int changes = 0;

        menu.SetItemAudioStreams(items[0], media, true);
        // The handler is attached after SetItemAudioStreams, so the initial choice is not counted.
        menu.AudioStreamChanged += (s, e) => changes++;
        var streams = Ui.Field<ContextMenuStrip>(items[0], "cmsAudioStreamSelect");
        // The menu lists mute first and then one entry per stream.
        Assert.Equal(new[] { "mute", "English", "French" }, streams.Items.Cast<ToolStripItem>().Select(i => i.Text));
        // Index 1 is the second stream, French, and its name becomes the button text; -1 means
        // mute.
        Assert.Equal(1, items[0].AudioStreamIndex);
        Assert.Equal("French", items[0].AudioStreamBtn.Text);

        // Clicking mute sets the index to -1, checks only that entry and raises AudioStreamChanged
        // once.
        streams.Items[0].PerformClick();
        Assert.Equal(-1, items[0].AudioStreamIndex);
        Assert.Equal("mute", items[0].AudioStreamBtn.Text);
        Assert.Equal(new[] { true, false, false }, streams.Items.Cast<ToolStripMenuItem>().Select(i => i.Checked));
        Assert.Equal(1, changes);

        // Audio off on a clip that is not a video: no mute entry, and none is chosen.
        media.AudioDisable = 1;
        // With the same media, the menu for this clip has two entries, and neither is checked.
        menu.SetItemAudioStreams(items[1], media, false);
        streams = Ui.Field<ContextMenuStrip>(items[1], "cmsAudioStreamSelect");
        Assert.Equal(-1, items[1].AudioStreamIndex);
        Assert.Equal(new[] { false, false }, streams.Items.Cast<ToolStripMenuItem>().Select(i => i.Checked));
        form.Close();
    }

    [Fact]
    public void C6_HoveringAThumbnail_ShowsItsPreview()
    {
        Form form;
        string[] clips;
        CustomMenu menu = Ui.MenuWithClips(2, out form, out clips);
        CustomMenuItem item = menu.GetItemList()[0];
        // The preview panel is found by name, searching all child controls.
        Control hint = menu.Controls.Find("HintPan", true)[0];
        Ui.PixelOf(item, 0, 0);

        // A pointer at (20, 20) is over the thumbnail, so the hint shows a 120 by 80 preview whose
        // centre is red.
        Ui.Mouse(item, "OnMouseMove", 20, 20);
        Assert.True(hint.Visible);
        Image preview = ((PictureBox)hint.Controls[0]).Image;
        Assert.Equal(new Size(120, 80), preview.Size);
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)preview).GetPixel(60, 40).ToArgb());

        // At (100, 20) the pointer is off the thumbnail, so the hint hides.
        Ui.Mouse(item, "OnMouseMove", 100, 20);
        Assert.False(hint.Visible);
        // The next hover's preview replaces this one, which is freed.
        Ui.Mouse(item, "OnMouseMove", 20, 20);
        Assert.NotSame(preview, ((PictureBox)hint.Controls[0]).Image);
        // Reading Width from a disposed Image throws ArgumentException, which shows that the old
        // preview was freed.
        Assert.Throws<ArgumentException>(() => preview.Width);
        form.Close();
    }

    [Fact]
    public void C7_TrimAndEffectButtons_SendTheClipToTheirEvents()
    {
        Form form;
        string[] clips;
        CustomMenu menu = Ui.MenuWithClips(2, out form, out clips);
        CustomMenuItem item = menu.GetItemList()[1];
        string trimmed = null, effected = null;
        menu.PlayStop += (path, type) => trimmed = path;
        menu.PlayEffection += (path, type) => effected = path;
        Ui.PixelOf(item, 0, 0);

        // Point (160, 40) is the trim button and (190, 40) the effect button. Each gets the full
        // move, down, up and click sequence.
        foreach (int x in new[] { 160, 190 })
        {
            foreach (string handler in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                Ui.Mouse(item, handler, x, 40);
            Assert.Equal(clips[1], x == 160 ? trimmed : effected);
            // After the trim click the effect event has not fired yet; after the effect click it
            // reports the same clip.
            Assert.Equal(x == 160 ? null : clips[1], effected);
        }
        form.Close();
    }

    [Fact]
    public void C8_SideBar_KeepsOneGroupOpenAndLaysOutItsTiles()
    {
        var tiles = Enumerable.Range(0, 5).Select(i => new CustomSideBarSubItem { Size = new Size(60, 40) }).ToList();
        var groups = new[]
        {
            new CustomSideBarItem(1, "g1", "Group 1", 3, tiles, true),
            new CustomSideBarItem(2, "g2", "Group 2", 3, new List<CustomSideBarSubItem>(), false),
            new CustomSideBarItem(3, "g3", "Group 3", 3, new List<CustomSideBarSubItem>(), false)
        };
        var bar = new CustomSideBar();
        Form form = Ui.Show(bar);
        bar.AddSideBarItem(groups);
        // The open group gets the panel's height minus two 20-pixel headers for the closed groups
        // and 2 more pixels.
        int height = bar.Controls.Find("PanelSideBarItem", true)[0].Height - 2 * 20 - 2;

        // Only the group built as expanded is open. It sits at the top with that height, and the
        // closed headers, each 20 pixels high, stack below it.
        Assert.Equal(new[] { true, false, false }, groups.Select(g => g.IsExpand));
        Assert.Equal(new[] { 0, height, height + 20 }, groups.Select(g => g.Top));
        Assert.Equal(new[] { height, 20, 20 }, groups.Select(g => g.Height));
        // Opening the second group closes the first, so only one group is open at a time.
        groups[1].IsExpand = true;
        Assert.Equal(new[] { false, true, false }, groups.Select(g => g.IsExpand));
        Assert.Equal(new[] { 0, 20, 20 + height }, groups.Select(g => g.Top));
        Assert.Equal(new[] { 20, height }, groups.Take(2).Select(g => g.Height));

        groups[0].AddSubItem();
        // The fifth tile is expected 64 pixels right of and 44 below the group's origin, one 60 by
        // 40 tile plus 4 pixels in each direction.
        Assert.Equal(new Point(64, 44), tiles[4].Location);
        Assert.Same(groups[0], tiles[4].SideBarItem);
        var stacked = new[] { new CustomSideBarSubItem { Size = new Size(60, 40) }, new CustomSideBarSubItem { Size = new Size(60, 40) } };
        // AddGroup stacks tiles vertically. When the first tile shrinks to 30 pixels, the second
        // moves up to Top 30.
        groups[2].AddGroup(stacked[0]);
        groups[2].AddGroup(stacked[1]);
        stacked[0].Height = 30;
        Assert.Equal(new[] { 0, 30 }, stacked.Select(t => t.Top));
        // The headers draw the Frm, Down_bt1 and Up_bt1 resources.
        Ui.PixelOf(groups[0], 0, 0);
        Ui.PixelOf(groups[1], 0, 0);
        form.Close();
    }

    [Fact]
    public void C9_RadioButton_PaintsTheImageOfItsState()
    {
        var radio = new NewRadioButton
        {
            Size = new Size(100, 24),
            checkRadioBtn = new ControlImageA { Normal = Ui.Plain(Color.Red, 16, 16), MouseOn = Ui.Plain(Color.Pink, 16, 16), MouseDown = Ui.Plain(Color.Pink, 16, 16), Disabled = Ui.Plain(Color.Gray, 16, 16) },
            UnCheckRadioBtn = new ControlImageB { Normal = Ui.Plain(Color.Blue, 16, 16), MouseOn = Ui.Plain(Color.Cyan, 16, 16), MouseDown = Ui.Plain(Color.Cyan, 16, 16), Disabled = Ui.Plain(Color.Black, 16, 16) }
        };
        Form form = Ui.Show(radio);

        // Point (8, 12) lies in the 16-pixel image. Unchecked shows blue, checked shows red, and
        // disabled while checked shows gray.
        Assert.Equal(Color.Blue.ToArgb(), Ui.PixelOf(radio, 8, 12).ToArgb());
        radio.Checked = true;
        Assert.Equal(Color.Red.ToArgb(), Ui.PixelOf(radio, 8, 12).ToArgb());
        radio.Enabled = false;
        Assert.Equal(Color.Gray.ToArgb(), Ui.PixelOf(radio, 8, 12).ToArgb());
        form.Close();

        // The text is drawn right of the image; an image that is not set is left out.
        radio = new NewRadioButton { Size = new Size(100, 24), Text = "Burn", UnCheckRadioBtn = new ControlImageB(), checkRadioBtn = new ControlImageA { Normal = Ui.Plain(Color.Red, 16, 16) } };
        form = Ui.Show(radio);
        using (var shot = new Bitmap(100, 24))
        {
            radio.DrawToBitmap(shot, new Rectangle(0, 0, 100, 24));
            // A dark pixel in columns 21 to 60 shows that the text was drawn right of the 16-pixel
            // image.
            Assert.Contains(Enumerable.Range(21, 40).SelectMany(x => Enumerable.Range(0, 24).Select(y => shot.GetPixel(x, y))), p => p.R + p.G + p.B < 150);
        }
        Ui.Mouse(radio, "OnMouseEnter", 8, 12);
        radio.Checked = true;
        // When hovered and checked, this set has no MouseOn image, so the background shows
        // through.
        Assert.Equal(radio.BackColor.ToArgb(), Ui.PixelOf(radio, 8, 12).ToArgb());
        // With the image sets set to null, the hover, leave and disabled steps that follow are
        // only expected to finish.
        radio.checkRadioBtn = null;
        Ui.PixelOf(radio, 8, 12);
        Ui.Mouse(radio, "OnMouseLeave", 8, 12);
        Ui.PixelOf(radio, 8, 12);
        radio.Checked = false;
        radio.UnCheckRadioBtn = null;
        Ui.Mouse(radio, "OnMouseEnter", 8, 12);
        Ui.PixelOf(radio, 8, 12);
        radio.Enabled = false;
        Assert.Equal(radio.BackColor.ToArgb(), Ui.PixelOf(radio, 8, 12).ToArgb());
        form.Close();
    }

    [Fact]
    public void C10_DoubleBufferedPanel_PaintsThroughABuffer()
    {
        var panel = new DoubleBufferedPanel();
        MethodInfo getStyle = typeof(Control).GetMethod("GetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
        // GetStyle is protected, so it is called through reflection; both style flags must be set.
        Assert.True((bool)getStyle.Invoke(panel, new object[] { ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint }));
    }

    [Fact]
    public void C11_MediaItem_CoversTheWholeClipAndKeepsItsValuesInRange()
    {
        // A duration of 90,000,000 microseconds is 90 seconds, and the item starts out covering
        // all of it.
        MediaItem item = MediaItem.CreateMediaItem("clip.mp4", Media.Info(90000000, "Stereo"));
        Assert.Equal(new long[] { 0, 90000000 }, new[] { item.MediaStartPos, item.MediaEndPos });
        Assert.Equal(new[] { 1920, 1080, 0, 0, 0 }, new[] { item.CropW, item.CropH, item.VideoDisable, item.AudioDisable, item.AudioStreamIndex });
        // Cbsize holds the struct's marshalled size.
        Assert.Equal(Marshal.SizeOf(typeof(MediaItem)), item.Cbsize);
        Assert.Equal(new[] { 720, 405, 480, 270, 128 }, new[] { item.WaterMarkInfo.water_X, item.WaterMarkInfo.water_Y, item.WaterMarkInfo.water_W, item.WaterMarkInfo.water_H, item.WaterMarkInfo.transparency });
        Assert.Equal(-21, item.PEffectArgs_3D.arg1);
        Assert.Equal(1f, item.Volume);

        item.Volume = 2f;
        Assert.Equal(2f, item.Volume);
        item.Volume = 0.5f;
        Assert.Equal(0.5f, item.Volume);
        // Saturation and brightness are clamped to 200 and -200, while a contrast of 50 is kept as
        // it is.
        item.Satruation = 500;
        item.Brightness = -500;
        item.Contrast = 50;
        Assert.Equal(new[] { 200, -200, 50 }, new[] { item.Satruation, item.Brightness, item.Contrast });
        item.FadeIn_length = 3;
        item.FadeOut_length = 2;
        Assert.Equal(new[] { 3, 2 }, new[] { item.FadeIn_length, item.FadeOut_length });

        // MediaItem is a struct, so copy is a separate value. == compares contents, so changing
        // CropX on the copy makes the two unequal.
        MediaItem copy = item;
        Assert.True(copy == item);
        copy.CropX = 1;
        Assert.True(copy != item);
        Assert.Equal("Wrong parameter quantity.", ffPlayer.GetErrorString(ffPlayer.ResultCode.RENDER_MEDIAITEM_COUNT));
        // RENDER_OK has an empty message.
        Assert.Equal("", ffPlayer.GetErrorString(ffPlayer.ResultCode.RENDER_OK));
    }

    [Fact]
    public void C12_SeekBar_ReportsTheValueWhereADragEnds()
    {
        var bar = new PlayProgressBar { Size = new Size(100, 10), MaxValue = 1000000 };
        Form form = Ui.Show(bar);
        long dropped = -1;
        bar.DragValueChanged += (s, e) => dropped = e.NewValue;

        Ui.Mouse(bar, "OnMouseDown", 10, 5);
        Ui.Mouse(bar, "OnMouseMove", 80, 5);
        // Only the release point counts: ValueAt(50) = 1,000,000 * 50 / 100 = 500,000.
        Ui.Mouse(bar, "OnMouseUp", 50, 5);
        Assert.Equal(500000, dropped);
        Assert.Equal(500000, bar.Value);
        // The played part now fills up to pixel 50, so pixel 25 is ForeColor and pixel 75 is not.
        Assert.Equal(bar.ForeColor.ToArgb(), Ui.PixelOf(bar, 25, 5).ToArgb());
        Assert.NotEqual(bar.ForeColor.ToArgb(), Ui.PixelOf(bar, 75, 5).ToArgb());
        // Setting Value beyond MaxValue clamps it to MaxValue.
        bar.Value = 5000000;
        Assert.Equal(1000000, bar.Value);

        bar.Enabled = false;
        dropped = -1;
        // While the bar is disabled, OnMouseDown returns before dragging starts, so OnMouseUp
        // raises no event.
        Ui.Mouse(bar, "OnMouseDown", 10, 5);
        Ui.Mouse(bar, "OnMouseUp", 10, 5);
        Assert.Equal(-1, dropped);
        form.Close();
    }
}
