/*
 * Code-behind for the settings page, which switches the application's UI language at runtime. On
 * load, the language combo box is filled with eleven display-name and file-name pairs, and its
 * first entry is selected. Each selection replaces the source of the first merged resource
 * dictionary with the chosen file under Resources, records the file in currentLanguageName, and
 * reports the choice as an analytics event. The back button sets MainViewModel's SetControlVis to
 * Collapsed and ConverControlVis to Visible.
 */
using HandyControl.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using TextVoiceConvert.ViewModel;

namespace TextVoiceConvert.Views
{
    /// <summary>
    /// Interaction logic for SettingPageControl.xaml
    /// </summary>
    public partial class SettingPageControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds the last file applied by the selection handler, starting at the first entry of the
        /// list built on load.
        /// </summary>
        public string currentLanguageName = "zh_CN.xaml";
        public SettingPageControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// One shared instance, created when the type is first initialized. A page created from
        /// XAML is a separate object with its own currentLanguageName.
        /// </summary>
        public static SettingPageControl Instance = new SettingPageControl();
        private void ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Null before anything is selected, and nothing is swapped then.
            if (LanguageCombox.SelectedValue == null)
            {
                return;
            }
            string languageName = LanguageCombox.SelectedValue.ToString();
            Application.Current.Resources.MergedDictionaries[0].Source = new Uri("pack://application:,,,/TextVoiceConvert;component/Resources/" + languageName);
            currentLanguageName = languageName;

            Helper.AnalysisReportHelper.SendCustomEvent("language_slection", new Dictionary<string, object> { { "language_slection", languageName } });
        }

        public class CategoryInfo
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }


        private void LanguageCombox_Loaded(object sender, RoutedEventArgs e)
        {
            // Each Value must name a file under Resources for the swap in the selection handler to
            // load.
            var list = new List<CategoryInfo>();
            list.Add(new CategoryInfo { Name = "简体中文", Value = "zh_CN.xaml" });
            list.Add(new CategoryInfo { Name = "English", Value = "en-US.xaml" });
            list.Add(new CategoryInfo { Name = "Deutsch", Value = "de-DE.xaml" });
            list.Add(new CategoryInfo { Name = "Español", Value = "es-ES.xaml" });
            list.Add(new CategoryInfo { Name = "Français", Value = "fr-FR.xaml" });
            list.Add(new CategoryInfo { Name = "日本語", Value = "ja-JP.xaml" });
            list.Add(new CategoryInfo { Name = "한국어", Value = "ko-KR.xaml" });
            list.Add(new CategoryInfo { Name = "Русский", Value = "ru-RU.xaml" });
            list.Add(new CategoryInfo { Name = "Português", Value = "pt-PT.xaml" });
            list.Add(new CategoryInfo { Name = "ภาษาไทย", Value = "th-TH.xaml" });
            list.Add(new CategoryInfo { Name = "Tiếng Việt", Value = "vi-VN.xaml" });
            LanguageCombox.ItemsSource = list;
            // Runs every time Loaded fires, so the list is rebuilt and the selection resets to the
            // first entry each time.
            LanguageCombox.SelectedIndex = 0;
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            ServiceLocator.Current.GetInstance<MainViewModel>().SetControlVis = Visibility.Collapsed;
            ServiceLocator.Current.GetInstance<MainViewModel>().ConverControlVis = Visibility.Visible;
            Helper.AnalysisReportHelper.SendCustomEvent("set_back_click", null);
        }
    }
}
