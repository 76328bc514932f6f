// Stand-in for the SystemWrapper package's file system wrappers (SystemInterface.IO,
// SystemWrapper.IO), which no registry serves here. Each member hands on to the System.IO member
// of the same name; only the members that the project calls are here.
namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
    }

    public interface IDirectory
    {
        bool Exists(string path);
    }

    public interface IPath
    {
    }
}

namespace SystemWrapper.IO
{
    using SystemInterface.IO;

    public class FileWrap : IFile
    {
        public bool Exists(string path) => System.IO.File.Exists(path);
    }

    public class DirectoryWrap : IDirectory
    {
        public bool Exists(string path) => System.IO.Directory.Exists(path);
    }

    public class PathWrap : IPath
    {
    }
}
