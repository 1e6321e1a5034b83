/*
 * Shows a memo's size in a property grid. The constructor copies the memo's actual height and
 * width into a MemoProperties object and sets it as the grid's selected object.
 */
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid;

namespace Zalvarex.ControlCenter.Client.Widgets.Memo {
    /// <summary>
    /// Interaction logic for MemoPropertyGrid.xaml
    /// </summary>
    public partial class MemoPropertyGrid : UserControl {
        private Memo            _memo;
        private MemoProperties  _memoProps;

        public MemoPropertyGrid(Memo memo) {
            InitializeComponent();
            _memo = memo;
            
            // The sizes are read once, here. Later resizes of the memo do not update them, and
            // before layout they are zero.
            _memoProps = new MemoProperties(_memo.ActualHeight, _memo.ActualWidth);
            _propGrid.SelectedObject = _memoProps;
        }

        public MemoProperties Properties {
            get { return _memoProps; }
            // This replaces only the field; _propGrid still shows the object assigned in the
            // constructor.
            set { _memoProps = value; }
        }
    }
}
