/*
 * Bullet gauge that starts on the default 0 to 100 scale, binds its bullet element to the gauge
 * properties and shows a fixed sample reading in preview.
 */
using System.Windows;

using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
	/// <summary>
	/// Interaction logic for Bullet.xaml
	/// </summary>
	public partial class Bullet : AnalyseControlGaugeBase
	{
		public Bullet()
		{
			InitializeComponent();
		}

		public Bullet(AnalyseMode analyseMode, WidgetManager widgetManager)
			: base(analyseMode, widgetManager, AnalyseControlType.Bullet)
		{
			InitializeComponent();
			_helpId = "WI0004";
			ResetGaugeProperties();
			_bullet.DataContext = this;
		}

		public override void ApplyPreviewData()
		{
			base.ApplyPreviewData();
		    DisplayValue = 12.13;
		    Unit = "ms";
		    // Alters the existing Severity object in place, so this class raises no
		    // ElementSeverity change for it.
		    ElementSeverity.CurrentSeverity = Severity.NORMAL;
		}
	}
}
