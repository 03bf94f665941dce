// Stand-in for the BurnCD disc-recorder library, a Windows component that can't be had here.
// It has one recorder, drive "E:", whose disc is a folder: the BURNCD_DISC environment variable,
// or "burncd-disc" under the temp folder (the RecLib stand-in in stubs/native reads the same
// setting). Burning copies the media folders' trees onto that folder under the volume name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BurnCD
{
    public enum MediaType
    {
        BURN_MEDIA_DYNAMIC
    }

    public interface IBurnMedia
    {
        string Path { get; set; }
        MediaType Type { get; set; }
    }

    public interface IRecorder
    {
        IBurnMedia AddMediaFile();
        void SetUpdate(Action<object, object> update);
        bool Burn(string volumeName);
        void StopBurn();
    }

    public abstract class IBurnCD
    {
        public static IBurnCD CreateInstance()
        {
            return new FolderBurnCD();
        }

        public abstract List<String> GetRecorderList();

        /// <summary>
        /// Null for a letter that is not in GetRecorderList.
        /// </summary>
        public abstract IRecorder GetRecorder(string letter);
    }

    class FolderBurnCD : IBurnCD
    {
        const string Letter = "E:";

        public override List<String> GetRecorderList()
        {
            return new List<String> { Letter };
        }

        public override IRecorder GetRecorder(string letter)
        {
            return letter == Letter ? new FolderRecorder() : null;
        }
    }

    class BurnMedia : IBurnMedia
    {
        public string Path { get; set; }
        public MediaType Type { get; set; }
    }

    class FolderRecorder : IRecorder
    {
        readonly List<IBurnMedia> media = new List<IBurnMedia>();
        Action<object, object> update;
        volatile bool stopped = false;

        static string DiscFolder
        {
            get { return Environment.GetEnvironmentVariable("BURNCD_DISC") ?? Path.Combine(Path.GetTempPath(), "burncd-disc"); }
        }

        public IBurnMedia AddMediaFile()
        {
            BurnMedia item = new BurnMedia();
            media.Add(item);
            return item;
        }

        public void SetUpdate(Action<object, object> update)
        {
            this.update = update;
        }

        public void StopBurn()
        {
            stopped = true;
        }

        /// <summary>
        /// Calls the update with the bytes copied so far and the total after each file. False for
        /// a missing media folder, or once StopBurn was called.
        /// </summary>
        public bool Burn(string volumeName)
        {
            if (media.Any(m => !Directory.Exists(m.Path))) return false;
            var files = media.SelectMany(m => Directory.GetFiles(m.Path, "*", SearchOption.AllDirectories)
                .Select(f => new { Root = Path.GetFullPath(m.Path), File = Path.GetFullPath(f) })).ToList();
            long total = files.Sum(f => new FileInfo(f.File).Length), done = 0;
            string target = Path.Combine(DiscFolder, volumeName);
            Directory.CreateDirectory(target);
            foreach (var f in files)
            {
                if (stopped) return false;
                string dest = Path.Combine(target, f.File.Substring(f.Root.Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(f.File, dest, true);
                done += new FileInfo(f.File).Length;
                if (update != null) update(done, total);
            }
            return !stopped;
        }
    }
}
