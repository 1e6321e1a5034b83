// Stand-in for the control suite's ribbon command UI provider: the label, images and screen tip a ribbon button shows for a command.
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Input
{
    public class RibbonCommandUIProvider : INotifyPropertyChanged
    {
        private readonly string _largeImageUri;
        private readonly string _smallImageUri;
        private ImageSource _imageSourceLarge;
        private ImageSource _imageSourceSmall;

        public RibbonCommandUIProvider(string label, string largeImageUri, string smallImageUri, string screenTip)
        {
            Label = label;
            ScreenTipDescription = screenTip;
            _largeImageUri = largeImageUri;
            _smallImageUri = smallImageUri;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Label { get; private set; }

        public string ScreenTipDescription { get; private set; }

        public ImageSource ImageSourceLarge
        {
            get { return _imageSourceLarge ?? (_imageSourceLarge = LoadImage(_largeImageUri)); }
        }

        public ImageSource ImageSourceSmall
        {
            get { return _imageSourceSmall ?? (_imageSourceSmall = LoadImage(_smallImageUri)); }
            set
            {
                _imageSourceSmall = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ImageSourceSmall"));
            }
        }

        /// <summary>Loads the image a pack URI names; the image is read when it is first shown.</summary>
        private static ImageSource LoadImage(string uri)
        {
            return string.IsNullOrEmpty(uri) ? null : new BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute));
        }
    }
}
