/*
 * Holds a value of type T that is set once, by the constructor or by the explicit conversion, and
 * gives null a defined meaning in equality, hashing and text.
 */
using System;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {
    /// <summary>
    /// Supports a settable nullable value type.
    /// </summary>
    /// <typeparam name="T">The type that can be settable.</typeparam>
    internal class Settable<T> {
        private T value;

        public Settable(T value) {
            this.value = value;
        }
        public override bool Equals(object obj) {
            if (obj == null) {
                // A null argument equals only a wrapper whose value is null; otherwise obj is
                // compared against the wrapped value itself, not against another Settable.
                return (this.value == null);
            }
            if (this.value == null) return false;
            return this.value.Equals(obj);
        }
        public override int GetHashCode() {
            if (this.value == null) {
                return 0;
            }
            return this.value.GetHashCode();
        }
        public static explicit operator Settable<T>(T value) {
            return new Settable<T>(value);
        }
        public static implicit operator T(Settable<T> value) {
            return value.Value;
        }
        public override string ToString() {
            if (this.value == null) return string.Empty;
            return this.value.ToString();
        }

        public T Value {
            get { return this.value; }
        }
    }
}
