// Stand-in for the control suite's licensing: the licence providers; they grant no valid licence, only an evaluation one.
using System;
using System.ComponentModel;

namespace QuaneniaSoftware.Products {
	/// <summary>Base licence provider of the suite.</summary>
	public abstract class QuaneniaLicenseProvider : LicenseProvider {
		/// <summary>
		/// Makes sure the type of <paramref name="token"/> is validated by <paramref name="providerType"/>: when its
		/// <see cref="LicenseProviderAttribute"/> names another provider, the given one is attached through the type descriptor.
		/// </summary>
		public static void EnsureLicenseProvider(object token, Type providerType) {
			if (token == null)
				throw new ArgumentNullException("token");
			if (providerType == null)
				throw new ArgumentNullException("providerType");
			if (!typeof(QuaneniaLicenseProvider).IsAssignableFrom(providerType))
				throw new ArgumentException("Not a suite licence provider.", "providerType");
			Type tokenType = token.GetType();
			LicenseProviderAttribute attribute = TypeDescriptor.GetAttributes(tokenType)[typeof(LicenseProviderAttribute)] as LicenseProviderAttribute;
			if (attribute == null || attribute.LicenseProvider != providerType)
				TypeDescriptor.AddAttributes(tokenType, new LicenseProviderAttribute(providerType));
		}
	}

	/// <summary>
	/// Licence provider of the WPF products described by <typeparamref name="TAssemblyInfo"/>. It answers every request
	/// with an evaluation licence that is not valid; no key, setting or date changes that.
	/// </summary>
	public class WpfStudioLicenseProvider<TAssemblyInfo> : QuaneniaLicenseProvider where TAssemblyInfo : AssemblyInfo {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			return new QuaneniaLicense(GetAssemblyInfo());
		}

		private static AssemblyInfo GetAssemblyInfo() {
			// Suite assemblies expose their information as a static Instance singleton.
			var property = typeof(TAssemblyInfo).GetProperty("Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
			return property != null ? property.GetValue(null, null) as AssemblyInfo : null;
		}
	}
}
