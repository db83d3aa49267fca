/*
 * Displays the image named by ImagePath in a window that lets mouse input pass through it, and
 * closes the window itself once its close storyboard completes.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace WPFOSD
{
    /// <summary>
    /// OnOffWnd.xaml 的互動邏輯
    /// </summary>
    public partial class OnOffWnd : Window
    {
        /// <summary>
        /// The native window handle exists only from this point on, so the extended style is
        /// applied here rather than in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var windowHandle = new WindowInteropHelper(this).Handle;
            WindowsServices.SetWindowExTransparent(windowHandle);
        }

        public OnOffWnd()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnOffWnd_Loaded);
            this.CloseStoryboard_BeginStoryboard.Storyboard.Completed += new EventHandler(Storyboard_Completed);
        }

        public static readonly DependencyProperty ImagePathProperty =
        DependencyProperty.Register("ImagePath", typeof(String), typeof(OnOffWnd));

        public String ImagePath
        {
            get { return (String)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        /// <summary>
        /// ImagePath must be set before Loaded; it is parsed as either a relative or an absolute
        /// URI.
        /// </summary>
        private void OnOffWnd_Loaded(object sender, RoutedEventArgs e)
        {
            OSDImage.Source = new BitmapImage(new Uri(ImagePath, UriKind.RelativeOrAbsolute));
        }

        private void Storyboard_Completed(object sender, EventArgs e)
        {
            Close();
        }
    }
}
