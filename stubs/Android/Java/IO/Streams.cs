// Stand-in for Java.IO's byte streams and their exceptions (Mono.Android): files read and written through
// .NET file streams; Read gives -1 at the end, as Java's does.
using System.IO;

namespace Java.IO
{
    public abstract class InputStream : Java.Lang.Object
    {
        public abstract int Read(byte[] b);

        public virtual void Close()
        {
        }

        protected override void Dispose(bool disposing) => Close();
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(byte[] b, int off, int len);

        public virtual void Close()
        {
        }

        protected override void Dispose(bool disposing) => Close();
    }

    public class FileInputStream : InputStream
    {
        private readonly Stream _stream;

        public FileInputStream(string name)
        {
            if (!System.IO.File.Exists(name))
                throw new FileNotFoundException(name + " (No such file or directory)");
            _stream = new FileStream(name, FileMode.Open, FileAccess.Read);
        }

        public override int Read(byte[] b) => End(_stream.Read(b, 0, b.Length), b);

        public override void Close() => _stream.Dispose();

        internal static int End(int read, byte[] b) => read == 0 && b.Length > 0 ? -1 : read;
    }

    public class FileOutputStream : OutputStream
    {
        private readonly Stream _stream;

        public FileOutputStream(string name)
        {
            // Failures to open come out as .NET exceptions here. Java's FileOutputStream throws
            // Java.IO.FileNotFoundException when the file cannot be created or opened.
            _stream = new FileStream(name, FileMode.Create, FileAccess.Write);
        }

        public FileOutputStream(FileDescriptor fdObj) : this(fdObj.Path)
        {
        }

        public override void Write(byte[] b, int off, int len) => _stream.Write(b, off, len);

        public override void Close() => _stream.Dispose();
    }

    /// <summary>An open file handed over by the system (e.g. a print job's output); here its path.</summary>
    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }

    public class IOException : Java.Lang.Throwable
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
