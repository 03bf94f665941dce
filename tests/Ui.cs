using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CustControls;
using daltavik.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: plain images, a shown form, a clip list as a host sets it up, clip files,
/// and the protected mouse handlers that Mono's WinForms only calls from real X input.
/// </summary>
static class Ui
{
    public static readonly Color Normal = Color.FromArgb(10, 200, 10), Hover = Color.FromArgb(200, 200, 10), Selected = Color.FromArgb(10, 10, 200);

    public static Bitmap Plain(Color color, int width = 20, int height = 20)
    {
        var bitmap = new Bitmap(width, height);
        using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
        return bitmap;
    }

    public static Form Show(params Control[] controls)
    {
        var form = new Form { ClientSize = new Size(500, 450) };
        form.Controls.AddRange(controls);
        form.Show();
        Pump();
        return form;
    }

    public static void Pump()
    {
        for (int i = 0; i < 10; i++) Application.DoEvents();
    }

    public static CustomMenu Menu()
    {
        Func<ControlImage> images = () => new ControlImage { Default = Plain(Normal, 211, 54), MouseEnter = Plain(Hover, 211, 54), MouseDown = Plain(Selected, 211, 54) };
        return new CustomMenu
        {
            ItemImagesA = images(), ItemImagesB = images(), CutButtonImages = images(),
            EffectButtonImages = images(), AudioStreamButtonImages = images()
        };
    }

    public static string TempFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// A clip of size bytes; the video engine stand-in reads 10,000 bytes as one second.
    /// </summary>
    public static string Clip(string folder, string name, int size)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllBytes(path, new byte[size]);
        return path;
    }

    public static string Thumbnail(string folder, string name, Color color)
    {
        string path = Path.Combine(folder, name);
        Plain(color, 120, 90).Save(path, ImageFormat.Bmp);
        return path;
    }

    /// <summary>
    /// A list of clips a.mp4, b.mp4, ... of 61, 62, ... seconds, on a shown form.
    /// </summary>
    public static CustomMenu MenuWithClips(int count, out Form form, out string[] clips)
    {
        string folder = TempFolder();
        CustomMenu menu = Menu();
        form = Show(menu);
        clips = new string[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = Clip(folder, (char)('a' + i) + ".mp4", 100);
            menu.AddRange(clips[i], Thumbnail(folder, i + ".bmp", Color.Red), 61 + i);
        }
        Pump();
        return menu;
    }

    public static void Mouse(Control control, string handler, int x, int y, MouseButtons button = MouseButtons.Left)
    {
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static Color PixelOf(Control control, int x, int y)
    {
        using (var bitmap = new Bitmap(control.Width, control.Height))
        {
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap.GetPixel(x, y);
        }
    }
}

static class Media
{
    /// <summary>
    /// Decoder info of a 1920x1080 video clip with the named audio streams, the last one the
    /// default.
    /// </summary>
    public static daltavik.Controls.DECODER_INFO Info(long durationUs, params string[] streams)
    {
        var info = new daltavik.Controls.DECODER_INFO
        {
            m_Duration = durationUs, m_Width = 1920, m_Height = 1080, m_bVideoStream = 1,
            m_AudioStreamCount = streams.Length, m_defaultAudioStream = streams.Length - 1,
            m_AudioStreamInfo = new daltavik.Controls.AudioStremInfo[99]
        };
        for (int i = 0; i < streams.Length; i++)
        {
            info.m_AudioStreamInfo[i].m_audioStreamName = streams[i];
            info.m_AudioStreamInfo[i].m_bAudioStream = 1;
        }
        return info;
    }
}
