/*
 * Declares a data request's parameters: a fixed Guid, time zone and time range, plus a settable
 * object, full-results flag and extra values.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Components.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy
{
	public interface IRequestParams
	{
		Guid RequestGuid { get; }
		TimeZoneInfo TimeZoneInfo { get; }
		Timerange Timerange { get; }
		Object ObjectIdentifier { get; set; }
		Boolean FullResults { get; set; }
		Dictionary<String, Object> AdditionalParams { get; set; }
	}
}
