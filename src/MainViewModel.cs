/*
 * View model for a WPF window that pages through the image files of one folder and sorts them by
 * moving each file into another folder. A ProjectViewModel supplies the image folder, the list of
 * sort folders, a drop target and a dirty flag. Open, Browse and LoadImageList fill ImageList, and
 * LoadImage turns the entry at currentImageIndex into the shown BitmapImage, dropping files that
 * fail to decode. Digit and letter keys, or a drag that ends with projectVM.Target set, hand the
 * shown file to MoveFile, which moves it, removes it from ImageList and shows the next one. Mouse
 * and arrow-key handlers zoom and pan the Image control through the ScaleTransform and
 * TranslateTransform in its RenderTransform group, and window geometry is read from
 * UserPreferences at construction and written back on Exit or Closing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Timers;

using Organizer.Commands;
using Organizer.Services;
using Avalon.Windows.Dialogs;

namespace Organizer.ViewModels
{
    /// <summary>
    /// Property setters in this class raise no change notice themselves; each method that changes a
    /// bound value calls OnPropertyChanged with its name afterwards, so any new assignment needs
    /// its own call to reach the view.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region constructor
        /// <summary>
        /// Reads the saved window geometry once. The window properties have plain setters, so the
        /// five OnPropertyChanged calls that follow are what push the restored values to the bound
        /// window.
        /// </summary>
        public MainViewModel()
        {
            WindowName = "Organizer";
            CurrentImageName = "Image Title";

            //Retrieve User Preferences
            UserPreferences current = new UserPreferences();
            this.WindowHeight = current.WindowHeight;
            this.WindowWidth = current.WindowWidth;
            this.WindowTop = current.WindowTop;
            this.WindowLeft = current.WindowLeft;
            this.WindowState = current.WindowState;

            OnPropertyChanged("WindowHeight");
            OnPropertyChanged("WindowWidth");
            OnPropertyChanged("WindowTop");
            OnPropertyChanged("WindowLeft");
            OnPropertyChanged("WindowState");
        }


        #endregion

        #region Commands

        #region ExitCommand
        /// <summary>
        /// Each command below is built on first read and then cached, so every binding to the same
        /// property gets one shared instance. DelegateCommand wraps the parameterless handlers; the
        /// RelayCommand ones pass the event args on to a handler.
        /// </summary>
        private DelegateCommand exitCommand;

        /// <summary>
        /// Provides the command associated with the exit button.
        /// </summary>
        public ICommand ExitCommand
        {
            get
            {
                if (exitCommand == null)
                {
                    exitCommand = new DelegateCommand(Exit);
                }

                return exitCommand;
            }
        }
        #endregion

        #region ClosingCommand
        private DelegateCommand closingCommand;

        /// <summary>
        /// Provides the command associated with the window closing.
        /// </summary>
        public ICommand ClosingCommand
        {
            get
            {
                if (closingCommand == null)
                {
                    closingCommand = new DelegateCommand(Closing);
                }

                return closingCommand;
            }
        }
        #endregion

        #region SaveCommand
        private DelegateCommand saveCommand;

        /// <summary>
        /// Provides the command associated with the save button.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new DelegateCommand(Save);
                }

                return saveCommand;
            }
        }
        #endregion

        #region OpenCommand
        private DelegateCommand openCommand;

        /// <summary>
        /// Provides the command associated with the open button.
        /// </summary>
        public ICommand OpenCommand
        {
            get
            {
                if (openCommand == null)
                {
                    openCommand = new DelegateCommand(Open);
                }

                return openCommand;
            }
        }
        #endregion

        #region BrowseCommand
        private DelegateCommand browseCommand;

        /// <summary>
        /// Provides the command associated with the browse button.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                if (browseCommand == null)
                {
                    browseCommand = new DelegateCommand(Browse);
                }

                return browseCommand;
            }
        }
        #endregion

        #region NextImageCommand
        private DelegateCommand nextImageCommand;

        /// <summary>
        /// Provides the command associated with the next image button.
        /// </summary>
        public ICommand NextImageCommand
        {
            get
            {
                if (nextImageCommand == null)
                {
                    nextImageCommand = new DelegateCommand(NextImage);
                }

                return nextImageCommand;
            }
        }
        #endregion

        #region PreviousImageCommand
        private DelegateCommand previousImageCommand;

        /// <summary>
        /// Provides the command associated with the previous image button.
        /// </summary>
        public ICommand PreviousImageCommand
        {
            get
            {
                if (previousImageCommand == null)
                {
                    previousImageCommand = new DelegateCommand(PreviousImage);
                }

                return previousImageCommand;
            }
        }
        #endregion
        #region MouseMoveCommand
        private RelayCommand mouseMoveCommand;

        /// <summary>
        /// Provides the command associated with a mouse moving .
        /// </summary>
        public RelayCommand MouseMoveCommand
        {
            get
            {
                // The untyped RelayCommand casts its parameter to MouseEventArgs, so it must be
                // bound to a mouse event that passes its args.
                if (mouseMoveCommand == null)
                    return mouseMoveCommand = new RelayCommand(param => this.MouseMove((MouseEventArgs)param));
                else return mouseMoveCommand;
            }
            // Assigning a command replaces the handler; assigning null makes the next read build
            // the default command again. The other settable commands below work the same way.
            set
            {
                mouseMoveCommand = value;
            }
        }
        #endregion

        #region KeyDownCommand
        private ICommand keyDownCommand;

        /// <summary>
        /// Provides the command associated with a key press.
        /// </summary>
        public ICommand KeyDownCommand
        {
            get
            {
                if (keyDownCommand == null)
                    return keyDownCommand = new RelayCommand<KeyEventArgs>(this.KeyDown);
                else return keyDownCommand;
            }
            set
            {
                keyDownCommand = value;
            }
        }
        #endregion

        #region ImageKeyDownCommand
        private ICommand imageKeyDownCommand;

        /// <summary>
        /// Provides the command associated with a key press on the image.
        /// </summary>
        public ICommand ImageKeyDownCommand
        {
            get
            {
                if (imageKeyDownCommand == null)
                    return imageKeyDownCommand = new RelayCommand<KeyEventArgs>(this.ImageKeyDown);
                else return imageKeyDownCommand;
            }
            set
            {
                imageKeyDownCommand = value;
            }
        }
        #endregion

        #region PreviewKeyDownCommand
        private ICommand previewKeyDownCommand;

        /// <summary>
        /// Provides the command associated with a previewed key press.
        /// </summary>
        public ICommand PreviewKeyDownCommand
        {
            get
            {
                if (previewKeyDownCommand == null)
                    return previewKeyDownCommand = new RelayCommand<KeyEventArgs>(this.PreviewKeyDown);
                else return previewKeyDownCommand;
            }
            set
            {
                previewKeyDownCommand = value;
            }
        }
        #endregion

        #region MouseWheelCommand
        private ICommand mouseWheelCommand;

        /// <summary>
        /// Provides the command associated with the mouse wheel.
        /// </summary>
        public ICommand MouseWheelCommand
        {
            get
            {
                if (mouseWheelCommand == null)
                    return mouseWheelCommand = new RelayCommand<MouseWheelEventArgs>(this.MouseWheel);
                else return mouseWheelCommand;
            }
            set
            {
                mouseWheelCommand = value;
            }
        }
        #endregion

        #region MouseLeftButtonDownCommand
        private ICommand mouseLeftButtonDownCommand;

        /// <summary>
        /// Provides the command associated with the left mouse button going down.
        /// </summary>
        public ICommand MouseLeftButtonDownCommand
        {
            get
            {
                if (mouseLeftButtonDownCommand == null)
                    return mouseLeftButtonDownCommand = new RelayCommand<MouseEventArgs>(this.MouseLeftButtonDown);
                else return mouseLeftButtonDownCommand;
            }
            set
            {
                mouseLeftButtonDownCommand = value;
            }
        }
        #endregion

        #region MouseRightButtonDownCommand
        private ICommand mouseRightButtonDownCommand;

        /// <summary>
        /// Provides the command associated with the right mouse button going down.
        /// </summary>
        public ICommand MouseRightButtonDownCommand
        {
            get
            {
                if (mouseRightButtonDownCommand == null)
                    return mouseRightButtonDownCommand = new RelayCommand<MouseEventArgs>(this.MouseRightButtonDown);
                else return mouseRightButtonDownCommand;
            }
            set
            {
                mouseRightButtonDownCommand = value;
            }
        }
        #endregion

        #region MouseRightButtonUpCommand
        private ICommand mouseRightButtonUpCommand;

        /// <summary>
        /// Provides the command associated with the right mouse button going up.
        /// </summary>
        public ICommand MouseRightButtonUpCommand
        {
            get
            {
                if (mouseRightButtonUpCommand == null)
                    return mouseRightButtonUpCommand = new RelayCommand<MouseEventArgs>(this.MouseRightButtonUp);
                else return mouseRightButtonUpCommand;
            }
            set
            {
                mouseRightButtonUpCommand = value;
            }
        }
        #endregion

        #region SizeChangedCommand
        private ICommand sizeChangedCommand;

        /// <summary>
        /// Provides the command associated with the window size changing.
        /// </summary>
        public ICommand SizeChangedCommand
        {
            get
            {
                if (sizeChangedCommand == null)
                    return sizeChangedCommand = new RelayCommand<SizeChangedEventArgs>(this.SizeChanged);
                else return sizeChangedCommand;
            }
            set
            {
                sizeChangedCommand = value;
            }
        }

        #endregion

        #endregion

        #region Properties

        #region strings
        private string currentFileName;
        public string CurrentFileName { get { return currentFileName; } set { currentFileName = value; } }

        /// <summary>
        /// The folder whose images are listed. Open and Browse set and announce it, and
        /// LoadImageList keeps it equal to the project's ImageFolderName.
        /// </summary>
        private string currentFolderTB;
        public string CurrentFolderTB { get { return currentFolderTB; } set { currentFolderTB = value; } }

        private string windowName;
        public string WindowName { get { return windowName; } set { windowName = value; } }

        private string currentImageName;
        public string CurrentImageName { get { return currentImageName; } set { currentImageName = value; } }
        #endregion

        #region For Image Updating
        /// <summary>
        /// The project supplies ImageFolderName, the SortFolders list used by KeyDown, the Target
        /// read after a drag-and-drop, the IsDirty flag checked on Exit and Closing, and Save and
        /// Load of .opf files.
        /// </summary>
        private ProjectViewModel projectVM = new ProjectViewModel();
        public ProjectViewModel CurrentProject
        {
            get
            {
                return projectVM;
            }
            set
            {
                projectVM = value;

            }
        }

        /// <summary>
        /// The image files of the current folder, in the order GetFiles returned them.
        /// currentImageIndex points into this list, and LoadImage and MoveFile remove entries from
        /// it.
        /// </summary>
        ObservableCollection<FileInfo> ImageList = new ObservableCollection<FileInfo>();

        ObservableCollection<DirectoryInfo> FoldersList = new ObservableCollection<DirectoryInfo>();

        /// <summary>
        /// The bitmap on screen. KeyDown takes the file to move from its UriSource.LocalPath.
        /// </summary>
        private BitmapImage currentImage;
        public BitmapImage CurrentImage { get { return currentImage; } set { currentImage = value; } }

        /// <summary>
        /// The Image control last pressed with either mouse button. PreviewKeyDown zooms and resets
        /// this control, so until the first click the arrow keys only change images and Up and Down
        /// do nothing.
        /// </summary>
        private Image currentImageBox;
        public Image CurrentImageBox { get { return currentImageBox; } set { currentImageBox = value; } }




        /// <summary>
        /// Position in ImageList of the shown file. NextImage and PreviousImage wrap it around;
        /// when the list is empty it can be 0 or -1, and LoadImage then returns null.
        /// </summary>
        private int currentImageIndex = 0;
        /// <summary>
        /// A key's position in this string is the SortFolders index it selects: '0' to '9' give 0
        /// to 9, 'A' gives 10, 'K' gives 20 and 'Z' gives 35.
        /// </summary>
        string alphaIndex = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";


        #endregion

        #region for WIndow
        /// <summary>
        /// Height and width are updated by SizeChanged during a resize. All five window values are
        /// copied into UserPreferences on Exit and Closing.
        /// </summary>
        private double windowHeight;
        public double WindowHeight
        {
            set { windowHeight = value; }
            get { return windowHeight; }
        }

        private double windowWidth;
        public double WindowWidth
        {
            set { windowWidth = value; }
            get { return windowWidth; }
        }

        private double windowTop;
        public double WindowTop
        {
            set { windowTop = value; }
            get { return windowTop; }
        }


        private double windowLeft;
        public double WindowLeft
        {
            set { windowLeft = value; }
            get { return windowLeft; }
        }


        private WindowState windowState;
        public WindowState WindowState
        {
            set { windowState = value; }
            get { return windowState; }
        }


        #endregion






        #region for ImageResize
        /// <summary>
        /// Pan anchor: start is the mouse position within the image's parent Border when the right
        /// button went down, and origin is the translate offset at that moment. MouseMove uses both
        /// while the mouse is captured.
        /// </summary>
        Point start;
        Point origin;
        #endregion

        #endregion

        #region Methods
        //This is the method called by the button click.
        private void Exit()
        {
            // The save prompt appears only when a message box service is available. Choosing Yes
            // still opens Save's file dialog, and cancelling that dialog does not stop the exit.
            if (projectVM.IsDirty)
            {
                IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
                if (messageBoxService != null)
                {
                    MessageBoxResult result = messageBoxService.Show("Do you want to save your project?", "Project has Changed!", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                        Save();
                }
            }

            // Geometry is written before Shutdown, so the next constructor restores this size,
            // position and state.
            UserPreferences current = new UserPreferences();
            current.WindowHeight = this.WindowHeight;
            current.WindowWidth = this.WindowWidth;
            current.WindowTop = this.WindowTop;
            current.WindowLeft = this.WindowLeft;
            current.WindowState = this.WindowState;

            current.Save();

            Application.Current.Shutdown();
        }

        /// <summary>
        /// Same prompt and preference save as Exit, without calling Shutdown. Unlike Exit it checks
        /// projectVM for null before reading IsDirty.
        /// </summary>
        private void Closing()
        {
            if (projectVM != null)
            {
                if (projectVM.IsDirty)
                {
                    IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
                    if (messageBoxService != null)
                    {
                        MessageBoxResult result = messageBoxService.Show("Do you want to save your project?", "Project has Changed!", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                            Save();
                    }
                }
            }

            UserPreferences current = new UserPreferences();
            current.WindowHeight = this.WindowHeight;
            current.WindowWidth = this.WindowWidth;
            current.WindowTop = this.WindowTop;
            current.WindowLeft = this.WindowLeft;
            current.WindowState = this.WindowState;

            current.Save();
        }

        /// <summary>
        /// Copies the new size into the stored values. Example: dragging the width to 800 sets
        /// WidthChanged, so WindowWidth becomes 800 while WindowHeight keeps its value.
        /// </summary>
        private void SizeChanged(SizeChangedEventArgs e)
        {

            if (e.HeightChanged)
                this.WindowHeight = e.NewSize.Height;
            if (e.WidthChanged)
                this.WindowWidth = e.NewSize.Width;

                // When the event came from the Window itself, its Width and Height are assigned
                // the stored values only where they differ, so a matching size causes no further
                // assignment.
                Window window = e.OriginalSource as Window;
                if (window != null)
                {
                    if (window.Width != WindowWidth) window.Width = WindowWidth;
                    if (window.Height != WindowHeight) window.Height = WindowHeight;
                }
        
            OnPropertyChanged("WindowHeight");
            OnPropertyChanged("WindowWidth");
        }


        /// <summary>
        /// The file name comes only from the dialog. Cancelling returns without saving and without
        /// showing an error.
        /// </summary>
        private void Save()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = "ChangeMe"; // Default file name
            dlg.DefaultExt = ".opf"; // Default file extension
            dlg.Filter = "Organizer Project Files (.opf)|*.opf"; // Filter files by extension

            // Show save file dialog box
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                projectVM.Save(dlg.FileName);
            }
        }

        private void Open()
        {
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".opf"; // Default file extension
            dlg.Filter = "Organizer Project Files (.opf)|*.opf"; // Filter files by extension

            // Show open file dialog box
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                
                // An exception from Load, from reading the image folder, or from any step in
                // between is reported by the same single message.
                try
                {
                    projectVM.Load(dlg.FileName);

                    // The image folder is taken from the loaded project; LoadImageList then fills
                    // ImageList from it and shows the first image that decodes.
                    CurrentFolderTB = projectVM.ImageFolderName;
                    OnPropertyChanged("CurrentFolderTB");

                    LoadImageList(CurrentFolderTB);
                }
                catch
                {
                    IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
                    if (messageBoxService != null)
                    {
                        messageBoxService.Show("Error Loading File");
                    }
                }
            }


        }

        private void Browse()
        {
            var folderBrowserDialog = new FolderBrowserDialog()
            {
                BrowseFiles = false
            };
            bool? userClickedOK = folderBrowserDialog.ShowDialog();
            if (userClickedOK == true)
            {
                // Choosing a new image folder counts as a project change, so Exit and Closing will
                // offer to save it.
                projectVM.IsDirty = true;
                CurrentFolderTB = folderBrowserDialog.SelectedPath;
                OnPropertyChanged("CurrentFolderTB");
                LoadImageList(CurrentFolderTB);
            }
        }

        /// <summary>
        /// Moves forward with wrap-around. Example: with 5 images at index 4 the index becomes 5,
        /// which is past the last entry, so it wraps to 0. With an empty list the index ends at 0
        /// and LoadImage returns null.
        /// </summary>
        public void NextImage()
        {
            currentImageIndex++;
            if (currentImageIndex > ImageList.Count - 1)
                currentImageIndex = 0;

            CurrentImage = LoadImage();


            OnPropertyChanged("CurrentImage");

        }

        /// <summary>
        /// Moves back with wrap-around. Example: with 5 images at index 0 the index becomes -1 and
        /// wraps to 4. With an empty list it ends at -1 and LoadImage returns null.
        /// </summary>
        public void PreviousImage()
        {
           
            currentImageIndex--;
            if (currentImageIndex < 0)
                currentImageIndex = ImageList.Count - 1;
            CurrentImage = LoadImage();


            OnPropertyChanged("CurrentImage");
        }

        public void MouseMove(MouseEventArgs e)
        {
            Image img = e.Source as Image;
            Border borderImageContainer = (e.OriginalSource as Image).Parent as Border;
            if (img != null &&
                borderImageContainer != null &&
                img.IsMouseCaptured)
            {
                // Pans while the right button holds the mouse capture. The RenderTransform must be
                // a TransformGroup holding a TranslateTransform, or the cast or First throws.
                // Example: start (100,50), origin (0,0), mouse now at (130,40) gives v = (-30,10),
                // so the offset becomes (30,-10) and the image follows the mouse.
                TranslateTransform tt = (TranslateTransform)((TransformGroup)img.RenderTransform)
                    .Children.First(tr => tr is TranslateTransform);
                Vector v = start - e.GetPosition(borderImageContainer);
                tt.X = origin.X - v.X;
                tt.Y = origin.Y - v.Y;
            }

            // A left-button drag starts drag-and-drop with the image source as data. DoDragDrop
            // returns only after the drop finishes, giving the effect the drop target reported.
            if (img != null && e.LeftButton == MouseButtonState.Pressed)
            {
                var data = new DataObject(typeof(System.Windows.Media.ImageSource), img.Source);
                var dragDropEffects = DragDrop.DoDragDrop(img, data, DragDropEffects.Move);

                if (dragDropEffects == DragDropEffects.Move)
                {
                    // Target is read after the drop. When no target was set, the file stays where
                    // it is.
                    if (projectVM.Target != null)
                    {
                        FileInfo fileinfo = new FileInfo(((BitmapImage)img.Source).UriSource.LocalPath);
                        // Dropping onto the folder the file already lives in moves nothing and
                        // shows a message instead. After a real move Target is cleared, so the
                        // next drag needs a new drop target.
                        if (!fileinfo.DirectoryName.Equals(projectVM.Target.DirectoryInfo.FullName))
                        {
                            MoveFile(fileinfo, projectVM.Target.DirectoryInfo.FullName);
                            projectVM.Target = null;
                        }

                        else
                        {
                            IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
                            if (messageBoxService != null)
                            {
                                messageBoxService.Show("File Already Exists");
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Each wheel notch adds or subtracts a fixed 0.2 on both axes, whatever the size of Delta.
        /// Example: scale 1.0 with the wheel turned up becomes 1.2. Unlike the Down arrow, no floor
        /// of 1 applies here.
        /// </summary>
        public void MouseWheel(MouseWheelEventArgs e)
        {
            Image img = e.OriginalSource as Image;
            ScaleTransform st = (ScaleTransform)((TransformGroup)img.RenderTransform)
                .Children.First(tr => tr is ScaleTransform);
            double zoom = e.Delta > 0 ? .2 : -.2;
            st.ScaleX += zoom;
            st.ScaleY += zoom;
        }

        /// <summary>
        /// Records the clicked image so that the arrow keys in PreviewKeyDown zoom and reset this
        /// control.
        /// </summary>
        public void MouseLeftButtonDown(MouseEventArgs e)
        {
            CurrentImageBox = e.OriginalSource as Image;

        }
        /// <summary>
        /// Starts a pan: captures the mouse so MouseMove keeps receiving moves, and stores the
        /// press point and the current translate offset as start and origin.
        /// </summary>
        public void MouseRightButtonDown(MouseEventArgs e)
        {
            Image img = e.OriginalSource as Image;
            CurrentImageBox = img;
            Border borderImageContainer = (e.OriginalSource as Image).Parent as Border;
            img.CaptureMouse();
            TranslateTransform tt = (TranslateTransform)((TransformGroup)img.RenderTransform)
                .Children.First(tr => tr is TranslateTransform);
            start = e.GetPosition(borderImageContainer);
            origin = new Point(tt.X, tt.Y);

        }
        /// <summary>
        /// Releasing the capture ends the pan, since MouseMove pans only while img.IsMouseCaptured.
        /// </summary>
        public void MouseRightButtonUp(MouseEventArgs e)
        {
            Image img = e.OriginalSource as Image;
            img.ReleaseMouseCapture();
        }


        public void KeyDown(KeyEventArgs e)
        {
            // id and Match stay 0 and false unless the key name maps to a character found in
            // alphaIndex.
            int id = 0;
            bool Match = false;
            string check = e.Key.ToString();
            Nullable<char> numberPressed = null;
            // A one-character key name is a letter key: Key.K gives "K", which is at index 20.
            if (check.Length == 1)
            {
                numberPressed = check[0];
            }
            else
            {
                // NumPad keys give their last character: Key.NumPad7 gives '7', which is index 7.
                if (check.StartsWith("NumPad"))
                {
                    numberPressed = check[check.Length - 1];
                }
                else if (check.ToLower().StartsWith("d"))
                {
                    // D0 to D9 give their digit: Key.D3 gives '3', which is index 3. Other key
                    // names that begin with d also reach this branch, but a lowercase last
                    // character matches nothing, because alphaIndex holds only digits and
                    // capitals. Names such as "F1" take no branch and leave numberPressed null.
                    numberPressed = check[check.Length - 1];
                }
            }

            // Linear search for the character; the first match sets id to its position in
            // alphaIndex.
            if (numberPressed.HasValue)
            {
                for (int i = 0; i < alphaIndex.Length; i++)
                {
                    if (alphaIndex[i].Equals(numberPressed))
                    {
                        id = i;
                        Match = true;
                        break;
                    }
                }
            }

            // For NumPad0 to NumPad9 the switch sets the same id the loop already derived from the
            // last digit of the key name; NumPad0 leaves id at 0.
            switch (e.Key)
            {
                case Key.NumPad0: Match = true; break;

                case Key.NumPad1: id = 1; Match = true; break;

                case Key.NumPad2:
                    id = 2;
                    Match = true;
                    break;
                case Key.NumPad3:
                    id = 3;
                    Match = true;
                    break;
                case Key.NumPad4:
                    id = 4;
                    Match = true;
                    break;
                case Key.NumPad5:
                    id = 5;
                    Match = true;
                    break;
                case Key.NumPad6:
                    id = 6;
                    Match = true;
                    break;
                case Key.NumPad7:
                    id = 7;
                    Match = true;
                    break;
                case Key.NumPad8:
                    id = 8;
                    Match = true;
                    break;
                case Key.NumPad9:
                    id = 9;
                    Match = true;
                    break;
                default: break;
            }

            if (Match && CurrentImage != null && id < projectVM.SortFolders.Count)
            {
                FileInfo fileinfo = new FileInfo(CurrentImage.UriSource.LocalPath);
                // id can be as high as 35 for the letter Z. A key with no sort folder does nothing.
                // The move always applies to the image at currentImageIndex.
                MoveFile(fileinfo, projectVM.SortFolders[id]);
            }


        }

        public void PreviewKeyDown(KeyEventArgs e)
        {

            // Right and Left change images and set scale to 1 and offset to 0 on CurrentImageBox,
            // so each image starts unzoomed and centred. Handled is set so the arrow key goes no
            // further.
            if (e.Key == Key.Right)
            {
                NextImage();
                if (CurrentImageBox != null)
                {


                    ScaleTransform st = (ScaleTransform)((TransformGroup)CurrentImageBox.RenderTransform).Children.First(tr => tr is ScaleTransform);
                    st.ScaleX = 1;
                    st.ScaleY = 1;

                    TranslateTransform tt = (TranslateTransform)((TransformGroup)CurrentImageBox.RenderTransform).Children.First(tr => tr is TranslateTransform);

                    tt.X = 0;
                    tt.Y = 0;
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Left)
            {
                PreviousImage();
                if (CurrentImageBox != null)
                {
                    ScaleTransform st = (ScaleTransform)((TransformGroup)CurrentImageBox.RenderTransform).Children.First(tr => tr is ScaleTransform);
                    st.ScaleX = 1;
                    st.ScaleY = 1;

                    TranslateTransform tt = (TranslateTransform)((TransformGroup)CurrentImageBox.RenderTransform).Children.First(tr => tr is TranslateTransform);

                    tt.X = 0;
                    tt.Y = 0;
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                // Up zooms in by 0.2 per press, and only marks the key handled when an image box
                // is known.
                if (CurrentImageBox != null)
                {
                    ScaleTransform st = (ScaleTransform)((TransformGroup)CurrentImageBox.RenderTransform).Children.First(tr => tr is ScaleTransform);
                    double zoom = .20;
                    st.ScaleX += zoom;
                    st.ScaleY += zoom;
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Down)
            {
                // Down zooms out by 0.2 but never below 1. Example: from 1.2 it gives 1.0; from
                // 1.0 it gives 0.8, which is raised back to 1.
                if (CurrentImageBox != null)
                {
                    ScaleTransform st = (ScaleTransform)((TransformGroup)CurrentImageBox.RenderTransform).Children.First(tr => tr is ScaleTransform);
                    double zoom = -.20;
                    st.ScaleX += zoom;
                    st.ScaleY += zoom;
                    if (st.ScaleX < 1)
                        st.ScaleX = 1;

                    if (st.ScaleY < 1)
                        st.ScaleY = 1;
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// Target of ImageKeyDownCommand; the key is not acted on.
        /// </summary>
        public void ImageKeyDown(KeyEventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds ImageList from the files directly in folderPath, without subfolders. Only png,
        /// jpg, jpeg, gif, bmp and tif are kept, and the extension check is not case sensitive.
        /// currentImageIndex is reset, so the first image of the new folder is shown.
        /// </summary>
        private void LoadImageList(string folderPath)
        {
            // The shown image is cleared and announced first, so the view stays empty if the new
            // folder yields no image that decodes.
            ImageList.Clear();
            currentImageIndex = 0;
            CurrentImage = null;
            OnPropertyChanged("CurrentImage");

            // Keeps the text box value and the project's folder name equal to folderPath. No
            // change notice is raised here for CurrentFolderTB; both callers raise it before
            // calling.
            if (CurrentFolderTB != folderPath)
                CurrentFolderTB = folderPath;
            if (projectVM.ImageFolderName != folderPath)
                projectVM.ImageFolderName = folderPath;

            DirectoryInfo imageSource = new DirectoryInfo(folderPath);

            FileInfo[] images = imageSource.GetFiles();
            foreach (FileInfo image in images)
            {
                if (image.Extension.ToLower() == ".png" || image.Extension.ToLower() == ".jpg" || image.Extension.ToLower() == ".gif" || image.Extension.ToLower() == ".jpeg" || image.Extension.ToLower() == ".bmp" || image.Extension.ToLower() == ".tif")
                {
                        ImageList.Add(image);
                }
            }


            // With matching files found, the title shows the count, such as "Organizer - 12", and
            // LoadImage shows the entry at index 0 or the first later one that decodes.
            if (ImageList.Count > 0)
            {
                WindowName = "Organizer - " + ImageList.Count.ToString();

                OnPropertyChanged("WindowName");
                BitmapImage load = LoadImage();
                if (load != null)
                {

                    CurrentImage = load;


                    OnPropertyChanged("CurrentImage");
                }
            }
            else
            {
                WindowName = "Organizer";
                OnPropertyChanged("WindowName");

            }

        }


        private BitmapImage LoadImage()
        {
            BitmapImage srcFirst = null;
            bool validImage = false;
            // Loops until either a bitmap decodes or the index falls outside the list.
            while (!validImage)
            {
                // An index inside the list is tried. After a failed file is removed, the same
                // index is tried again and now holds the next file.
                if (currentImageIndex >= 0 && currentImageIndex < ImageList.Count)
                {

                    try
                    {
                        srcFirst = new BitmapImage();
                        srcFirst.BeginInit();
                        srcFirst.UriSource = new Uri(ImageList[currentImageIndex].FullName);
                        // OnLoad reads the whole file during EndInit, so a decoding error is
                        // thrown here and caught below, and the bitmap does not keep the file
                        // open, which lets MoveFile move the shown file.
                        srcFirst.CacheOption = BitmapCacheOption.OnLoad;
                        srcFirst.EndInit();

                        validImage = true;

                        CurrentImageName = ImageList[currentImageIndex].Name;
                        OnPropertyChanged("CurrentImageName");
                    }
                    catch
                    {

                    }

                    // A file that fails to decode is dropped from ImageList. Example: index 1 in
                    // [a, b, c] with b unreadable removes b and loads c at index 1. If the failed
                    // file was the last entry, the index is now past the end and null is returned.
                    if (!validImage)
                    {
                        srcFirst = null;
                        ImageList.RemoveAt(currentImageIndex);
                    }
                }
                else
                {
                    // An empty list or an index of -1 ends the loop with null, and
                    // CurrentImageName keeps its previous text.
                    validImage = true;
                    srcFirst = null;
                }
            }
            return srcFirst;

        }


        private void MoveFile(FileInfo file, string targetDirectory)
        {
            // The destination is the target folder joined with the file's name by a backslash:
            // target "Cats" and file "a.jpg" give "Cats\a.jpg".
            string CopyPath = targetDirectory + "\\" + file.Name;

            FileInfo checkFile = new FileInfo(CopyPath);



            // Nothing happens, and no message is shown, when the source file is gone or a file of
            // that name already exists in the target folder.
            if (file.Exists && !checkFile.Exists)
            {
                // The shown image is cleared before the move. When LoadImage returns null below,
                // CurrentImage stays null and the view is told, so it shows no image.
                BitmapImage shown = CurrentImage;
                CurrentImage = null;
                try
                {
                    File.Move(file.FullName, CopyPath);
                }
                catch
                {
                    IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
                    if (messageBoxService != null)
                    {
                        messageBoxService.Show("Error Moving File", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // The file is still in the image folder: it stays in the list and stays
                    // shown.
                    CurrentImage = shown;
                    return;
                }


                // Reached only when File.Move succeeded. It assumes currentImageIndex points at the
                // file that was passed in, which holds for KeyDown because it moves CurrentImage.
                ImageList.RemoveAt(currentImageIndex);
                // Keeps the index in range after removal. Example: with 3 files at index 2, 2
                // remain and the index drops to 1; at index 0 it stays 0 and now points at the
                // former second file. Moving the last file leaves Count 0 and index -1, so
                // LoadImage returns null.
                if (currentImageIndex >= ImageList.Count)
                    currentImageIndex = ImageList.Count - 1;
                CurrentImage = LoadImage();
                OnPropertyChanged("CurrentImage");

                // The title tracks the remaining count and goes back to plain "Organizer" when the
                // list is empty.
                if (ImageList.Count > 0)
                {
                    WindowName = "Organizer - " + ImageList.Count.ToString();
                }
                else
                    WindowName = "Organizer";

                OnPropertyChanged("WindowName");

            }
        }

        #endregion

    }
}
