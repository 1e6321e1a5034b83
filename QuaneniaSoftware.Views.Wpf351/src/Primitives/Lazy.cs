/*
 * Wraps a value of type T that is only filled on first read of Value. Equality, hashing, string
 * conversion and the implicit conversion to T all go through that read, so any of them may create
 * the value.
 */
using System;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {
    /// <summary>
    /// Lazily accesses a value without the nullable overhead of <see cref="Nullable{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of boxed wrapper.</typeparam>
    internal struct Lazy<T> where T : new() {
        /// <summary>
        /// Set to true only by the Value getter when it fills a null stored value, and reported by
        /// HasValue.
        /// </summary>
        private bool isLoaded;
        private T value;

        public override bool Equals(object obj) {
            // Unwraps another Lazy<T> so that two wrappers compare by their values; both Value
            // reads may create instances.
            if (obj is Lazy<T>) obj = ((Lazy<T>)obj).Value;
            return this.Value.Equals(obj);
        }
        public override int GetHashCode() {
            return this.Value.GetHashCode();
        }
        public bool HasValue {
            get {
                return this.isLoaded;
            }
        }
        public override string ToString() {
            return this.Value.ToString();
        }
        public static implicit operator T(Lazy<T> value) {
            return value.Value;
        }
        public static bool operator ==(Lazy<T> lhs, Lazy<T> rhs) {
            return lhs.Equals(rhs);
        }
        public static bool operator !=(Lazy<T> lhs, Lazy<T> rhs) {
            return !(lhs == rhs);
        }

        public T Value {
            get {
                if (this.value == null) {
                    // Make sure we're not a value type
                    if (default(T) != null) {
                        this.value = default(T);
                    }
                    else {
                        this.value = new T();
                    }
                    this.isLoaded = true;
                }

                return this.value;
            }
        }

    }
}
