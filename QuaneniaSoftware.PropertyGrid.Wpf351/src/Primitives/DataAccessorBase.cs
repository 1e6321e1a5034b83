namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	using System;
	using System.ComponentModel;
	using System.Windows.Controls;

	/// <summary>Represents a base class that implements the properties, methods, and events of the <see cref="IDataAccessor"/> interface.</summary>
	public abstract class DataAccessorBase : IDataAccessor, IDataAccessorNotifier, IDisposable, INotifyPropertyChanged
	{
		private System.Windows.RoutedEventHandler notifyEventHandler;
		private PropertyChangedEventHandler propertyChangedEventHandler;

		private bool isDisposed;

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="DataAccessorBase"/> is reclaimed by garbage collection.
		/// </summary>
		~DataAccessorBase()
			=> this.Dispose(false);

		/// <summary>Occurs when <see cref="OnNotify"/> has been invoked.</summary>
		public event System.Windows.RoutedEventHandler Notify
		{
			add
			{
				System.Windows.RoutedEventHandler currentHandler = notifyEventHandler;
				System.Windows.RoutedEventHandler oldHandler;
				System.Windows.RoutedEventHandler newHandler;
				do
				{
					oldHandler = currentHandler;
					newHandler = (System.Windows.RoutedEventHandler)Delegate.Combine(oldHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref notifyEventHandler, newHandler, oldHandler);
				} while ((object)currentHandler != (object)oldHandler);
			}
			remove
			{
				System.Windows.RoutedEventHandler currentHandler = notifyEventHandler;
				System.Windows.RoutedEventHandler oldHandler;
				System.Windows.RoutedEventHandler newHandler;
				do
				{
					oldHandler = currentHandler;
					newHandler = (System.Windows.RoutedEventHandler)Delegate.Remove(oldHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref notifyEventHandler, newHandler, oldHandler);
				} while ((object)currentHandler != (object)oldHandler);
			}
		}

		/// <summary>Releases all resources used by the <see cref="DataAccessorBase"/>.</summary>
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>Occurs when a property value changes.</summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler currentHandler = propertyChangedEventHandler;
				PropertyChangedEventHandler oldHandler;
				PropertyChangedEventHandler newHandler;
				do
				{
					oldHandler = currentHandler;
					newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref propertyChangedEventHandler, newHandler, oldHandler);
				} while ((object)currentHandler != (object)oldHandler);
			}
			remove
			{
				PropertyChangedEventHandler currentHandler = propertyChangedEventHandler;
				PropertyChangedEventHandler oldHandler;
				PropertyChangedEventHandler newHandler;
				do
				{
					oldHandler = currentHandler;
					newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref propertyChangedEventHandler, newHandler, oldHandler);
				} while ((object)currentHandler != (object)oldHandler);
			}
		}

		/// <summary>Gets a description of the <see cref="IDataAccessor"/>.</summary>
		/// <value>A string that describes the <see cref="IDataAccessor"/>.</value>
		public abstract string Description { get; }

		/// <summary>Gets a display name for the item type.</summary>
		/// <value>A display name for the item type.</value>
		public abstract string DisplayName { get; }

		/// <summary>Gets the <see cref="PropertyGridSortImportance"/> mode for this <see cref="IDataAccessor"/>.</summary>
		/// <value>One of the <see cref="PropertyGridSortImportance"/> values that specifies the sorting importance of this <see cref="IDataAccessor"/>.</value>
		public abstract PropertyGridSortImportance SortImportance { get; }

		/// <summary>Disposes of any underlying members.</summary>
		/// <param name="disposing">
		/// <see langword="true"/> if the method has been called directly or indirectly by a user's code;
		/// <see langword="false"/> if the method has been called by the runtime from inside the finalizer.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			this.IsDisposed = true;
		}

		/// <summary>Gets a value indicating whether this instance has been disposed.</summary>
		/// <value>
		/// <see langword="true"/> if this instance has been disposed; otherwise, <see langword="false"/>.
		/// </value>
		protected bool IsDisposed
		{
			get => isDisposed;
			private set => isDisposed = value;
		}

		/// <summary>Called when something needs notified.</summary>
		/// <param name="e">A <see cref="System.Windows.RoutedEventArgs"/> that contains the event data.</param>
		protected virtual void OnNotify(System.Windows.RoutedEventArgs e)
		{
			notifyEventHandler?.Invoke(this, e);
		}

		/// <summary>Called when a property value has changed.</summary>
		/// <param name="propertyName">The name of the property.</param>
		protected void OnPropertyChanged(string propertyName)
			=> this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

		/// <summary>Called when a property value has changed.</summary>
		/// <param name="e">A <see cref="PropertyChangedEventArgs"/> that contains the event data.</param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			propertyChangedEventHandler?.Invoke(this, e);
		}
	}
}
