// Stand-in for the control suite's shared base: product information that each suite assembly gives its licence provider.
namespace QuaneniaSoftware.Products {
	/// <summary>The redistributable licensing type of a suite assembly.</summary>
	public enum AssemblyLicenseType {
		UILabWpf
	}

	/// <summary>The platform of a suite assembly.</summary>
	public enum AssemblyPlatform {
		Wpf
	}

	/// <summary>Information about a suite assembly, used by its licence provider.</summary>
	public abstract class AssemblyInfo {
		public abstract AssemblyLicenseType LicenseType { get; }

		public abstract AssemblyPlatform Platform { get; }

		/// <summary>Gets the unique product code.</summary>
		public abstract string ProductCode { get; }

		/// <summary>Gets the numeric product id.</summary>
		public abstract int ProductId { get; }
	}
}
