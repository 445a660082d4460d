// Stand-in for Java.IO of Mono.Android (File, FileOutputStream, OutputStream and the IO exceptions):
// real file operations on System.IO.
using System;
using System.IO;
using Android.Runtime;

namespace Java.IO
{
    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname ?? throw new ArgumentNullException(nameof(pathname));
        }

        /// <summary>
        /// Path.Combine returns the child alone when it is rooted, so File(p, "/b") gives "/b"
        /// here, unlike Java, which puts a rooted child under the parent.
        /// </summary>
        public File(File parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent.Path, child)) { }

        public File(string parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent, child)) { }

        public string Path { get; }

        /// <summary>
        /// Path.GetFullPath also resolves . and .. segments, which Java's getAbsolutePath keeps as
        /// written.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        /// <summary>Deletes a file or an empty folder.</summary>
        public bool Delete()
        {
            if (System.IO.File.Exists(Path))
                System.IO.File.Delete(Path);
            else if (Directory.Exists(Path) && Directory.GetFileSystemEntries(Path).Length == 0)
                Directory.Delete(Path);
            else
                return false;
            return true;
        }

        /// <summary>Makes an empty file; false if it exists, IOException if its folder is missing.</summary>
        public bool CreateNewFile()
        {
            if (Exists())
                return false;
            string parent = System.IO.Path.GetDirectoryName(AbsolutePath);
            if (parent != null && !Directory.Exists(parent))
                throw new IOException("No such file or directory");
            System.IO.File.Create(Path).Dispose();
            return true;
        }

        public bool Mkdirs()
        {
            if (Exists())
                return false;
            Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString() => Path;
    }

    [Register("java/io/OutputStream", DoNotGenerateAcw = true)]
    public abstract class OutputStream : Java.Lang.Object
    {
        public virtual void Write(byte[] buffer) => Write(buffer, 0, buffer.Length);

        public abstract void Write(byte[] buffer, int offset, int count);

        public virtual void Flush() { }

        public virtual void Close() { }
    }

    [Register("java/io/FileOutputStream", DoNotGenerateAcw = true)]
    public class FileOutputStream : OutputStream
    {
        private readonly FileStream stream;

        public FileOutputStream(File file)
        {
            try
            {
                stream = new FileStream(file.Path, FileMode.Create, FileAccess.Write);
            }
            catch (System.IO.IOException e)
            {
                throw new FileNotFoundException(file.Path + ": " + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new FileNotFoundException(file.Path + ": " + e.Message);
            }
        }

        public FileOutputStream(string name) : this(new File(name)) { }

        public override void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);

        public override void Flush() => stream.Flush();

        public override void Close() => stream.Dispose();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                stream.Dispose();
        }
    }

    [Register("java/io/IOException", DoNotGenerateAcw = true)]
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    [Register("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
