// Own type of the property grid that the first commit lacks: the product information its licence provider is given (written like the gauge's).
namespace QuaneniaSoftware.Products.PropertyGrid
{
	/// <summary>
	/// Represents information about an assembly produced by the PropertyGrid product.
	/// </summary>
	public sealed class AssemblyInfo : QuaneniaSoftware.Products.AssemblyInfo
	{
		static AssemblyInfo instance;

		AssemblyInfo()
		{
		}

		/// <summary>
		/// Gets a singleton <see cref="AssemblyInfo"/> instance.
		/// </summary>
		public static AssemblyInfo Instance
		{
			get
			{
				if (instance == null)
					instance = new AssemblyInfo();

				return instance;
			}
		}

		/// <summary>
		/// Gets the assembly's redistributable licensing type.
		/// </summary>
		public override AssemblyLicenseType LicenseType
		{
			get { return AssemblyLicenseType.UILabWpf; }
		}

		/// <summary>
		/// Gets the assembly's platform.
		/// </summary>
		public override AssemblyPlatform Platform
		{
			get { return AssemblyPlatform.Wpf; }
		}

		/// <summary>
		/// Gets the unique product code.
		/// </summary>
		public sealed override string ProductCode
		{
			get { return "PGWPF"; }
		}

		/// <summary>
		/// Gets the numeric ID for the <see cref="ProductCode"/> that uniquely identifies the product.
		/// </summary>
		public sealed override int ProductId
		{
			get { return 0; }
		}
	}
}
