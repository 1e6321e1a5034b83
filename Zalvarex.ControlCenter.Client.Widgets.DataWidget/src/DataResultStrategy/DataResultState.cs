namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy
{
	/// <summary>
	/// Where a data result stands: asked for, partly or fully received, or failed.
	/// </summary>
	public enum DataResultState
	{
		Requested,
		Partial,
		Complete,
		Failed
	}
}
