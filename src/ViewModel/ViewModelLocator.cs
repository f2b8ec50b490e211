/*
 * The static constructor registers MainViewModel with SimpleIoc once, so Main returns the same
 * container-held instance that MainWindow fetches through ServiceLocator.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

namespace TextVoiceConvert.ViewModel
{
    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<MainViewModel>();
        }

        public MainViewModel Main
        {
            get { return ServiceLocator.Current.GetInstance<MainViewModel>(); }
        }
    }
}
