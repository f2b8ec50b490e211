/*
 * In the main window, the settings click swaps panels through the shared MainViewModel. The
 * complaint click opens ComplaintView as a modal dialog with a fresh ComplaintViewModel.
 */
using CommonServiceLocator;
using System.Windows;
using TextVoiceConvert.ViewModel;

namespace TextVoiceConvert.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Setting_Click(object sender, RoutedEventArgs e)
        {
            ServiceLocator.Current.GetInstance<MainViewModel>().SetControlVis = Visibility.Visible;
            ServiceLocator.Current.GetInstance<MainViewModel>().ConverControlVis = Visibility.Collapsed;
        }

        private void Complaint_Click(object sender, RoutedEventArgs e)
        {
            ComplaintViewModel viewModel = new ComplaintViewModel();
            ComplaintView view = new ComplaintView { DataContext = viewModel, Owner = this };
            // The view model closes its dialog through this action, so it must be set before
            // ShowDialog, which blocks until the window closes.
            viewModel.CloseAction = view.Close;
            view.ShowDialog();
        }
    }
}
