/*
 * Builds the string key that identifies a counter within a poll definition. All three overloads
 * end in the int/int form, so a CounterKey and a PollDefinitionElementBasics with the same ids
 * produce the same key.
 */
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities {
    internal class Utils {
        public static string BuildCounterKey(CounterKey counterKey) {
            return BuildCounterKey(counterKey.PollDefinitionId, counterKey.CounterId);
        }

        /// <summary>
        /// The format is the poll definition id, an underscore, then the counter id; for example,
        /// 12 and 1597 give "12_1597".
        /// </summary>
        public static string BuildCounterKey(int pollDefinitionId, int counterId) {
            return pollDefinitionId.ToString() + "_" + counterId.ToString();
        }

        /// <summary>
        /// Takes the Initial ids from the basics, not any other id fields.
        /// </summary>
        public static string BuildCounterKey(PollDefinitionElementBasics pollDefinitionElementBasics) {
            return BuildCounterKey(pollDefinitionElementBasics.InitialPollDefinitionId, pollDefinitionElementBasics.InitialCounterId);
        }
    }
}
