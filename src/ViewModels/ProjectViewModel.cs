using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;

using Organizer.Commands;
using Avalon.Windows.Dialogs;

namespace Organizer.ViewModels
{
    /// <summary>
    /// An Organizer project: the folder of images to sort and the sort folders, kept in a project
    /// file (.opf).
    /// </summary>
    public class ProjectViewModel : ViewModelBase
    {
        #region Commands

        #region AddFolderCommand
        private ICommand addFolderCommand;

        /// <summary>
        /// Provides the command associated with the add folder button.
        /// </summary>
        public ICommand AddFolderCommand
        {
            get
            {
                if (addFolderCommand == null)
                {
                    addFolderCommand = new DelegateCommand(AddFolder);
                }

                return addFolderCommand;
            }
        }
        #endregion

        #region DropCommand
        private ICommand dropCommand;

        /// <summary>
        /// Provides the command associated with an image dropped on the sort folders.
        /// </summary>
        public ICommand DropCommand
        {
            get
            {
                if (dropCommand == null)
                {
                    dropCommand = new RelayCommand<DragEventArgs>(Drop);
                }

                return dropCommand;
            }
        }
        #endregion

        #endregion

        #region Properties
        private string imageFolderName;
        /// <summary>
        /// The folder of images to sort.
        /// </summary>
        public string ImageFolderName { get { return imageFolderName; } set { imageFolderName = value; } }

        private ObservableCollection<string> sortFolders = new ObservableCollection<string>();
        /// <summary>
        /// The sort folders' paths in key order: the key at position i of "0123456789ABC...Z"
        /// moves the shown image into SortFolders[i].
        /// </summary>
        public ObservableCollection<string> SortFolders { get { return sortFolders; } }

        private bool isDirty;
        /// <summary>
        /// True while the project has changes that are not saved.
        /// </summary>
        public bool IsDirty { get { return isDirty; } set { isDirty = value; } }

        private SortFolder target;
        /// <summary>
        /// The sort folder that an image was dropped on, or null.
        /// </summary>
        public SortFolder Target { get { return target; } set { target = value; } }
        #endregion

        #region Methods
        /// <summary>
        /// Lets the user choose a folder and adds it to the end of SortFolders, so that it gets the
        /// next free key.
        /// </summary>
        private void AddFolder()
        {
            var folderBrowserDialog = new FolderBrowserDialog()
            {
                BrowseFiles = false
            };
            if (folderBrowserDialog.ShowDialog() == true)
            {
                SortFolders.Add(folderBrowserDialog.SelectedPath);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Runs while MainViewModel's DoDragDrop runs. Sets Target to the sort folder dropped on,
        /// the path that is the DataContext of the element under the drop, or to null where the
        /// drop is on no folder. The Move effect is left as it is, so DoDragDrop returns it.
        /// </summary>
        private void Drop(DragEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            string path = element != null ? element.DataContext as string : null;
            Target = path != null ? new SortFolder(path) : null;
        }

        /// <summary>
        /// Writes the project file: the image folder, then the sort folders in order.
        /// </summary>
        public void Save(string fileName)
        {
            XElement project = new XElement("OrganizerProject",
                new XElement("ImageFolder", ImageFolderName));
            foreach (string folder in SortFolders)
            {
                project.Add(new XElement("SortFolder", folder));
            }

            project.Save(fileName);
            IsDirty = false;
        }

        /// <summary>
        /// Reads a project file written by Save, replacing the image folder and the sort folders.
        /// Throws where the file is not an Organizer project.
        /// </summary>
        public void Load(string fileName)
        {
            XElement project = XElement.Load(fileName);
            if (project.Name != "OrganizerProject")
            {
                throw new InvalidDataException(fileName + " is not an Organizer project.");
            }

            ImageFolderName = (string)project.Element("ImageFolder");
            SortFolders.Clear();
            foreach (XElement folder in project.Elements("SortFolder"))
            {
                SortFolders.Add(folder.Value);
            }

            IsDirty = false;
        }
        #endregion
    }
}
