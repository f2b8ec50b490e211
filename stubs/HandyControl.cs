// Stand-in for HandyControl (not served): only the members this program calls.
using System;
using System.Windows;

namespace HandyControl.Controls
{
    public static class MessageBox
    {
        public static void Error(string message)
        {
            System.Windows.MessageBox.Show(message, "", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void Success(string message)
        {
            System.Windows.MessageBox.Show(message, "", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}

namespace HandyControl.Tools.Extension
{
    public interface IDialogResultable<T>
    {
        T Result { get; set; }
        Action CloseAction { get; set; }
    }
}
