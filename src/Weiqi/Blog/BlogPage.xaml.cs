/*
 * Code-behind for a WPF page: it loads its XAML components, and on load it looks up the
 * NavigationService that hosts the page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Weiqi.Blog;

namespace Weiqi.Blog
{
    /// <summary>
    /// BlogPage.xaml 的交互逻辑
    /// </summary>
    public partial class BlogPage : Page
    {

        public BlogPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // GetNavigationService returns null when the page is not hosted in a navigation
            // container.
            NavigationService ns = NavigationService.GetNavigationService(this);
        }
    }
}
