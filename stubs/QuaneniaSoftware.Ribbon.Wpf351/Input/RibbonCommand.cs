// Stand-in for the control suite's ribbon command: a routed UI command that carries a label, images and a screen tip.
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Input
{
    public class RibbonCommand : RoutedUICommand
    {
        /// <summary>A command without label, images or screen tip.</summary>
        public RibbonCommand(string name, Type ownerType)
            : this(name, ownerType, string.Empty)
        {
        }

        public RibbonCommand(string name, Type ownerType, string label)
            : this(name, ownerType, label, null, null, null)
        {
        }

        public RibbonCommand(string name, Type ownerType, string label, string largeImageUri, string smallImageUri)
            : this(name, ownerType, label, largeImageUri, smallImageUri, null)
        {
        }

        public RibbonCommand(string name, Type ownerType, string label, string largeImageUri, string smallImageUri, string screenTip)
            : base(label, name, ownerType)
        {
            UIProvider = new RibbonCommandUIProvider(label, largeImageUri, smallImageUri, screenTip);
        }

        internal RibbonCommandUIProvider UIProvider { get; private set; }

        public ImageSource ImageSourceSmall
        {
            get { return UIProvider.ImageSourceSmall; }
            set { UIProvider.ImageSourceSmall = value; }
        }

        public object Tag { get; set; }
    }
}
