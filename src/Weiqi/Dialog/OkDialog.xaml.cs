/*
 * WPF dialog window that hides itself when its click handler runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Dialog
{
    public partial class OkDialog : Window
    {
        public OkDialog()
        {
            InitializeComponent();
        }

        private void okClick(object sender, RoutedEventArgs e)
        {
            // Hiding rather than closing keeps the instance reusable, since a closed WPF window
            // cannot be shown again.
            Hide();
        }
    }
}
