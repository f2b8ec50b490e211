/*
 * Holds the main window's two panel visibilities and raises a change notification on each set so
 * bindings update. The settings panel starts collapsed and the conversion panel visible. Nothing
 * here keeps the two opposite, so MainWindow's settings click sets both.
 */
using GalaSoft.MvvmLight;
using System.Windows;

namespace TextVoiceConvert.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        private Visibility _setControlVis = Visibility.Collapsed;

        public Visibility SetControlVis
        {
            get { return _setControlVis; }
            set { _setControlVis = value; RaisePropertyChanged("SetControlVis"); }
        }
        private Visibility _converControlVis = Visibility.Visible;

        public Visibility ConverControlVis
        {
            get { return _converControlVis; }
            set { _converControlVis = value; RaisePropertyChanged("ConverControlVis"); }
        }
    }
}
