// Stand-in for Java.Util.Zip.ZipInputStream and ZipEntry (Mono.Android): reads a zip archive entry by entry,
// through System.IO.Compression.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Java.IO;

namespace Java.Util.Zip
{
    public class ZipInputStream : InputStream
    {
        private readonly ZipArchive _archive;
        private readonly IEnumerator<ZipArchiveEntry> _entries;
        private Stream _entry;

        public ZipInputStream(Stream @in)
        {
            _archive = new ZipArchive(@in, ZipArchiveMode.Read);
            _entries = _archive.Entries.GetEnumerator();
        }

        /// <summary>Moves to the next entry (closing the current one); null after the last.</summary>
        public ZipEntry NextEntry
        {
            get
            {
                CloseEntry();
                if (!_entries.MoveNext())
                    return null;
                _entry = _entries.Current.Open();
                return new ZipEntry(_entries.Current.FullName);
            }
        }

        /// <summary>Reads from the current entry; -1 at its end.</summary>
        public override int Read(byte[] b) => _entry == null ? -1 : FileInputStream.End(_entry.Read(b, 0, b.Length), b);

        public void CloseEntry()
        {
            _entry?.Dispose();
            _entry = null;
        }

        public override void Close()
        {
            CloseEntry();
            _archive.Dispose();
        }
    }

    public class ZipEntry : Java.Lang.Object
    {
        public ZipEntry(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
