using SystemInterface.IO;

namespace taldario.PDFCreator.Utilities.IO
{
    public class UniqueDirectory
    {
        private readonly IDirectory _directory;
        private readonly IFile _file;

        public UniqueDirectory(IDirectory directory, IFile file)
        {
            _directory = directory;
            _file = file;
        }

        /// <summary>
        /// The path itself when neither a folder nor a file has it, else the first free one of
        /// path_2, path_3, ...
        /// </summary>
        public string MakeUniqueDirectory(string path)
        {
            var uniquePath = path;
            for (var i = 2; _directory.Exists(uniquePath) || _file.Exists(uniquePath); i++)
                uniquePath = path + "_" + i;
            return uniquePath;
        }
    }
}
