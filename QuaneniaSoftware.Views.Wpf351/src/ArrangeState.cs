namespace QuaneniaSoftware.Windows.Controls.Views
{
	using System;
	using System.Windows;
	using QuaneniaSoftware.Windows.Controls.Views.Primitives;

	/// <summary>
	/// Represents the arrange state of an element relative to the previous arrange pass.
	/// </summary>
	public class ArrangeState
	{
		// Fields
		private Point?        arrangeFromPoint;
		private Rect           arrangeRect;
		private ArrangeStatus arrangeStatus;
		private Rect           previousArrangeRect;

		/// <summary>
		/// Initializes a new instance of the <see cref="ArrangeState"/> class.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> using the state.</param>
		/// <param name="leaving">Whether the element is leaving the panel.</param>
		/// <param name="layoutChanged">Whether the layout has changed.</param>
		public ArrangeState(UIElement element, bool leaving, bool layoutChanged) {
			if (element == null) throw new ArgumentNullException(nameof(element));

			var oldArrangeState = PanelBase.GetArrangeState(element);
			if (oldArrangeState != null) {
				if (leaving) {
					arrangeStatus = ArrangeStatus.Leaving;
					this.ArrangeRect = oldArrangeState.ArrangeRect;
				}
				else if (arrangeStatus == ArrangeStatus.Unchanged)
					arrangeStatus = layoutChanged ? ArrangeStatus.MovedLayout : ArrangeStatus.MovedManual;

				this.PreviousArrangeRect = oldArrangeState.ArrangeRect;
			}
			else
				arrangeStatus = ArrangeStatus.Entering;
		}

		/// <summary>
		/// Gets or sets the point from which to begin arranging.
		/// </summary>
		/// <value>The point from which to begin arranging.</value>
		public Point? ArrangeFromPoint {
			get => arrangeFromPoint;
			set => arrangeFromPoint = value;
		}

		/// <summary>
		/// Gets or sets the bounding rectangle used during the arrange step.
		/// </summary>
		/// <value>The bounding rectangle used during the arrange step.</value>
		public Rect ArrangeRect {
			get => arrangeRect;
			set => arrangeRect = value;
		}

		/// <summary>
		/// Gets the arranging status of the element.
		/// </summary>
		/// <value>The arranging status of the element.</value>
		public ArrangeStatus ArrangeStatus {
			get => arrangeStatus;
			private set => arrangeStatus = value;
		}
		
		/// <summary>
		/// Gets or sets the bounding rectangle used during the previous arrange step.
		/// </summary>
		/// <value>The bounding rectangle used during the previous arrange step.</value>
		public Rect PreviousArrangeRect {
			get => previousArrangeRect;
			set => previousArrangeRect = value;
		}
	}
}
