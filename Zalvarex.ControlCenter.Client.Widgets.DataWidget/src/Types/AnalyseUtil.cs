/*
 * Defines the analyse modes and the control kinds. Charts are numbered 10–11, the gauge group
 * 1000–1004, and the text box 5000.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types
{
	public enum AnalyseMode
	{
		Uninitialized,
		Preview,
		Show,
	}

	public enum AnalyseControlType
	{
		None,
		NotYetInitialized,

		LineChart = 10,
		BarChart = 11,

		LinearGaugeHorizontal = 1000,
		Bullet = 1001,
		CircularGauge = 1002,
		DigitalGauge = 1003,
		LinearGaugeVertical = 1004,

		TextLabelBox = 5000,
	}
}
