/*
 * Rejects a dashboard name that is blank after trimming, or that MainService reports as already
 * taken by a dashboard, and returns a localized message for each case.
 */
using System;
using System.Windows.Controls;
using Zalvarex.ControlCenter.SharedData.Main;
using Zalvarex.ControlCenter.Client.Model;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Dialogs
{
    public class DashboardNameValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string stringVal = value as string;
            // Whitespace is dropped only for the check, so "  Sales " is tested as "Sales" and
            // that trimmed form goes into the duplicate message, while the bound text itself is
            // not changed here.
            stringVal = stringVal.Trim();

            if (stringVal == string.Empty)
            {
                return new ValidationResult(false, string.Format(Properties.Resources.ValidationErrorDashboardNameNotSpecified));
            }
            else if (MainService.Instance.ObjectNameExists(PersistObjectType.DASHBOARD, stringVal))
            {
                return new ValidationResult(false, string.Format(Properties.Resources.ValidationErrorNodeAlreadyExists, stringVal));
            }
            else
            {
                return ValidationResult.ValidResult;
            }
        }
    }
}
