// Stand-in for Java.IO.File (Mono.Android): a path in the phone's file system (the stand-in phone's folders).
using System;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private static readonly Random RandomNames = new Random();
        private readonly string _path;

        public File(string pathname)
        {
            _path = pathname;
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent._path, child))
        {
        }

        public string AbsolutePath => System.IO.Path.GetFullPath(_path);

        public string Name => System.IO.Path.GetFileName(_path);

        public bool Exists() => System.IO.File.Exists(_path) || System.IO.Directory.Exists(_path);

        /// <summary>Makes the folder; false when it exists or its parent does not.</summary>
        public bool Mkdir()
        {
            if (Exists() || !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(AbsolutePath)))
                return false;
            System.IO.Directory.CreateDirectory(_path);
            return true;
        }

        public long Length() => System.IO.File.Exists(_path) ? new System.IO.FileInfo(_path).Length : 0;

        /// <summary>Makes a new empty file named prefix + a random number + suffix in the folder.</summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            while (true)
            {
                var file = new File(directory, prefix + (uint)RandomNames.Next() + (suffix ?? ".tmp"));
                if (file.Exists())
                    continue;
                System.IO.File.Create(file._path).Dispose();
                return file;
            }
        }

        public override string ToString() => _path;
    }
}
