using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Provides a <see cref="WeakEventManager"/> specialized to the
	/// <see cref="IDataAccessorNotifier"/> interface.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Notifier")]
	public class DataAccessorNotifierEventManager : WeakEventManager {

		#region Constructors/Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessorNotifierEventManager"/> class.
		/// </summary>
		private DataAccessorNotifierEventManager() : base() {}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds the specified listener to the collection of listeners for the specified source.
		/// </summary>
		/// <param name="source">The object with the event.</param>
		/// <param name="listener">The object to add as a listener.</param>
		public static void AddListener(IDataAccessorNotifier source, IWeakEventListener listener) {
			CurrentManager.ProtectedAddListener(source, listener);
		}

		/// <summary>
		/// Removes the specified listener from the collection of listeners for the specified source.
		/// </summary>
		/// <param name="source">The object with the event.</param>
		/// <param name="listener">The object to remove as a listener.</param>
		public static void RemoveListener(IDataAccessorNotifier source, IWeakEventListener listener) {
			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		#endregion

		#region Private Properties

		/// <summary>
		/// Gets the current manager.
		/// </summary>
		/// <returns>
		/// A <see cref="DataAccessorNotifierEventManager"/>.
		/// </returns>
		private static DataAccessorNotifierEventManager CurrentManager {
			get {
				Type managerType = typeof(DataAccessorNotifierEventManager);
				DataAccessorNotifierEventManager manager = GetCurrentManager(managerType) as DataAccessorNotifierEventManager;
				if (manager == null) {
					manager = new DataAccessorNotifierEventManager();
					SetCurrentManager(managerType, manager);
				}
				return manager;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Starts listening to the specified source.
		/// </summary>
		/// <param name="source">The source to listen to.</param>
		protected override void StartListening(object source) {
			IDataAccessorNotifier sourceAsIDataAccessorNotifier = (IDataAccessorNotifier)source;
			sourceAsIDataAccessorNotifier.Notify += this.OnNotify;
		}

		/// <summary>
		/// Stops listening to the specified source.
		/// </summary>
		/// <param name="source">The source to stop listening to.</param>
		protected override void StopListening(object source) {
			IDataAccessorNotifier sourceAsIDataAccessorNotifier = (IDataAccessorNotifier)source;
			sourceAsIDataAccessorNotifier.Notify -= this.OnNotify;
		}

		/// <summary>
		/// Called when a notification is received from the source.
		/// </summary>
		/// <param name="sender">The sender of the notification.</param>
		/// <param name="e">The event arguments.</param>
		private void OnNotify(object sender, RoutedEventArgs e) {
			this.DeliverEvent(sender, e);
		}

		#endregion
	}
}
