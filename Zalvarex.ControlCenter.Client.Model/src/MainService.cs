/*
 * Acts as the client-side gateway to a duplex WCF service over net.tcp: it lazily builds a proxy
 * from the configured server address, logs in with Windows credentials, and forwards object load,
 * save, delete and name checks, log file download and PNG image fetching to the server. Session
 * state (session ID, server version, logged-in user, login flag) lives on the singleton and is
 * published through PropertyChanged. Events are raised by Notify methods that marshal each handler
 * onto its WPF dispatcher when the handler's target is a DispatcherObject. The static lock _sync
 * guards the proxy, the session ID and the stored credential. EndpointAddress must be set before
 * any call reaches the proxy, and communication failures close the proxy, which clears the session
 * and raises SessionClosed and, unless the application is exiting, Reconnect.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Ionic.Zip;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.SharedData;
using Zalvarex.ControlCenter.SharedData.Main;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Implement the client side of the Iclient <-> server API. This is a Singleton class.
    /// </summary>
    public class MainService : INotifyPropertyChanged
    {
        /// <summary>
        /// Each event is raised by a matching Notify method. LoginFailed, SessionCreated,
        /// SessionClosed and Reconnect come from this class's own login and close logic;
        /// ServerMessage, PrivilegesChanged, LicensesChanged and UserDeleted are raised only
        /// through internal Notify methods that this class never calls itself.
        /// </summary>
        public event EventHandler<LoginFailedEventArgs>      LoginFailed;
        public event EventHandler<SessionCreatedEventArgs>   SessionCreated;
        public event EventHandler<SessionClosedEventArgs>    SessionClosed;
        public event EventHandler<ServerMessageEventArgs>    ServerMessage;
        public event EventHandler<PrivilegesEventArgs>       PrivilegesChanged;
        public event EventHandler<LicensesEventArgs>         LicensesChanged;
        public event EventHandler<UserDeletedEventArgs>      UserDeleted;
        /// <summary>
        /// Raised only by Close(false): after a failed login, after a communication failure in a
        /// service call, and after a SERVER_SHUTDOWN server message. Closes caused by application
        /// exit or unhandled exceptions do not raise it.
        /// </summary>
        public event EventHandler                            Reconnect;
        public event PropertyChangedEventHandler             PropertyChanged;

        /// <summary>
        /// The single model instance
        /// </summary>
        public static MainService Instance
        {
            // Double-checked locking: the outer null test skips the lock once the instance exists,
            // and the inner test keeps two threads that both saw null from creating two instances.
            get
            {
                if (_instance == null)
                {
                    lock (_sync)
                    {
                        if (_instance == null)
                            _instance = new MainService();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Cache for all images to prevent unnecessary network traffic.
        /// </summary>
        private ConcurrentDictionary<ImageKey, ImageSource>  _imageCache = new ConcurrentDictionary<ImageKey, ImageSource>();

        /// <summary>
        /// Return the current Session ID of the WCF Communication
        /// </summary>
        public String SessionId
        {
            // Read without the lock, so a reader may see the old value while the setter is running
            // on another thread.
            get { return _sessionId; }
            private set
            {
                // Only the write is locked. The log line and notifications run outside the lock
                // unless the caller already holds _sync, as the Client setter does.
                lock (_sync) { _sessionId = value; }
                Logger.Instance.Information(Priority.Medium, string.Format("Session ID changed: {0}", _sessionId));
                NotifyPropertyChanged("SessionId");
                // A non-empty ID marks the client as logged in. The empty string, which the Client
                // setter writes whenever the proxy is replaced or cleared, resets both the login
                // flag and the server version.
                if (_sessionId != String.Empty)
                {
                    IsLoggedIn = true;
                }
                else
                {
                    IsLoggedIn = false;
                    ServerVersion = null;
                }
            }
        }
        /// <summary>
        /// Starts empty so the client counts as logged out until Login stores a server session ID.
        /// </summary>
        private String _sessionId = "";

        /// <summary>
        /// Return the address (server:port) of the server
        /// </summary>
        public String EndpointAddress
        {
            get { return _endpointAddress; }
            set
            {
                // Only the stored copy is lowercased. Server name and port below are split from
                // the original value, so ServerName keeps its case.
                _endpointAddress = value.ToLower();
                Logger.Instance.Information(Priority.Medium, string.Format("ControlCenter Server: {0}", _endpointAddress));
                NotifyPropertyChanged("EndpointAddress");
                // Expects "host:port". For "Host1:8081" the field becomes "host1:8081", ServerName
                // "Host1" and ServerPort 8081. A value with no colon throws
                // IndexOutOfRangeException and a non-numeric port throws FormatException, in both
                // cases after the address field has already been updated.
                var elements = value.Split(':');
                ServerName = elements[0];
                ServerPort = int.Parse(elements[1]);
            }
        }
        private String _endpointAddress;

        /// <summary>
        /// Returns the name of the server.
        /// </summary>
        public String ServerName
        {
            get { return _serverName; }
            private set { _serverName = value; NotifyPropertyChanged("ServerName"); }
        }
        private String _serverName;

        /// <summary>
        /// Returns the port which is used by the server.
        /// </summary>
        public Int32 ServerPort
        {
            get { return _serverPort; }
            private set { _serverPort = value; NotifyPropertyChanged("ServerPort"); }
        }
        private Int32 _serverPort;

        /// <summary>
        /// Returns the version of the server.
        /// </summary>
        public Version ServerVersion
        {
            get { return _serverVersion; }
            private set { _serverVersion = value; NotifyPropertyChanged("ServerVersion"); }
        }
        private Version _serverVersion;


        
        /// <summary>
        /// Set from the login result and cleared to null by Close.
        /// </summary>
        public UserInfo LoggedInUser
        {
            get { return _loggedInUser; }
            private set { _loggedInUser = value; NotifyPropertyChanged("LoggedInUser"); }
        }
        private UserInfo _loggedInUser;

        /// <summary>
        /// Changed only by the SessionId setter, so it follows whether a session ID is present.
        /// </summary>
        public bool IsLoggedIn
        {
            get { return _isLoggedIn; }
            private set { _isLoggedIn = value; NotifyPropertyChanged("IsLoggedIn"); }
        }
        private bool _isLoggedIn = false;


        /// <summary>
        /// Singleton -> prevent creation via 'new' operator.
        /// </summary>
        private MainService()
        {
            // The callback object is created once and wrapped in a new InstanceContext for each
            // proxy the Client getter builds, so server callbacks reach this instance across
            // reconnects.
            _callback = new MainServiceCallback(this);
            // Requires a running WPF Application; Application.Current is null otherwise, and
            // construction would throw here.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionEventHandler;
            System.Windows.Application.Current.DispatcherUnhandledException += UnhandledUIExceptionEventHandler;
            System.Windows.Application.Current.Exit += Application_Exit;
            Logger.Instance.Information(Priority.Medium, "Service created.");
        }
        private static MainService _instance = null;
        /// <summary>
        /// Shared by the singleton creation, the proxy, the session ID and the credential; C# lock
        /// is reentrant, which the nested locking in Login, Close and the Client setter depends on.
        /// </summary>
        private static object _sync = new object();
        private static MainServiceCallback _callback = null;

        /// <summary>
        /// Runs the function under _sync and returns its result. An exception releases the lock and
        /// propagates to the caller.
        /// </summary>
        private static T RunLocked<T>(Func<T> action)
        {
            lock (_sync) { return action(); }
        }

        /// <summary>
        /// Login to the server using the SSO
        /// </summary>
        public void Login()
        {
            Logger.Instance.Information(Priority.Medium, "Login using Single Sign-On.");
            try
            {
                // _sync is held only while the proxy is prepared and the login call runs. It is
                // taken again inside Client on this thread; Monitor locks are reentrant, so this
                // does not block.
                var sessionInfo = RunLocked(() =>
                {
                    // Clears the stored explicit credential, and the empty NetworkCredential
                    // replaces any user, password and domain left on the proxy by an earlier
                    // explicit login.
                    _networkCredential = null;
                    Client.ClientCredentials.Windows.ClientCredential = new NetworkCredential();
                    // Sends the current UI culture name (for example "de-DE") with the login
                    // request.
                    return Client.Login(CultureInfo.CurrentUICulture.Name);
                });
                // Session fields are set outside the lock, so the SessionId setter's notifications
                // run without holding _sync.
                SessionId = sessionInfo.SessionId;
                ServerVersion = sessionInfo.ServerVersion;
                LoggedInUser = sessionInfo.CurrentUser;
                // SessionCreated handlers on a dispatcher run through a blocking Invoke. Login
                // returns only after every handler has finished.
                NotifySessionCreated(SessionId, LoggedInUser);
                Logger.Instance.Information(Priority.Medium, string.Format("Session created: {0}", SessionId));
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
                // Catch order matters because FaultException<Problem> derives from FaultException,
                // which derives from Exception. Each failure is reported on a thread-pool task, so
                // Login returns without waiting; the task raises LoginFailed first and then closes
                // the proxy, which raises SessionClosed and Reconnect.
                Task.Factory.StartNew(() => 
                    { 
                        NotifyLoginFailed(fe.Message);
                        Close(false);
                    });
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Task.Factory.StartNew(() => 
                    { 
                        NotifyLoginFailed(fe.Message);
                        Close(false);
                    });
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Task.Factory.StartNew(() => 
                    { 
                        NotifyLoginFailed(e.Message);
                        Close(false);
                    });
            }
        }

        /// <summary>
        /// Login to the server using UserId, Password und Domainname.
        /// </summary>
        /// <param name="user">User name</param>
        /// <param name="password">Password</param>
        /// <param name="domain">Domain name</param>
        public void Login(String user, SecureString password, String domain)
        {
            // Only domain and user name are logged; the password stays in the SecureString.
            Logger.Instance.Information(Priority.Medium, string.Format("Login user: {0}/{1}", domain, user));
            try
            {
                var sessionInfo = RunLocked(() =>
                {
                    // Kept for the internal NetworkCredential property. The proxy gets its own
                    // NetworkCredential built from the same three arguments.
                    _networkCredential = new NetworkCredential(user, password, domain);
                    Client.ClientCredentials.Windows.ClientCredential = new NetworkCredential(user, password, domain);
                    return Client.Login(CultureInfo.CurrentUICulture.Name);
                });
                SessionId = sessionInfo.SessionId;
                ServerVersion = sessionInfo.ServerVersion;
                LoggedInUser = sessionInfo.CurrentUser;
                NotifySessionCreated(SessionId, LoggedInUser);
                Logger.Instance.Information(Priority.Medium, string.Format("Session created: {0}", SessionId));
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
                Task.Factory.StartNew(() =>
                {
                    NotifyLoginFailed(fe.Message);
                    Close(false);
                });
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Task.Factory.StartNew(() =>
                {
                    NotifyLoginFailed(fe.Message);
                    Close(false);
                });
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Task.Factory.StartNew(() =>
                {
                    NotifyLoginFailed(e.Message);
                    Close(false);
                });
            }
        }

        /// <summary>
        /// Close the service
        /// </summary>
        public void Close(bool applicationExit)
        {
            try
            {
                lock (_sync)
                {
                    // An open channel is closed gracefully and an already closed one is left
                    // alone. Created, Opening, Closing and Faulted channels are aborted, since a
                    // faulted channel cannot be closed normally.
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
            }
            catch (FaultException<Problem> fe)
            {
                // Errors while closing, including a null proxy when no endpoint is set, are only
                // logged; the finally block still resets the session and raises the events.
                Logger.Instance.Exception(fe);
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
            }
            finally
            {
                Logger.Instance.Information(Priority.Medium, "Service closed.");
                // Clearing the user here and the session ID through the Client setter leaves
                // LoggedInUser, SessionId, IsLoggedIn and ServerVersion all reset after any close.
                LoggedInUser = null;
                // Captured before Client is cleared, because the Client setter empties SessionId;
                // SessionClosed thus carries the ID of the session that just ended, or an empty
                // string if none existed.
                var sessionId = SessionId;
                // Drops the proxy so the next call through Client builds a fresh channel from
                // EndpointAddress.
                Client = null;
                NotifySessionClosed(sessionId, applicationExit);
                // SessionClosed is raised before Reconnect, and Reconnect is skipped when the
                // application is exiting.
                if (!applicationExit)
                    NotifyReconnect();
            }
        }

        /// <summary>
        /// Returns a list of images.
        /// </summary>
        /// <param name="imageKeys">List of keys which identifies the images.</param>
        /// <returns>Dictionary which uses the ImageKeys as keys.</returns>
        public Dictionary<ImageKey, ImageSource> GetImages(List<ImageKey> imageKeys)
        {
            try
            {
                // Cache hits are answered locally and only the misses go to the server, in a
                // single request.
                var images = new Dictionary<ImageKey, ImageSource>();
                var imagesToLoad = new List<ImageKey>();
                foreach (var imageKey in imageKeys)
                {
                    ImageSource image;
                    if (_imageCache.TryGetValue(imageKey, out image))
                    {
                        images[imageKey] = image;
                    }
                    else
                    {
                        imagesToLoad.Add(imageKey);
                    }
                }
                // An empty or fully cached key list makes no network call; an empty input returns
                // an empty dictionary.
                if (imagesToLoad.Count > 0)
                {
                    Logger.Instance.Information(Priority.Medium, string.Format("GetImages: Count={0}", imagesToLoad.Count));
                    // Only keys the server returns end up in the result, so a key the server omits
                    // is simply absent from the dictionary.
                    var imageFrames = Client.GetImages(imagesToLoad);
                    foreach (var imageKey in imageFrames.Keys)
                    {
                        var imageFrame = imageFrames[imageKey];
                        var imageStream = new MemoryStream(imageFrame);
                        // Each byte array is decoded as PNG and its first frame is stored both in
                        // the result and in the shared cache.
                        var imageDecoder = new PngBitmapDecoder(imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                        var image = imageDecoder.Frames[0];
                        images[imageKey] = image;
                        _imageCache[imageKey] = image;
                    }
                }
                return images;
            }
            catch (FaultException<Problem> fe)
            {
                // A FaultException<Problem> returns null but keeps the connection open; other
                // faults and errors close the proxy first and then return null.
                Logger.Instance.Exception(fe);
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Close(false);
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Close(false);
            }
            return null;
        }

        /// <summary>
        /// Returns an image.
        /// </summary>
        /// <param name="imageKey">Key which identifies the images.</param>
        /// <returns>The loaded image</returns>
        public ImageSource GetImage(ImageKey imageKey)
        {
            try
            {
                ImageSource image;
                // A cached image is returned without any logging or network call.
                if (_imageCache.TryGetValue(imageKey, out image))
                {
                    return image;
                }
                Logger.Instance.Information(Priority.Medium, string.Format("GetImage: Id={0}, Size={1}", imageKey.Id, imageKey.IconSize.ToString()));
                var imagesToLoad = new List<ImageKey>();
                imagesToLoad.Add(imageKey);
                var imageFrames = Client.GetImages(imagesToLoad);
                // If the server returns no entries, the loop body never runs, image stays null,
                // and null is returned without caching anything.
                foreach (var key in imageFrames.Keys)
                {
                    var imageFrame = imageFrames[imageKey];
                    var imageStream = new MemoryStream(imageFrame);
                    var imageDecoder = new PngBitmapDecoder(imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                    image = imageDecoder.Frames[0];
                    _imageCache[imageKey] = image;
                }
                return image;
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Close(false);
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Close(false);
            }
            return null;
        }


        public ZipFile GetServerLogfile()
        {
            Logger.Instance.Information(Priority.Medium, string.Format("GetServerLogfile"));
            try
            {
                var data = Client.GetServerLogfile();
                // The returned bytes are read as a zip archive in memory with Ionic.Zip.
                return Ionic.Zip.ZipFile.Read(new MemoryStream(data));
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
                // Problem faults are logged and rethrown with the connection left open. For other
                // failures, Close runs synchronously first, so SessionClosed and Reconnect
                // handlers finish before the caller sees the exception.
                throw fe;
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Close(false);
                throw fe;
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Close(false);
                throw e;
            }
        }

        public PersistObject LoadObject(PersistObjectType objectType, int objectId)
        {
            Logger.Instance.Information(Priority.Medium, string.Format("LoadObject: ObjectType={0} ObjectId={1}", objectType.ToString(), objectId.ToString()));
            try
            { 
                // Follows the same pattern as GetServerLogfile: rethrow after logging, and close
                // the proxy except on a FaultException<Problem>.
                return Client.LoadObject(objectType, objectId);
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
                throw fe;
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Close(false);
                throw fe;
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Close(false);
                throw e;
            }
        }

        public int SaveObject(PersistObject persistObject)
        {
            // The log line reads persistObject before the try block, so a null argument throws a
            // NullReferenceException that propagates without closing the proxy.
            Logger.Instance.Information(Priority.Medium, string.Format("SaveObject: ObjectType={0}, ObjectId={1}, Name={2}", persistObject.ObjectType.ToString(), persistObject.Identifier.ToString(), persistObject.Name));
            try 
            { 
                // Returns the integer the server reports for the save, unchanged.
                return Client.SaveObject(persistObject);
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
                throw fe;
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Close(false);
                throw fe;
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Close(false);
                throw e;
            }
        }

        public void DeleteObject(PersistObjectType objectType, int objectId)
        {
            Logger.Instance.Information(Priority.Medium, string.Format("DeleteObject: ObjectType={0} ObjectId={1}", objectType.ToString(), objectId));
            try  
            { 
                Client.DeleteObject(objectType, objectId);
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
                throw fe;
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Close(false);
                throw fe;
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Close(false);
                throw e;
            }
        }

        public Boolean ObjectNameExists(PersistObjectType objectType, string objectName)
        {
            Logger.Instance.Information(Priority.Medium, string.Format("ObjectNameExists: ObjectType={0} Name={1}", objectType.ToString(), objectName));
            try
            { 
                // Returns the server's answer directly; nothing is cached, so each check is a
                // round trip.
                return Client.ObjectNameExists(objectType, objectName);
            }
            catch (FaultException<Problem> fe)
            {
                Logger.Instance.Exception(fe);
                throw fe;
            }
            catch (FaultException fe)
            {
                Logger.Instance.Exception(fe);
                Close(false);
                throw fe;
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e);
                Close(false);
                throw e;
            }
        }

        /// <summary>
        /// Cache for the WCF Communication proxy class.
        /// </summary>
        private MainServiceClient Client
        {
            get
            {
                lock (_sync)
                {
                    if (_client == null)
                    {
                        // Without an endpoint no proxy is built and null is returned. Callers then
                        // fail with a NullReferenceException on the returned value, which their
                        // generic catch handles by logging and closing.
                        if (EndpointAddress == null)
                        {
                            Logger.Instance.Error(string.Format("ControlCenter server was not specified! Please start the ControlCenter client using the 'Server' option like: 'http://DeploymentServer/ControlCenter?Server=CCServerAddr:81'"));
                            return null;
                        }
                       
                        _client = new MainServiceClient(new InstanceContext(_callback), "MainService",
                            new EndpointAddress(new Uri(string.Format("net.tcp://{0}/MainService", EndpointAddress), UriKind.RelativeOrAbsolute), EndpointIdentity.CreateSpnIdentity(EndpointAddress)));
                    }
                    return _client;
                }
            }
            set         
            {
                lock (_sync)
                {
                    _client = value;
                    // Runs while _sync is held, so the SessionId setter and its PropertyChanged
                    // handlers execute inside this lock.
                    SessionId = ""; 
                    Logger.Instance.Information(Priority.Medium, "Service destroyed.");
                }
            }
        }
        private MainServiceClient _client = null;

        /// <summary>
        /// Main exception handler if any non ui related (ui runs on another thread)
        /// exception was thrown.
        /// </summary>
        void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, "Unhandled exception -> service will be closed...");
            // Closes with applicationExit set to true, so SessionClosed reports an exit and
            // Reconnect is not raised.
            Close(true);
        }

        /// <summary>
        /// Main exception handler if any ui related (ui runs on another thread)
        /// exception was thrown.
        /// </summary>
        void UnhandledUIExceptionEventHandler(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, "Unhandled UI exception -> service will be closed...");
            // Closes like the non-UI handler, without Reconnect.
            // DispatcherUnhandledExceptionEventArgs.Handled is left unchanged.
            Close(true);
        }

        /// <summary>
        /// Event handler which is called before the application is closed. 
        /// </summary>
        void Application_Exit(object sender, ExitEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, "Application exit -> service will be closed...");
            // Runs on Application.Exit so the channel is closed and SessionClosed is raised with
            // IsApplicationExit set.
            Close(true);
        }

        internal NetworkCredential NetworkCredential
        {
            // Holds the last explicit login credential, or null after a Single Sign-On login or
            // before any login.
            get { lock (_sync) { return _networkCredential; } }
        }

        internal void NotifyLoginFailed(string message)
        {
            if (LoginFailed == null)
                return;
            // Each subscriber is called separately. A handler whose target is a DispatcherObject
            // runs through Dispatcher.Invoke, which blocks until it finishes on that object's
            // thread. Static handlers and non-dispatcher targets run on the calling thread. The
            // other Notify methods use the same pattern.
            foreach (EventHandler<LoginFailedEventArgs> singleCast in LoginFailed.GetInvocationList())
            {
                var target = singleCast.Target as DispatcherObject;
                var dispatcher = (target != null) ? target.Dispatcher : null;
                if (dispatcher != null)
                    dispatcher.Invoke((Action)(() => singleCast(this, new LoginFailedEventArgs { Message = message })));
                else
                    singleCast(this, new LoginFailedEventArgs { Message = message });
            }
        }

        internal void NotifySessionCreated(String sessionId, UserInfo user)
        {
            if (SessionCreated == null)
                return;
            foreach (EventHandler<SessionCreatedEventArgs> singleCast in SessionCreated.GetInvocationList())
            {
                var target = singleCast.Target as DispatcherObject;
                var dispatcher = (target != null) ? target.Dispatcher : null;
                if (dispatcher != null)
                    dispatcher.Invoke((Action)(() => singleCast(this, new SessionCreatedEventArgs { SessionId = sessionId, User = user })));
                else
                    singleCast(this, new SessionCreatedEventArgs { SessionId = sessionId, User = user });
            }
        }

        internal void NotifySessionClosed(String sessionId, bool applicationExit)
        {
            if (SessionClosed == null)
                return;
            foreach (EventHandler<SessionClosedEventArgs> singleCast in SessionClosed.GetInvocationList())
            {
                var target = singleCast.Target as DispatcherObject;
                var dispatcher = (target != null) ? target.Dispatcher : null;
                if (dispatcher != null)
                    dispatcher.Invoke((Action)(() => singleCast(this, new SessionClosedEventArgs { SessionId = sessionId, IsApplicationExit = applicationExit })));
                else
                    singleCast(this, new SessionClosedEventArgs { SessionId = sessionId, IsApplicationExit = applicationExit });
            }
        }

        internal void NotifyReconnect()
        {
            if (Reconnect == null)
                return;
            foreach (EventHandler singleCast in Reconnect.GetInvocationList())
            {
                var target = singleCast.Target as DispatcherObject;
                var dispatcher = (target != null) ? target.Dispatcher : null;
                if (dispatcher != null)
                    dispatcher.Invoke((Action)(() => singleCast(this, new EventArgs())));
                else
                    singleCast(this, new EventArgs());
            }
        }

        internal void NotifyServerMessage(MessageType messageType, string message)
        {
            if (ServerMessage != null)
            {
                foreach (EventHandler<ServerMessageEventArgs> singleCast in ServerMessage.GetInvocationList())
                {
                    var target = singleCast.Target as DispatcherObject;
                    var dispatcher = (target != null) ? target.Dispatcher : null;
                    if (dispatcher != null)
                        dispatcher.Invoke((Action)(() => singleCast(this, new ServerMessageEventArgs { MessageType = messageType, Message = message })));
                    else
                        singleCast(this, new ServerMessageEventArgs { MessageType = messageType, Message = message });
                }
            }
            // Handlers receive the shutdown message first, then the proxy is closed asynchronously
            // through the delegate's BeginInvoke. The caller is not blocked, and the EndInvoke
            // callback completes the call. Close(false) then raises SessionClosed and Reconnect.
            if (messageType == MessageType.SERVER_SHUTDOWN)
            {
                Action<bool> close = this.Close;
                close.BeginInvoke(false, ar => close.EndInvoke(ar), null);
            }
        }

        internal void NotifyPrivilegesChanged(List<Privilege> privileges, MainServiceReference.PrivilegeChangeAction action)
        {
            if (PrivilegesChanged == null)
                return;
            foreach (EventHandler<PrivilegesEventArgs> singleCast in PrivilegesChanged.GetInvocationList())
            {
                var target = singleCast.Target as DispatcherObject;
                var dispatcher = (target != null) ? target.Dispatcher : null;
                if (dispatcher != null)
                    dispatcher.Invoke((Action)(() => singleCast(this, new PrivilegesEventArgs { Privileges = privileges, Action = action })));
                else
                    singleCast(this, new PrivilegesEventArgs { Privileges = privileges, Action = action });
            }
        }

        internal void NotifyLicensesChanged(List<License> licenses, MainServiceReference.LicenseChangeAction action)
        {
            if (LicensesChanged == null)
                return;
            foreach (EventHandler<LicensesEventArgs> singleCast in LicensesChanged.GetInvocationList())
            {
                var target = singleCast.Target as DispatcherObject;
                var dispatcher = (target != null) ? target.Dispatcher : null;
                if (dispatcher != null)
                    dispatcher.Invoke((Action)(() => singleCast(this, new LicensesEventArgs { Licenses = licenses, Action = action })));
                else
                    singleCast(this, new LicensesEventArgs { Licenses = licenses, Action = action });
            }
        }

        internal void NotifyUserDeleted(int userId)
        {
            if (UserDeleted == null)
                return;
            foreach (EventHandler<UserDeletedEventArgs> singleCast in UserDeleted.GetInvocationList())
            {
                var target = singleCast.Target as DispatcherObject;
                var dispatcher = (target != null) ? target.Dispatcher : null;
                if (dispatcher != null)
                    dispatcher.Invoke((Action)(() => singleCast(this, new UserDeletedEventArgs { UserId = userId })));
                else
                    singleCast(this, new UserDeletedEventArgs { UserId = userId });
            }
        }

        private NetworkCredential _networkCredential;

        /// <summary>
        /// Unlike the other Notify methods, each handler call is wrapped in try/catch: a failing
        /// handler is logged and the remaining handlers still run, so property setters do not throw
        /// because of subscribers.
        /// </summary>
        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged == null)
                return;
            foreach (var target in PropertyChanged.GetInvocationList())
            {
                try
                {
                    var dObj = target.Target as DispatcherObject;
                    var dispatcher = (dObj != null) ? dObj.Dispatcher : null;
                    if (dispatcher != null)
                        dispatcher.Invoke((Action)(() => (target as PropertyChangedEventHandler)(this, new PropertyChangedEventArgs(property))));
                    else
                        (target as PropertyChangedEventHandler)(this, new PropertyChangedEventArgs(property));
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                }
            }
        }
    }
}
