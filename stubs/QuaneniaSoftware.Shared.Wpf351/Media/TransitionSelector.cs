// Stand-in for the control suite's shared base: the type of PropertyGrid.SummaryTransitionSelector (nothing in the repo selects a transition).
namespace QuaneniaSoftware.Windows.Media.Animation {
	/// <summary>Selects the transition used to show a content change; the stand-in selects none.</summary>
	public class TransitionSelector {
	}
}
