using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Components.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy.DataResults
{
	/// <summary>
	/// One request to the statistical value service: its observer id, the time zone and range it
	/// was made for and the counter key of the element (ObjectIdentifier).
	/// </summary>
	public class StatisticalValuesRequestParams : IRequestParams
	{
		private readonly Guid _requestGuid;
		private readonly TimeZoneInfo _timeZoneInfo;
		private readonly Timerange _timerange;

		public StatisticalValuesRequestParams(Guid requestGuid, TimeZoneInfo timeZoneInfo, Timerange timerange)
		{
			_requestGuid = requestGuid;
			_timeZoneInfo = timeZoneInfo;
			_timerange = timerange;
			AdditionalParams = new Dictionary<string, object>();
		}

		public Guid RequestGuid
		{
			get { return _requestGuid; }
		}

		public TimeZoneInfo TimeZoneInfo
		{
			get { return _timeZoneInfo; }
		}

		public Timerange Timerange
		{
			get { return _timerange; }
		}

		public object ObjectIdentifier { get; set; }

		public bool FullResults { get; set; }

		public Dictionary<string, object> AdditionalParams { get; set; }
	}
}
