/*
 * Holds a memo's type label and size so a property grid can show them. Every setter raises
 * PropertyChanged, so a bound grid refreshes. The size constructor rounds height and width to
 * whole numbers. The parameterless constructor leaves both at zero.
 */
using System;
using System.ComponentModel;

namespace Zalvarex.ControlCenter.Client.Widgets.Memo {
    /// <summary>
    /// Handles the properties for every space. Needs to implement INotifyPropertyChanged because the information on the property page must reflect the actual object. 
    /// </summary>
    public class MemoProperties : INotifyPropertyChanged {
        private double _height;
        private double _width;
        private string _type = "Memo";

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public MemoProperties()
        {}

        public MemoProperties(double h, double w) {
            // Math.Round with zero digits rounds halves to the even number, so 120.5 gives 120 and
            // 121.5 gives 122.
            _height = Math.Round(h, 0);
            _width  = Math.Round(w, 0);
        }

        [ReadOnly(true), Category("General")]
        public string Type {
            get { return _type; }
            set {
                _type = value;
                NotifyPropertyChanged("Type");
            }
        }

        [Category("Size"), ReadOnly(true)]
        public double Height {
            get { return _height; }
            set {
                // The setters do not round, unlike the constructor. They also raise the event even
                // when the value has not changed.
                _height = value;
                NotifyPropertyChanged("Height");
            }
        }

        [Category("Size"), ReadOnly(true)]
        public double Width {
            get { return _width; }
            set {
                _width = value;
                NotifyPropertyChanged("Width");
            }
        }

        private void NotifyPropertyChanged(string propertyName) {
            // The null check skips raising the event when no handler is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
