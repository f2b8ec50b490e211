/*
 * Modal complaint dialog; MainWindow sets its data context and owner.
 */
using System.Windows;

namespace TextVoiceConvert.Views
{
    public partial class ComplaintView : Window
    {
        public ComplaintView()
        {
            InitializeComponent();
        }
    }
}
