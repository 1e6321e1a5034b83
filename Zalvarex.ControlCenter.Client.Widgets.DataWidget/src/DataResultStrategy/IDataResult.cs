/*
 * Declares what a data result exposes: validity flags, error positions and counts, unit-scaled
 * values such as the sum, average and maximum, binding paths for the X and value axes, and a
 * settable state and message.
 */
using System.Collections;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy
{
	public interface IDataResult
	{
		List<int> ErrorIndices { get; }
		bool HasValidData { get; }
		bool IsValid { get; }
		bool IsFullResult { get; }

		WidgetMessage WidgetMessage { get; set; }
		InteractionMode InteractionMode { get; }

		/// <summary>
		/// UnitType has only a setter, so callers cannot read it back through this interface.
		/// </summary>
		string UnitType { set; }
		int UnitDivisor { get; }
		string ScaledUnit { get; }
		double ScaledMaxValue { get; }
		double Average { get; }
		double ScaledAverage { get; }
		double ScaledSum { get; }
		IEnumerable ScaledDataCollection { get; }

		DataResultState State { get; set; }

		string BindingPathX { get; }
		string BindingPath { get; }

		bool ClearDataResult();

		int CountValid { get; }
		int CountError { get; }
		int Count { get; }

		void UpdateUnitDependentProperties();
		string XLabel(int index);
	}
}
