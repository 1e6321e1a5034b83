/*
 * Lists the data kinds, grouped by magnitude: single kinds from 10, grouped kinds from 100,
 * collections from 1000, grouped collections from 10000.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types
{
	public enum DataType
	{
		/// <summary>
		/// Takes the implicit value 0, the default of any DataType field.
		/// </summary>
		NotYetDetermined,

		None = 1,
		Status = 2,

		StatisticalValue = 10,
		Event = 11,
		Availability = 12,

		StatisticalValueGrouped = 100,
		EventGrouped = 101,
		AvailabilityGrouped = 102,

		StatisticalValueCollection = 1000,
		StatisticalValueCollectionUngrouped = 1003,
		EventCollection = 1001,
		AvailabilityCollection = 1002,

		StatisticalValueGroupedCollection = 10000,
		EventGroupedCollection = 10001,
		AvailabilityGroupedCollection = 10002,
	}
}
