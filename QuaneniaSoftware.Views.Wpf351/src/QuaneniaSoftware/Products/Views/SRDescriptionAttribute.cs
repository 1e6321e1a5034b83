using System;
using System.ComponentModel;

namespace QuaneniaSoftware.Products.Views {
    /// <summary>
    /// Gives the text of an <see cref="SRName"/> resource; <see cref="SR"/> reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDescriptionAttribute : DescriptionAttribute {
        /// <summary>
        /// Initializes a new instance of the <see cref="SRDescriptionAttribute"/> class.
        /// </summary>
        /// <param name="description">The resource text.</param>
        public SRDescriptionAttribute(string description) : base(description) {}
    }
}
