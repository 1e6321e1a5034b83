using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Collections;

using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using NMDB;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities {
	/// <summary>
	/// Builds condition and get filters for the object database and turns its results into poll
	/// definition entries.
	/// </summary>
	public class QueryHelper {

		//
		// Property identifiers of the object database used by the queries
		//
		private const int PollDefinitionIdProperty = 1;
		private const int NameProperty = 1330;
		private const int NodeIdProperty = 12343;
		private const int CounterIdProperty = 261;
		private const int ExecutionModeProperty = 37222;
		private const int CountersProperty = 12336;
		private const int CounterTypeProperty = 1613;
		private const int ResponseTimeProperty = 1597;
		private const int SubTypeProperty = 36969;
		private const int NodeProperty = 1536;
		private const int NodeNameProperty = 36968;
		private const int NodeTitleProperty = 37120;
		private const int NoCounterId = 1573;
		private const int ResponseTimeCounterId = 1597;

		//
		// These parameters are used when performing a generic Getfilter call.
		// i.e. Classic typed XML properties of the target PollDefinition object
		public static List<int> GETFILTER_PARAMS_COUNTER_QUERY = new List<int> { 
			PollDefinitionIdProperty,
			NameProperty, 
			NodeIdProperty,
			CounterIdProperty,
			ExecutionModeProperty,
			CountersProperty,
			CounterTypeProperty, 
			ResponseTimeProperty, 
			SubTypeProperty,
            NodeProperty,
            NodeNameProperty,
            NodeTitleProperty
		};

		//
		// Prepare the condition filter query selecting the given node
		//
		public static List<CFStmt> BuildConditionFilterNode(int nodeId) {
			// The filter names a property, then the next statement tests that property's value for
			// equality.
			List<CFStmt> cf = new List<CFStmt>() { 
			        new CFStmt () { 
						Method = CFMethod.Predicate, 
						Params = new List<object> { NodeProperty } 
						}, 

					new CFStmt () { 
						Method = CFMethod.Predicate_eq, 
						Params = new List<object> { nodeId } 
					} 
			};

			return cf;
		}

		//
		// Prepare the condition filter query on child porperties we require to define an element
		// In this version we will limit the search to SQL Server instances only
		//
		public static List<CFStmt> BuildConditionFilterElementDetection(int nodeId, PollDefinitionElementInfo pollDefinitionElementInfo) {
            // Basics must be a PollDefinitionElementBasics or the cast throws.
            PollDefinitionElementBasics pollDefDetails = (PollDefinitionElementBasics)pollDefinitionElementInfo.Basics;

            List<CFStmt> cf = new List<CFStmt>() { 
			        new CFStmt () { 
						Method = CFMethod.Predicate, 
						Params = new List<object> { NodeProperty } 
						}, 

					new CFStmt () { 
						Method = CFMethod.Predicate_eq, 
						Params = new List<object> { nodeId } 
					},


			        new CFStmt () { 
						Method = CFMethod.Predicate, 
						Params = new List<object> { SubTypeProperty } 
						}, 

					new CFStmt () { 
						Method = CFMethod.Predicate_eq, 
						Params = new List<object> { pollDefDetails.SubTypeName } 
					}

			};

			return cf;
		}

		//
		// Prepare the condition filter query selecting the given poll definition
		//
		public static List<CFStmt> BuildConditionFilterPollDefinition(int pollDefinitionId) {
			List<CFStmt> cf = new List<CFStmt>() { 
			        new CFStmt () { 
						Method = CFMethod.Predicate, 
						Params = new List<object> { PollDefinitionIdProperty } 
						}, 

					new CFStmt () { 
						Method = CFMethod.Predicate_eq, 
						Params = new List<object> { pollDefinitionId } 
					} 
			};

			return cf;
		}

		//
		// Property fetch followed by a sort on the given parameter and criteria.
		//
		public static List<GFStmt> BuildGetFilter(List<int> getParams, int sortParam, SORT sortCriteria) {

			// Copied into a list of object because statement parameters are untyped.
			List<object> queryParameters = new List<object>();
			foreach (int p in getParams) {
				queryParameters.Add(p);
			}

			List<GFStmt> gf = new List<GFStmt> { 
					   new GFStmt() { 
						   Method = GFMethod.Props, 
						   Params = queryParameters
					   },

					new GFStmt () { 
						Method = GFMethod.AddToSortlist, 
						Params = new List<object> { sortParam, (int) sortCriteria} 
					} 
			};

			return gf;
		}


		//
		// Sometimes we wont need sort, simple list query based on condition filter
		//
		public static List<GFStmt> BuildGetFilter(List<int> getParams) {

			List<object> queryParameters = new List<object>();
			foreach (int p in getParams) {
				queryParameters.Add(p);
			}

			List<GFStmt> gf = new List<GFStmt> { 
					   new GFStmt() { 
						   Method = GFMethod.Props, 
						   Params = queryParameters
					   }
			};

			return gf;
		}


        /// <summary>
        /// Makes one entry per polled counter of each result object, plus one response time entry
        /// where that flag is set.
        /// </summary>
        internal static ObservableCollection<PollDefinitionElementInfo> ProcessPollDefinitionElementInfoCollection(IList iList, DispatcherObject dispatcherObject) {
            ObservableCollection<PollDefinitionElementInfo> pollDefInfoCollection = new ObservableCollection<PollDefinitionElementInfo>();

            // Every element must be a DTObject whose Values is a List of object in the order of
            // GETFILTER_PARAMS_COUNTER_QUERY, or the casts throw.
            foreach (DTObject node in iList) {

                // This value is the same for all counters, sub elements, elements in this poll definition item
                int nodeId = (int)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(NodeProperty)]);

                string nodeName = (string)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(NodeNameProperty)]);
                string nodeTitle = (string)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(NodeTitleProperty)]);

                // A result with no counters list makes the loop below throw.
                List<object> counters = (((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(CountersProperty)]) as List<object>;

                // Counter values are read with the same index table as the node, so counter
                // objects must be fetched with the same property order.
                foreach (DTObject counter in counters) {

                    // A new entry is created for every counter, but only those passing the check
                    // below are added.
                    PollDefinitionElementInfo pollDefinitionElementInfo = new PollDefinitionElementInfo(dispatcherObject);
                    PollDefinitionElementBasics pollDefDetails = (PollDefinitionElementBasics)pollDefinitionElementInfo.Basics;

                    // NOTE: This makes it clearer which properties are at the node level and applicable for all entries
                    pollDefinitionElementInfo.NodeId = nodeId;
                    pollDefDetails.NodeName = nodeName;
                    pollDefDetails.NodeTitle = nodeTitle;

                    pollDefDetails.InitialPollDefinitionId = (int)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(PollDefinitionIdProperty)]);
                    pollDefinitionElementInfo.PollDefinitionId = pollDefDetails.InitialPollDefinitionId;
                    pollDefDetails.SubTypeName = (string)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(SubTypeProperty)]);

                    pollDefinitionElementInfo.PollDefinitionName = (string)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(NameProperty)]);


                    // NOTE: exclude direct counters that are not polled (counter = C_NONE)
                    if ((int)(((List<object>)counter.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(CounterIdProperty)]) != NoCounterId) {

                        // Counter
                        pollDefDetails.CounterType = (string)(((List<object>)counter.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(CounterTypeProperty)]);
                        pollDefDetails.InitialCounterId = (int)(((List<object>)counter.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(CounterIdProperty)]);
                        pollDefinitionElementInfo.CounterId = pollDefDetails.InitialCounterId;

                        pollDefDetails.CounterName = (string)(((List<object>)counter.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(NameProperty)]);

                        pollDefInfoCollection.Add(pollDefinitionElementInfo);
                    }
                }

                // NOTE: If set to true append the response time pre-defined entry to the list
                if ((bool)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(ResponseTimeProperty)])) {

                    // NOTE: Here we treat the Response Time pollDefinition as any other pollDefinition
                    // in that it will have the nodeId and name set and counterId and counterName Set.
                    PollDefinitionElementInfo responseTimePollDefinitionInfo = new PollDefinitionElementInfo(dispatcherObject);
                    PollDefinitionElementBasics responseTimePollDefDetails = (PollDefinitionElementBasics)responseTimePollDefinitionInfo.Basics;

                    responseTimePollDefinitionInfo.NodeId = nodeId;
                    responseTimePollDefDetails.NodeName = nodeName;
                    responseTimePollDefDetails.NodeTitle = nodeTitle;

                    responseTimePollDefDetails.InitialPollDefinitionId = (int)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(PollDefinitionIdProperty)]);
                    responseTimePollDefinitionInfo.PollDefinitionId = responseTimePollDefDetails.InitialPollDefinitionId;
                    responseTimePollDefDetails.SubTypeName = (string)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(SubTypeProperty)]);

                    // Uses a fixed counter id rather than one read from the results.
                    responseTimePollDefDetails.InitialCounterId = ResponseTimeCounterId;
                    responseTimePollDefinitionInfo.CounterId = responseTimePollDefDetails.InitialCounterId;
                    // NOTE: We know this value is Time so we can use the constant value here
                    responseTimePollDefDetails.CounterType = "Time";
                    responseTimePollDefDetails.CounterName = "Response Time";

                    responseTimePollDefinitionInfo.PollDefinitionName = (string)(((List<object>)node.Values)[GETFILTER_PARAMS_COUNTER_QUERY.IndexOf(NameProperty)]);

                    pollDefInfoCollection.Add(responseTimePollDefinitionInfo);
                }
            }

            // An empty input list gives an empty collection.
            return pollDefInfoCollection;
        }

	}
}
