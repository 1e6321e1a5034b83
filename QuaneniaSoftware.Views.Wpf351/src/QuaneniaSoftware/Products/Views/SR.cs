using System;
using System.Globalization;
using System.Reflection;

namespace QuaneniaSoftware.Products.Views {
    /// <summary>
    /// Provides the product's resource strings: the text given by the <see cref="SRDescriptionAttribute"/> of each <see cref="SRName"/>.
    /// </summary>
    internal static class SR {
        /// <summary>
        /// Returns the text of the resource, formatted with <paramref name="args"/> when any are given.
        /// </summary>
        /// <param name="name">The resource name.</param>
        /// <param name="args">The format arguments.</param>
        /// <returns>The resource text; the resource name when it has no text.</returns>
        public static string GetString(SRName name, params object[] args) {
            FieldInfo field = typeof(SRName).GetField(name.ToString(), BindingFlags.Public | BindingFlags.Static);
            SRDescriptionAttribute attribute = (field != null) ? (SRDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(SRDescriptionAttribute)) : null;
            string text = (attribute != null) ? attribute.Description : name.ToString();
            if ((args == null) || (args.Length == 0))
                return text;
            return String.Format(CultureInfo.CurrentCulture, text, args);
        }
    }
}
