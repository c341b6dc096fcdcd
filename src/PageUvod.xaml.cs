/*
 * Code-behind for a WPF page whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace wpf_basic_menu
{
    public partial class PageUvod : Page
    {
        public PageUvod()
        {
            InitializeComponent();
        }
    }
}
