// Stand-in for Plugin.FilePicker (Xam.Plugin.FilePicker): CrossFilePicker.Current.PickFile() lets the
// person choose a file and hands back its path, name and bytes. On a phone the plug-in opens Android's
// document picker; here the host program is asked through FilePickerImplementation.PathAnswer.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker.Abstractions
{
    public interface IFilePicker
    {
        /// <summary>The file chosen, or null when the person cancels.</summary>
        Task<FileData> PickFile();
    }

    public class FileData
    {
        internal FileData(string filePath, string fileName, byte[] dataArray)
        {
            FilePath = filePath;
            FileName = fileName;
            DataArray = dataArray;
        }

        public string FilePath { get; }

        public string FileName { get; }

        /// <summary>The file's contents.</summary>
        public byte[] DataArray { get; }
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new FilePickerImplementation();
    }

    public class FilePickerImplementation : IFilePicker
    {
        /// <summary>The host program's side of the picker: called for each pick, it returns (when the person
        /// has chosen) the path of the file, or null to cancel. Unset, every pick is cancelled.</summary>
        public static Func<Task<string>> PathAnswer { get; set; }

        /// <summary>Asks the host for a file and reads it; a path of no file throws FileNotFoundException.</summary>
        public async Task<FileData> PickFile()
        {
            Func<Task<string>> ask = PathAnswer;
            string path = ask == null ? null : await ask();
            if (path == null)
                return null;
            path = Path.GetFullPath(path);
            return new FileData(path, Path.GetFileName(path), File.ReadAllBytes(path));
        }
    }
}
