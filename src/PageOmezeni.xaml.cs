using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace wpf_basic_menu
{
    public partial class PageOmezeni : Page
    {
        public MainWindow mainWindowPtr { get; set; } = null;

        // Function pointers and delegates
        public delegate void Del_change_limitation(EnumPersonLimitation omez);
        /// <summary>
        /// Stays null until set by the owner; while null, choosing a limitation does nothing.
        /// </summary>
        public Del_change_limitation OnZmenaOmezeni = null;

        public PageOmezeni()
        {
            InitializeComponent();
        }

        // Načíst obrázky omezení; BASE_PATH je nastavena až ve Window_Loaded, proto ne v konstruktoru.
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var rectangle in new[] { rectangleNormal, rectangleLight, rectangleHeavy })
            {
                rectangle.Width = GlobConst.LIMITATION_RECTANGLE_WIDTH;
                rectangle.Height = GlobConst.LIMITATION_RECTANGLE_HEIGHT;
                // Tag holds the name of the limitation, which is also the file name of its picture.
                rectangle.Fill = new ImageBrush(new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.LIMITATION_PICTURES_DIRECTORY, rectangle.Tag + ".png"))));
            }
        }

        // Volba omezení
        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (OnZmenaOmezeni != null)
            {
                this.OnZmenaOmezeni(Enum.Parse<EnumPersonLimitation>((string)((Rectangle)sender).Tag));
                mainWindowPtr.buttonNext.IsEnabled = true;
            }
        }
    }
}
