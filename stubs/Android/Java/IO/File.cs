// Part of the Android stand-in: Java.IO.File and FileDescriptor over the real file system.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child)) { }

        public static string Separator => "/";
        public virtual string Path { get; }
        public virtual string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public virtual bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);

        /// <summary>
        /// Java's mkdirs returns false when creation fails; Directory.CreateDirectory throws
        /// instead.
        /// </summary>
        public virtual bool Mkdirs() => !Exists() && System.IO.Directory.CreateDirectory(Path).Exists;
    }

    public class FileDescriptor : Java.Lang.Object
    {
        internal readonly string Path;

        internal FileDescriptor(string path) { Path = path; }
    }
}
