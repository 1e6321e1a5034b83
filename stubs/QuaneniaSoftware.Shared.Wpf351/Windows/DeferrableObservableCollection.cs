// Stand-in for the control suite's shared base: an observable collection whose change notices can be deferred.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace QuaneniaSoftware.Windows {
	/// <summary>
	/// An observable collection; between <see cref="BeginUpdate"/> and <see cref="EndUpdate"/> change notices are held
	/// back and one reset notice is raised at the end if anything changed.
	/// </summary>
	public class DeferrableObservableCollection<T> : ObservableCollection<T> {
		private int updateCount;
		private bool isChangePending;

		public void BeginUpdate() {
			this.updateCount++;
		}

		public void EndUpdate() {
			if (this.updateCount == 0)
				return;
			this.updateCount--;
			if (this.updateCount == 0 && this.isChangePending) {
				this.isChangePending = false;
				this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
				this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
				this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
		}

		public T[] ToArray() {
			T[] items = new T[this.Count];
			this.CopyTo(items, 0);
			return items;
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
			if (this.updateCount > 0) {
				this.isChangePending = true;
				return;
			}
			base.OnCollectionChanged(e);
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
			if (this.updateCount > 0)
				return;
			base.OnPropertyChanged(e);
		}
	}
}
