using System;
using System.Linq;

using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Services.Logger;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities {
	public class DateTimeHelper {

		public static DateTime ToUTC(DateTime dtLocal) {

			// DateTime from DateTimePicker is DataTimeKind.UnSpecified
			// Convert to DataTimeKind.Local
			if (dtLocal.Kind == DateTimeKind.Unspecified) {
				dtLocal = DateTime.SpecifyKind(dtLocal, DateTimeKind.Local);
			}

			// Only Utc values reach this branch and are returned unchanged.
			if (dtLocal.Kind != DateTimeKind.Local) {
				return dtLocal.ToUniversalTime();
			}

			// Display the date time appropriate to the new time zone.
			DateTime dtCurrentTimeZone = TimeZoneInfo.ConvertTime(dtLocal, TimeZoneInfo.Local, CurrentTimezone.Instance.TimeZoneInfo);
			// Convert from CurrentTimeZone time to UTC time.
			DateTime dateTimeUtc = TimeZoneInfo.ConvertTimeToUtc(dtCurrentTimeZone, CurrentTimezone.Instance.TimeZoneInfo);


			Logger.Instance.Information(Priority.Low, "DEBUG dtLocal " + dtLocal + " (" + dtLocal.Kind + ") ->  dtCurrentTimeZone " + dtCurrentTimeZone + " (" + dtCurrentTimeZone.Kind + ") ->  dateTimeUtc " + dateTimeUtc  + " (" + dateTimeUtc.Kind + ")");

			return dateTimeUtc;
		}

		public static DateTime ToLocal(DateTime dtUtc) {

			// DateTime time is expected be in Utc, but just in case it is not, try to 
			// accomadate by using the ToLocalTime function which does the conversion, but
			// can generate some exceptions when the date is before 1/1/1970.
			if (dtUtc.Kind != DateTimeKind.Utc) {
				return dtUtc.ToLocalTime();
			}

			// Display the date time appropriate to the new time zone.
			DateTime dtAbsolute = TimeZoneInfo.ConvertTimeFromUtc(dtUtc, CurrentTimezone.Instance.TimeZoneInfo);

			// Convert from CurrentTimeZone time to machine time.
			return TimeZoneInfo.ConvertTime(dtAbsolute, CurrentTimezone.Instance.TimeZoneInfo, TimeZoneInfo.Local);
		}
	}
}
