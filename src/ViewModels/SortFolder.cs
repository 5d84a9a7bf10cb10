using System.IO;

namespace Organizer.ViewModels
{
    /// <summary>
    /// One of the project's sort folders, as a drop target for an image.
    /// </summary>
    public class SortFolder
    {
        private DirectoryInfo directoryInfo;

        public SortFolder(string path)
        {
            directoryInfo = new DirectoryInfo(path);
        }

        public DirectoryInfo DirectoryInfo { get { return directoryInfo; } }
    }
}
