/*
 * Wraps a duplex WCF client for the agent's statistical value service behind a process-wide
 * singleton, and routes each request and its asynchronous answers to a UI observer by Guid. The
 * public request methods run the WCF call on a background task and return at once. Results come
 * back through the callback object, which forwards them to the internal Notify methods; these look
 * up the observer and invoke it on its Dispatcher. The channel is created lazily under the shared
 * _sync lock and given credentials and a session id from MainService. Close throws it away on
 * session changes, application exit, unhandled exceptions or non-Problem failures, so the next
 * access builds a fresh one. Observers must be attached before a request is made, because answers
 * for an unknown id are only logged or dropped.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Collections.Generic;

using Zalvarex.ControlCenter.SharedData;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference;

namespace Zalvarex.ControlCenter.Client.Model
{

    /// <summary>
    /// With ConcurrencyMode.Multiple, WCF may call these methods on several threads at once. With
    /// UseSynchronizationContext false, the calls are not marshalled to the UI thread; the Notify
    /// methods do that marshalling for each observer.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    class StatisticalValueServiceCallback : IStatisticalValueServiceCallback
    {
        /// <summary>
        /// Back-reference to the singleton, set once by its constructor, which is the only place a
        /// callback is created.
        /// </summary>
        private StatisticalValueService _service;

        public StatisticalValueServiceCallback(StatisticalValueService service)
        {
            _service = service;
        }

        /// <summary>
        /// Each callback only forwards. The observerId is the Guid the caller passed with the
        /// request, so it selects the observer registered through attach.
        /// </summary>
        public void StatValResultsAdded(Guid observerId, int progress, List<StatisticalValueResult> results)
        {
            _service.NotifyStatValResultsAdded(observerId, progress, results);
        }

        public void StatValGroupedResultsAdded(Guid observerId, int progress, List<StatisticalValueGroupedResult> results)
        {
            _service.NotifyStatValGroupedResultsAdded(observerId, progress, results);
        }

        /// <summary>
        /// Reached for problems reported by the agent; the same Notify method also serves locally
        /// caught failures of the request methods.
        /// </summary>
        public void ProblemOccurred(Guid observerId, Problem problem)
        {
            _service.NotifyProblemOccured(observerId, problem);
        }
    }

    /// <summary>
    /// Service layer to get informations about the counter values data from the Agent
    /// </summary>
    public class StatisticalValueService
    {
        private static StatisticalValueService _instance = null;
        /// <summary>
        /// Guards singleton creation and also every creation, configuration and release of the
        /// client, so those steps never interleave across threads.
        /// </summary>
        private static object _sync = new object();
        /// <summary>
        /// Although static, this is set by the constructor. It becomes the InstanceContext of every
        /// client built, so callbacks from any rebuilt channel reach the same service.
        /// </summary>
        private static StatisticalValueServiceCallback _callback = null;

        private StatisticalValueServiceClient _client;

        /// <summary>
        /// Keys are boxed Guids. Guid value equality lets a lookup with an equal Guid find the
        /// entry.
        /// </summary>
        private ConcurrentDictionary<object, IStatisticalValueServiceObserver> _observer = new ConcurrentDictionary<object, IStatisticalValueServiceObserver>();

        #region Constructor

        /// <summary>
        /// Subscribes to System.Windows.Application.Current events, so Instance must first be read
        /// after the WPF application object exists.
        /// </summary>
        private StatisticalValueService()
        {
            // The callback must exist before the first client is built, because the Client getter
            // wraps it in the InstanceContext.
            _callback = new StatisticalValueServiceCallback(this);

            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionEventHandler;
            System.Windows.Application.Current.DispatcherUnhandledException += UnhandledUIExceptionEventHandler;
            System.Windows.Application.Current.Exit += Application_Exit;

            // Session changes on MainService close this channel, so no client outlives the session
            // it was configured for.
            MainService.Instance.SessionClosed += MainService_SessionClosed;
            MainService.Instance.SessionCreated += MainService_SessionCreated;

            Logger.Instance.Information(Priority.Low, "Service created.");
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when session created
        /// </summary>
        public event EventHandler<SessionCreatedEventArgs> SessionCreated;

        /// <summary>
        /// Occurs when session closed
        /// </summary>
        public event EventHandler<SessionClosedEventArgs> SessionClosed;

        #endregion

        #region Properties

        /// <summary>
        /// The singleton
        /// </summary>
        public static StatisticalValueService Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock on every read after
                // creation. The inner test stops two threads that both saw null from constructing
                // two instances.
                if (_instance == null)
                {
                    lock (_sync)
                    {
                        if (_instance == null)
                        {
                            _instance = new StatisticalValueService();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Registeres an oberserver
        /// </summary>
        /// <param name="o">Observer to register</param>
        public void attach(Guid observerId, IStatisticalValueServiceObserver o)
        {
            // TryAdd keeps the first observer when the id is already registered. The new one is
            // ignored, but the attach is still logged.
            _observer.TryAdd(observerId, o);
            Logger.Instance.Information(Priority.Low, string.Format("Observer {0} attached.", observerId.ToString()));
        }


        /// <summary>
        /// Removes an observer
        /// </summary>
        /// <param name="observerId">Id of the observer to remove</param>
        public void detach(Guid observerId)
        {
            IStatisticalValueServiceObserver observer;
            // Removing an unknown id does nothing. Callbacks arriving later for a removed id are
            // dropped by the Notify methods.
            _observer.TryRemove(observerId, out observer);
            Logger.Instance.Information(Priority.Low, string.Format("Observer {0} detached.", observerId.ToString()));
        }

        // GetStatisticalValues
        public void GetStatisticalValues(Guid observerId, string timeZoneInfoId, DateTime startTime, DateTime endTime, List<CounterKey> counterInfos, bool fullResults)
        {
            // Returns at once. Results arrive later through StatValResultsAdded, and problems
            // through ProblemOccurred, both for observerId.
            Logger.Instance.Information(Priority.Low, string.Format("GetStatisticalValues {0}", observerId));
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Reading Client may rebuild the channel here if an earlier failure closed
                        // it.
                        Client.GetStatisticalValues(observerId, timeZoneInfoId, startTime, endTime, counterInfos, fullResults);
                    }
                    catch (FaultException<Problem> ex)
                    {
                        // FaultException<Problem> derives from FaultException, so it must be
                        // caught first. A Problem fault is reported by the service over a working
                        // channel, so only the observer is told and the channel stays open.
                        Logger.Instance.Exception(ex);
                        NotifyProblemOccured(observerId, ex.Detail);
                    }
                    catch (FaultException ex)
                    {
                        Logger.Instance.Exception(ex);
                        // Any other failure leaves the channel state uncertain, so it is closed
                        // and cleared before the observer hears of it. The next request then
                        // builds a new client.
                        Close();
                        NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Exception(ex);
                        Close();
                        NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                    }
                });
        }

        // SubscribeStatValHistories
        public void SubscribeStatValHistories(Guid observerId, string timeZoneInfoId, TimeSpan displayedTimeRange, List<CounterKey> counterInfos, bool fullResults)
        {
            // Same error pattern as GetStatisticalValues, but it registers a live subscription.
            // Results keep arriving for observerId until UnsubscribeStatValHistories is called
            // with the same id.
            Logger.Instance.Information(Priority.Low, string.Format("SubscribeStatValHistories {0}", observerId));
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Client.SubscribeStatValHistories(observerId, timeZoneInfoId, displayedTimeRange, counterInfos, fullResults);
                }
                catch (FaultException<Problem> ex)
                {
                    Logger.Instance.Exception(ex);
                    NotifyProblemOccured(observerId, ex.Detail);
                }
                catch (FaultException ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
            });
        }

        // UnsubscribeStatValHistories
        public void UnsubscribeStatValHistories(Guid observerId)
        {
            // Ends the subscription on the agent only. The local observer stays attached, so
            // callbacks already in flight can still reach it.
            Logger.Instance.Information(Priority.Low, string.Format("UnsubscribeStatValHistories {0}", observerId));
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Client.UnsubscribeStatValHistories(observerId);
                }
                catch (FaultException<Problem> ex)
                {
                    Logger.Instance.Exception(ex);
                    NotifyProblemOccured(observerId, ex.Detail);
                }
                catch (FaultException ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
            });
        }

        // GetStatisticalValuesGrouped
        public void GetStatisticalValuesGrouped(Guid observerId, string timeZoneInfoId, DateTime startTime, DateTime endTime, List<CounterKey> counterInfos, bool fullResults, GroupingInterval groupingInterval)
        {
            // Grouped counterpart of GetStatisticalValues; its answers arrive through
            // StatValGroupedResultsAdded instead.
            Logger.Instance.Information(Priority.Low, string.Format("GetStatisticalValuesGrouped {0}", observerId));
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Client.GetStatisticalValuesGrouped(observerId, timeZoneInfoId, startTime, endTime, counterInfos, fullResults, groupingInterval);
                }
                catch (FaultException<Problem> ex)
                {
                    Logger.Instance.Exception(ex);
                    NotifyProblemOccured(observerId, ex.Detail);
                }
                catch (FaultException ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
            });
        }

        // SubscribeStatValGroupedHistories
        public void SubscribeStatValGroupedHistories(Guid observerId, string timeZoneInfoId, TimeSpan displayedTimeRange, List<CounterKey> counterInfos, bool fullResults, GroupingInterval groupingInterval)
        {
            // Grouped live subscription, ended by UnsubscribeStatValGroupedHistories with the same
            // observerId.
            Logger.Instance.Information(Priority.Low, string.Format("SubscribeStatValGroupedHistories {0}", observerId));
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Client.SubscribeStatValGroupedHistories(observerId, timeZoneInfoId, displayedTimeRange, counterInfos, fullResults, groupingInterval);
                }
                catch (FaultException<Problem> ex)
                {
                    Logger.Instance.Exception(ex);
                    NotifyProblemOccured(observerId, ex.Detail);
                }
                catch (FaultException ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
            });
        }

        // UnsubscribeStatValGroupedHistories
        public void UnsubscribeStatValGroupedHistories(Guid observerId)
        {
            // Like UnsubscribeStatValHistories, it leaves the local observer attached.
            Logger.Instance.Information(Priority.Low, string.Format("UnsubscribeStatValGroupedHistories {0}", observerId));
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Client.UnsubscribeStatValGroupedHistories(observerId);
                }
                catch (FaultException<Problem> ex)
                {
                    Logger.Instance.Exception(ex);
                    NotifyProblemOccured(observerId, ex.Detail);
                }
                catch (FaultException ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    Close();
                    NotifyProblemOccured(observerId, new Problem { Message = ex.Message });
                }
            });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called only from MainServiceConnected while _sync is held. There is no observer to
        /// report to, so failures are only logged; non-Problem failures also close the channel.
        /// </summary>
        private void SetSessionId(string sessionId)
        {
            try
            {
                // When reached from the Client getter, _client is already assigned, so this read
                // returns the channel being set up instead of building another.
                Client.SetSessionId(sessionId);
                Logger.Instance.Information(Priority.Low, string.Format("Session ID changed: {0}", sessionId));
            }
            catch (FaultException<Problem> ex)
            {
                Logger.Instance.Exception(ex);
            }
            catch (FaultException ex)
            {
                Logger.Instance.Exception(ex);
                Close();
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                Close();
            }
        }

        #endregion

        #region Internals

        internal void NotifyStatValResultsAdded(Guid observerId, int progress, List<StatisticalValueResult> results)
        {

                IStatisticalValueServiceObserver observer;
                // If no observer is found, the results are dropped. StartNew keeps the WCF
                // callback thread free, while Dispatcher.Invoke blocks until the UI thread has run
                // the observer method.
                if (_observer.TryGetValue(observerId, out observer))
                    Task.Factory.StartNew(() => observer.Dispatcher.Invoke((Action)(() => observer.StatValResultsAdded(progress, results))));
        }

        internal void NotifyStatValGroupedResultsAdded(Guid observerId, int progress, List<StatisticalValueGroupedResult> results)
        {

            IStatisticalValueServiceObserver observer;
                // Same lookup and marshalling as NotifyStatValResultsAdded, but for grouped
                // results.
                if (_observer.TryGetValue(observerId, out observer))
                    Task.Factory.StartNew(() => observer.Dispatcher.Invoke((Action)(() => observer.StatValGroupedResultsAdded(progress, results))));
        }

        internal void NotifyProblemOccured(Guid observerId, Problem problem)
        {

            // Logging happens before the lookup, so problems are recorded even when no observer is
            // attached. Warnings go to the low-priority warning log; everything else goes to the
            // error log.
            if (problem.IsWarning)
                Logger.Instance.Warning(Priority.Low, string.Format("Warning observer {0}: {1}", observerId.ToString(), problem.Message));
            else
                Logger.Instance.Error(string.Format("Error observer {0}: {1}", observerId.ToString(), problem.Message));

            // The observer is captured at lookup time, so a detach after this point does not stop
            // the delivery.
            IStatisticalValueServiceObserver observer;
                if (_observer.TryGetValue(observerId, out observer))
                    Task.Factory.StartNew(() => observer.Dispatcher.Invoke((Action)(() => observer.ProblemOccurred(problem))));
        }

        #endregion

        #region EventHandlers

        private void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Instance.Information(Priority.Low, "Unhandled exception -> service will be closed...");
            // Drops the channel so it is not left open when the process may be going down.
            Close();
        }

        private void UnhandledUIExceptionEventHandler(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Instance.Information(Priority.Low, "Unhandled UI exception -> service will be closed...");
            // Closes the channel but leaves e.Handled untouched, so WPF's normal handling of the
            // exception still applies.
            Close();
        }

        private void Application_Exit(object sender, System.Windows.ExitEventArgs e)
        {
            Logger.Instance.Information(Priority.Low, "Application exit -> service will be closed...");
            Close();
        }

        private void MainServiceConnected(string sessionId)
        {
            // This runs inside the Client getter, which already holds _sync. Monitor locks are
            // reentrant for the same thread, so taking the lock again does not deadlock.
            lock (_sync)
            {
                // Copies the user name, password and domain into a new NetworkCredential. When
                // MainService has no credential, an empty NetworkCredential is set instead.
                if (MainService.Instance.NetworkCredential != null)
                {
                    Client.ClientCredentials.Windows.ClientCredential = new System.Net.NetworkCredential(MainService.Instance.NetworkCredential.UserName, MainService.Instance.NetworkCredential.Password, MainService.Instance.NetworkCredential.Domain);
                }
                else
                    Client.ClientCredentials.Windows.ClientCredential = new System.Net.NetworkCredential();

                // Credentials are set first, so the SetSessionId call already goes out with them.
                SetSessionId(sessionId);
            }
        }

        private void Close()
        {
            lock (_sync)
            {
                try
                {
                    // Only an Opened channel is closed gracefully. Created, Opening, Closing and
                    // Faulted channels are aborted, because Close on a faulted channel throws. An
                    // already Closed channel needs nothing.
                    switch (Client.State)
                    {
                        case CommunicationState.Opened:
                            Client.Close();
                            break;
                        case CommunicationState.Closed:
                            break;
                        default:
                            Client.Abort();
                            break;  
                    }
                }
                catch (FaultException<Problem> ex)
                {
                    Logger.Instance.Exception(ex);
                }
                catch (FaultException ex)
                {
                    Logger.Instance.Exception(ex);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                }
                finally
                {
                    Logger.Instance.Information(Priority.Low, "Service closed.");
                    // Runs in finally, so the reference is dropped even if Close or Abort threw.
                    // The setter logs, and the next Client read builds a new channel.
                    Client = null;
                }
            }
        }

        private void MainService_SessionClosed(object sender, SessionClosedEventArgs e)
        {
            // Closing first makes the next request build a client with the current credentials and
            // session id.
            Close();
            Logger.Instance.Information(Priority.Low, string.Format("Session {0} closed.", e.SessionId));

            // Subscribers receive this service as the sender and MainService's event args
            // unchanged.
            if (SessionClosed != null)
                SessionClosed(this, e);
        }

        private void MainService_SessionCreated(object sender, SessionCreatedEventArgs e)
        {
            // Same reasoning as for SessionClosed: the old channel belongs to the previous
            // session.
            Close();
            Logger.Instance.Information(Priority.Low, string.Format("Session {0} created.", e.SessionId));

            if (SessionCreated != null)
                SessionCreated(this, e);
        }
        #endregion

        #region Client

        /// <summary>
        /// The WCF service client
        /// </summary>
        private StatisticalValueServiceClient Client
        {
            get
            {
                // Uses the same lock as Close and the singleton, so one thread cannot build a
                // channel while another is dropping it.
                lock (_sync)
                {
                    if (_client == null)
                    {
                        // Without an endpoint address, null is returned and nothing is cached, so
                        // a later read tries again.
                        if (MainService.Instance.EndpointAddress == null)
                            return null;

                        _client = new StatisticalValueServiceClient(
                            new InstanceContext(_callback),
                            "StatisticalValueService",
                            new EndpointAddress(
                                new Uri(string.Format("net.tcp://{0}/StatisticalValueService", MainService.Instance.EndpointAddress), UriKind.RelativeOrAbsolute),
                                EndpointIdentity.CreateSpnIdentity(MainService.Instance.EndpointAddress),
                                new AddressHeader[] { }));
                        // _client is assigned before this call, so the nested Client reads in
                        // MainServiceConnected and SetSessionId get this instance instead of
                        // recursing. When not logged in, this channel gets no credentials or
                        // session id.
                        if (MainService.Instance.IsLoggedIn)
                            MainServiceConnected(MainService.Instance.SessionId);
                    }
                }

                return _client;
            }
            set
            {
                lock (_sync)
                {
                    // Close is the only code that assigns here, and it always passes null.
                    _client = value;
                    Logger.Instance.Information(Priority.Low, "Service destroyed.");
                }
            }
        }

        #endregion
    }
}
