/*
 * Holds the Type, Height and Width values that the Space property grid displays. Each setter
 * raises PropertyChanged with the property's name, even when the new value equals the old one.
 */
using System;
using System.ComponentModel;

namespace Zalvarex.ControlCenter.Client.Widgets.Space
{
    public class SpaceProperties : INotifyPropertyChanged
    {

        /// <summary>
        /// Type starts as "Placeholder" with either constructor.
        /// </summary>
        string _type = "Placeholder";
        double _height;
        double _width;

        public SpaceProperties()
        {
        }

        /// <summary>
        /// Rounds both sizes to whole numbers, so an h of 99.7 gives 100. The setters store values
        /// as given, which is why Space rounds sizes before assigning them.
        /// </summary>
        public SpaceProperties(double h, double w)
        {
            _height = Math.Round(h, 0);
            _width = Math.Round(w, 0);
        }

        /// <summary>
        /// The ReadOnly and Category attributes tell a property grid to block editing and to group
        /// entries under General or Size. Code can still set these properties.
        /// </summary>
        [ReadOnly(true)]
        [Category("General")]
        public string Type 
        { 
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                NotifyPropertyChanged("Type");
            }
        }
             
        [ReadOnly(true)]
        [Category("Size")]
        public double Height 
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                NotifyPropertyChanged("Height");
            }
        }
                           
        [ReadOnly(true)]
        [Category("Size")]
        public double Width 
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                NotifyPropertyChanged("Width");
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies any client that a property value has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            // When no handler is attached, the event is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
