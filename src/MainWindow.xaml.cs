using System.Windows;

namespace Organizer
{
    /// <summary>
    /// The main window. Its events go to MainViewModel's commands through its XAML.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
