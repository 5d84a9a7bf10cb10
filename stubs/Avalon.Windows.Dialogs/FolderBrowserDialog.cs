// Stand-in for the folder dialog of the Avalon.Windows library, which no package registry serves:
// only the members that Organizer calls, handing the choice of folder on to the folder dialog of
// System.Windows.Forms.
using System.Windows.Forms;

namespace Avalon.Windows.Dialogs
{
    /// <summary>
    /// Lets the user choose a folder.
    /// </summary>
    public class FolderBrowserDialog
    {
        private bool browseFiles;
        /// <summary>
        /// Whether files are listed beside the folders. The Windows Forms dialog lists folders
        /// alone, which is what every caller asks for.
        /// </summary>
        public bool BrowseFiles { get { return browseFiles; } set { browseFiles = value; } }

        private string selectedPath;
        /// <summary>
        /// The folder that the user chose.
        /// </summary>
        public string SelectedPath { get { return selectedPath; } }

        /// <summary>
        /// Shows the dialog. Returns true, with SelectedPath set, when the user chose a folder,
        /// else false.
        /// </summary>
        public bool? ShowDialog()
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                selectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
