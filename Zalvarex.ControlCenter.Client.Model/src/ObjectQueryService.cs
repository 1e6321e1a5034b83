using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Windows;
using System.Collections.Concurrent;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Provides a proxy for server-sided ObjectQueryService. The service client
    /// implementation provides automatic connection handling to avoid any almost service method calls
    /// failures.
    /// </summary>
    public class ObjectQueryService
    {
        /// <summary>
        /// Property ids of query objects (DTObject.Keys).
        /// </summary>
        public enum AttributeInternalIds : int
        {
            /// <summary>The class of a node, as the node tree fetches it.</summary>
            Type = 1537,
        }

        /// <summary>
        /// Values of the Type property.
        /// </summary>
        public enum TypeIds : int
        {
            /// <summary>A saved dashboard; the same id as its persist object type.</summary>
            Dashboard = (int)SharedData.Main.PersistObjectType.DASHBOARD,
        }

        #region Properties

        /// <summary>
        /// Provides access to the singleton instance of this class.
        /// </summary>
        public static ObjectQueryService Instance
        {
            // Double-checked lock. The outer null test skips locking once the instance exists, and
            // the inner test stops two racing threads from each constructing one. The first read
            // must happen inside a running WPF application, because the constructor subscribes to
            // Application.Current events.
            get
            {
                if (_instance == null)
                    lock (_sync)
                        if (_instance == null)
                            _instance = new ObjectQueryService();

                return _instance;
            }
        }

        /// <summary>
        /// Gets or sets the service client.
        /// </summary>
        private ObjectQueryServiceClient Client
        {
            get
            {
                // The same _sync guards creation, credential setup and Close, so they never
                // interleave. Monitor locks are reentrant, which lets MainServiceConnected take
                // _sync again from inside this getter.
                lock (_sync)
                {
                    if (_client == null)
                    {
                        // No client is built, and null is returned, until the main service knows
                        // an endpoint address.
                        if (MainService.Instance.EndpointAddress == null)
                            return null;

                        _client = new ObjectQueryServiceClient(new InstanceContext(_callback), "ObjectQueryService",
                            new EndpointAddress(new Uri(String.Format("net.tcp://{0}/ObjectQueryService",
                                MainService.Instance.EndpointAddress)), EndpointIdentity.CreateSpnIdentity(MainService.Instance.EndpointAddress)));

                        // _client is already assigned here, so the Client reads inside
                        // MainServiceConnected return this object instead of building another. A
                        // client created during a running session, for example after Close, gets
                        // credentials and the session id at once.
                        if (MainService.Instance.IsLoggedIn)
                            MainServiceConnected(MainService.Instance.SessionId);
                    }

                    return _client;
                }
            }

            set
            {
                lock (_sync)
                {
                    // Close is the only writer shown, and it always assigns null, so the next
                    // Client read builds a new connection.
                    _client = value;
                    Logger.Instance.Information(Priority.Medium, "Service destroyed.");
                }
            }
        }
        #endregion //Properties

        #region Fields

        /// <summary>
        /// Client's static fields.
        /// </summary>
        private static ObjectQueryService _instance = null;
        private static Object _sync = new Object();
        private static ObjectQueryServiceCallback _callback = null;

        /// <summary>
        /// Field for storing service client.
        /// </summary>
        private ObjectQueryServiceClient _client;

        /// <summary>
        /// Holds the attached observers by their IDs.
        /// </summary>
        private ConcurrentDictionary<object, IObjectQueryServiceObserver> _observer = new ConcurrentDictionary<object, IObjectQueryServiceObserver>();
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectQueryService"/> class.
        /// </summary>
        private ObjectQueryService()
        {
            // The connection is closed on every path that ends the process or changes the session:
            // unhandled exceptions on any thread, unhandled dispatcher exceptions, application
            // exit, and session creation or closing.
            _callback = new ObjectQueryServiceCallback(this);
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionEventHandler;
            Application.Current.DispatcherUnhandledException += UnhandledUIExceptionEventHandler;
            Application.Current.Exit += Application_Exit;
            MainService.Instance.SessionClosed += MainService_SessionClosed;
            MainService.Instance.SessionCreated += MainService_SessionCreated;
            Logger.Instance.Information(Priority.Medium, "Service created.");
        }
        #endregion Constructors


        #region Events

        /// <summary>
        /// Occurs when a session has been created.
        /// </summary>
        public event EventHandler<SessionCreatedEventArgs> SessionCreated;

        /// <summary>
        /// Occurs when a session has been closed.
        /// </summary>
        public event EventHandler<SessionClosedEventArgs> SessionClosed;
        #endregion Events

        #region Methods

        /// <summary>
        /// Attach the specified observer to the service.
        /// </summary>
        /// <param name="observerId">The ID of the observer.</param>
        /// <param name="o">The observer to attach.</param>
        public void attach(Guid observerId, IObjectQueryServiceObserver o)
        {
            // A duplicate id keeps the observer already attached, and the new one is ignored
            // without error.
            _observer.TryAdd(observerId, o);
            Logger.Instance.Information(Priority.Medium, String.Format("Observer {0} attached.", observerId.ToString()));
        }

        /// <summary>
        /// Detach the specified observer from the service.
        /// </summary>
        /// <param name="observerId">The ID of the observer.</param>
        public void detach(Guid observerId)
        {
            IObjectQueryServiceObserver obs;
            // Detaching an unknown id changes nothing, but the detach is still logged.
            _observer.TryRemove(observerId, out obs);
            Logger.Instance.Information(Priority.Medium, String.Format("Observer {0} detached.", observerId.ToString()));
        }

        /// <summary>
        /// Creates a subscription and sends subscription request to the
        /// server.
        /// </summary>
        /// <param name="observerId">The ID of the observer.</param>
        /// <param name="sharedBufferName">Name of the shared buffer.</param>
        /// <param name="getFilter">The GET filters.</param>
        /// <param name="cndFilter">The CND filters.</param>
        public void Subscribe(Guid observerId, String sharedBufferName, System.Collections.Generic.List<GFStmt> getFilter, System.Collections.Generic.List<CFStmt> cndFilter)
        {
            // Runs on a thread pool task, so the caller returns before the server answers.
            // Failures reach the caller only through its observer's ProblemOccured.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Logger.Instance.Information(Priority.Medium, String.Format("Subscribe observer {0}.", observerId.ToString()));
                    Client.Subscribe(observerId, sharedBufferName, getFilter, cndFilter);
                    Logger.Instance.Information(Priority.Medium, String.Format("Observer {0} subscribed.", observerId.ToString()));
                }
                catch (FaultException<Problem> ex)
                {
                    // A typed Problem fault is an answer from the server, so the connection is
                    // kept and the detail is passed on unchanged.
                    Logger.Instance.Exception(ex);
                    NotifyProblemOccured(observerId, ex.Detail);
                }
                catch (FaultException ex)
                {
                    Logger.Instance.Exception(ex);
                    // Any other failure discards the client before the observer is told, so a call
                    // made in response builds a fresh connection. The catch order is required:
                    // FaultException<Problem> before FaultException before Exception.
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

        /// <summary>
        /// Unsubscribes the specified observer from the server.
        /// </summary>
        /// <param name="observerId">The Id of the observer.</param>
        public void Unsubscribe(Guid observerId)
        {
            // Unlike Subscribe, this runs synchronously on the caller's thread, with the same
            // fault handling.
            try
            {
                Logger.Instance.Information(Priority.Medium, String.Format("Unsubscribe observer {0}.", observerId.ToString()));
                Client.Unsubscribe(observerId);
                Logger.Instance.Information(Priority.Medium, String.Format("Observer {0} unsubscribed.", observerId.ToString()));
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
        }

        /// <summary>
        /// Change the filter condition of the specified observer.
        /// </summary>
        /// <param name="observerId">The ID of the observer.</param>
        /// <param name="newCndFilter">The new CND filters.</param>
        public void ChangeCondition(Guid observerId, System.Collections.Generic.List<CFStmt> newCndFilter)
        {
            // Same asynchronous pattern and fault handling as Subscribe.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Logger.Instance.Information(Priority.Medium, String.Format("Change filter condition of observer {0}.", observerId.ToString()));
                    Client.ChangeCondition(observerId, newCndFilter);
                    Logger.Instance.Information(Priority.Medium, String.Format("Filter condition of observer {0} changed.", observerId.ToString()));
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

        /// <summary>
        /// Executes a query on the shared buffer on the server.
        /// </summary>
        /// <param name="observerId">The ID of the observer to execute.</param>
        /// <param name="sharedBufferName">Name of the shared buffer.</param>
        /// <param name="getFilter">The GET filters.</param>
        /// <param name="cndFilter">The CND filters.</param>
        public void ExecuteQuery(Guid observerId, String sharedBufferName, System.Collections.Generic.List<GFStmt> getFilter, System.Collections.Generic.List<CFStmt> cndFilter)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Logger.Instance.Information(Priority.Medium, String.Format("Execute observer {0}.", observerId.ToString()));
                    Client.ExecuteQuery(observerId, sharedBufferName, getFilter, cndFilter);
                    Logger.Instance.Information(Priority.Medium, String.Format("Observer {0} executed.", observerId.ToString()));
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

        /// <summary>
        /// Set session during connect.
        /// </summary>
        /// <param name="sessionId"></param>
        private void SetSessionId(String sessionId)
        {
            try
            {
                Client.SetSessionId(sessionId);
                Logger.Instance.Information(Priority.Medium, String.Format("Session ID changed: {0}", sessionId));
            }
            catch (FaultException<Problem> ex)
            {
                // No observer is involved here, so a Problem fault is only logged.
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

        /// <summary>
        /// Handles the Exit event of the Application control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ExitEventArgs"/> instance containing the event data.</param>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, "Application exit -> service will be closed...");
            Close();
        }

        ///<summary>
        ///Handles connection request.
        ///</summary>
        private void MainServiceConnected(string sessionId)
        {
            lock (_sync)
            {
                // Credentials are set before SetSessionId, whose call opens the channel, and WCF
                // rejects credential changes once a channel is open. A copy of the stored
                // credential is assigned. With none stored, an empty NetworkCredential is used.
                if (MainService.Instance.NetworkCredential != null)
                    Client.ClientCredentials.Windows.ClientCredential =
                        new System.Net.NetworkCredential(MainService.Instance.NetworkCredential.UserName, MainService.Instance.NetworkCredential.Password, MainService.Instance.NetworkCredential.Domain);
                else
                    Client.ClientCredentials.Windows.ClientCredential = new System.Net.NetworkCredential();

                SetSessionId(sessionId);
            }
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        private void Close()
        {
            lock (_sync)
            {
                try
                {
                    // Opened gets a graceful Close and Closed needs nothing. Every other state,
                    // including Faulted, is aborted, because Close on a faulted channel throws.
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
                    // The finally drops the client whatever happened above, so the next Client
                    // read reconnects.
                    Logger.Instance.Information(Priority.Medium, "Service closed.");
                    Client = null;
                }
            }
        }

        /// <summary>
        /// Called when [unhandled exception].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, "Unhandled exception -> service will be closed...");
            // Only releases the connection. The exception itself is left to the runtime.
            Close();
        }

        /// <summary>
        /// Called when [unhandled UI exception].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DispatcherUnhandledExceptionEventArgs"/> instance containing the event data.</param>
        void UnhandledUIExceptionEventHandler(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, "Unhandled UI exception -> service will be closed...");
            // e.Handled is left unchanged, so the dispatcher's default handling still applies
            // after the close.
            Close();
        }

        /// <summary>
        /// Handles the SessionClosed event of the MainService.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SessionClosedEventArgs"/> instance containing the event data.</param>
        void MainService_SessionClosed(object sender, SessionClosedEventArgs e)
        {
            // The connection is dropped before subscribers hear of the event, so any call they
            // make builds a client for the current session state. Subscribers receive the
            // MainService event args with this instance as sender.
            Close();
            Logger.Instance.Information(Priority.Medium, string.Format("Session {0} closed.", e.SessionId));

            if (SessionClosed != null)
                SessionClosed(this, e);
        }

        /// <summary>
        /// Handles the SessionCreated event of the MainService.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SessionCreatedEventArgs"/> instance containing the event data.</param>
        void MainService_SessionCreated(object sender, SessionCreatedEventArgs e)
        {
            // Same order for a new session: the old connection goes first. While IsLoggedIn is
            // true, the next Client read then sends the new session id.
            Close();
            Logger.Instance.Information(Priority.Medium, string.Format("Session {0} created.", e.SessionId));

            if (SessionCreated != null)
                SessionCreated(this, e);
        }
        #endregion Methods

        #region Client call-backs
        /// <summary>
        /// Notify the observer that the collection has changed
        /// </summary>
        /// <param name="observerId">The ID of the observer to notify</param>
        /// <param name="progress">Progress information</param>
        /// <param name="action">The action that the observer have to execute.</param>
        /// <param name="changedItems">Item changed</param>
        internal void NotityCollectionChanged(Guid observerId, int progress, ChangeAction action, System.Collections.Generic.List<DTObject> changedItems)
        {
            IObjectQueryServiceObserver o;

            // Updates for observers that are not attached, or were already detached, are dropped
            // silently.
            if (_observer.TryGetValue(observerId, out o))
            {
                // Dispatcher.Invoke blocks until the observer's dispatcher runs the delegate. The
                // extra task keeps the server callback thread from waiting on it.
                Task.Factory.StartNew(() =>
                {
                    o.Dispatcher.Invoke((Action)delegate()
                    {
                        o.CollectionChanged(observerId, progress, action, changedItems);
                    });
                });
            }
        }

        /// <summary>
        /// Notify the observer that the problem occured
        /// </summary>
        /// <param name="observerId">The ID of the observer to notify</param>
        /// <param name="problem">Problem item.</param>
        internal void NotifyProblemOccured(Guid observerId, Problem problem)
        {
            IObjectQueryServiceObserver o;

            // problem must not be null. The problem is logged even when no observer is attached to
            // receive it.
            if (problem.IsWarning)
                Logger.Instance.Warning(Priority.Medium, String.Format("Observer {0} Warning {1}: ", observerId.ToString(), problem.Message));
            else
                Logger.Instance.Error(String.Format("Observer {0} Error {1}: ", observerId.ToString(), problem.Message));

            if (_observer.TryGetValue(observerId, out o))
            {
                Task.Factory.StartNew(() =>
                {
                    o.Dispatcher.Invoke((Action)delegate()
                    {
                        o.ProblemOccured(observerId, problem);
                    });
                });
            }
        }
        #endregion
    }
}
