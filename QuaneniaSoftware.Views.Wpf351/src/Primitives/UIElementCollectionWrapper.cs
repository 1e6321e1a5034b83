/*
 * Exposes a UIElementCollection through both the generic IList<UIElement> and the non-generic
 * IList, with every interface member implemented explicitly, so callers reach it only through
 * those interfaces. Every operation forwards to the wrapped collection, so changes made through
 * the wrapper show up in it directly and the wrapper keeps no state of its own. Non-generic
 * members cast the collection to IList to use its object-typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {
    /// <summary>
    /// A <see cref="IList{UIElement}"/> wrapper around a <see cref="UIElementCollection"/>.
    /// </summary>
    internal class UIElementCollectionWrapper : IList<UIElement>, IList {
        private UIElementCollection items;

        /// <summary>
        /// Initializes a new instance of the <see cref="UIElementCollectionWrapper"/> type.
        /// </summary>
        /// <param name="items">The list of items to wrap.</param>
        public UIElementCollectionWrapper(UIElementCollection items) {
            // Rejected here so that every forwarding member can dereference the field without a
            // null check.
            if (items == null) throw new ArgumentNullException("items");
            this.items = items;
        }

        #region IList<UIElement> Implementation

        void ICollection<UIElement>.Add(UIElement item) {
            this.items.Add(item);
        }

        void ICollection<UIElement>.Clear() {
            this.items.Clear();
        }

        bool ICollection<UIElement>.Contains(UIElement item) {
            return this.items.Contains(item);
        }

        void ICollection<UIElement>.CopyTo(UIElement[] array, int arrayIndex) {
            this.items.CopyTo(array, arrayIndex);
        }

        int ICollection<UIElement>.Count {
            get { return this.items.Count; }
        }

        bool ICollection<UIElement>.IsReadOnly {
            // Both IsReadOnly properties read the same IList value, so the generic and non-generic
            // views agree.
            get { return ((IList)this.items).IsReadOnly; }
        }

        bool ICollection<UIElement>.Remove(UIElement item) {
            // Remove is done as IndexOf then RemoveAt so the method can report whether anything
            // was removed; an item not in the collection gives -1 and returns false with no
            // change.
            int index = this.items.IndexOf(item);
            if (index != -1) {
                this.items.RemoveAt(index);
                return true;
            }
            return false;
        }

        System.Collections.Generic.IEnumerator<UIElement> IEnumerable<UIElement>.GetEnumerator() {
            foreach (object obj in this.items) {
                // The as cast returns null for any entry that is not a UIElement, so enumeration
                // yields null there instead of throwing.
                yield return obj as UIElement;
            }
        }

        int IList<UIElement>.IndexOf(UIElement item) {
            return this.items.IndexOf(item);
        }

        void IList<UIElement>.Insert(int index, UIElement item) {
            this.items.Insert(index, item);
        }

        void IList<UIElement>.RemoveAt(int index) {
            this.items.RemoveAt(index);
        }

        /// <summary>
        /// The generic indexer uses the collection's typed indexer, while the IList indexer goes
        /// through its object-typed one.
        /// </summary>
        UIElement IList<UIElement>.this[int index] {
            get { return this.items[index]; }
            set { this.items[index] = value; }
        }

        #endregion

        #region IList Implementation

        int IList.Add(object value) {
            // Returns the index that the collection reports for the added value.
            return ((IList)this.items).Add(value);
        }

        void IList.Clear() {
            this.items.Clear();
        }

        bool IList.Contains(object value) {
            return ((IList)this.items).Contains(value);
        }

        int IList.IndexOf(object value) {
            return ((IList)this.items).IndexOf(value);
        }

        void IList.Insert(int index, object value) {
            ((IList)this.items).Insert(index, value);
        }

        bool IList.IsFixedSize {
            get { return ((IList)this.items).IsFixedSize; }
        }

        bool IList.IsReadOnly {
            get { return ((IList)this.items).IsReadOnly; }
        }

        void IList.Remove(object value) {
            ((IList)this.items).Remove(value);
        }

        void IList.RemoveAt(int index) {
            ((IList)this.items).RemoveAt(index);
        }

        object IList.this[int index] {
            get { return ((IList)this.items)[index]; }
            set { ((IList)this.items)[index] = value; }
        }

        #endregion

        #region ICollection Implementation

        void ICollection.CopyTo(Array array, int index) {
            this.items.CopyTo(array, index);
        }

        int ICollection.Count {
            get { return this.items.Count; }
        }

        bool ICollection.IsSynchronized {
            get { return this.items.IsSynchronized; }
        }

        object ICollection.SyncRoot {
            get { return this.items.SyncRoot; }
        }

        #endregion

        #region IEnumerable Implementation

        /// <summary>
        /// Returns the collection's own enumerator, so items come out as object without the cast
        /// done by the generic enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return this.items.GetEnumerator();
        }

        #endregion

    }
}
