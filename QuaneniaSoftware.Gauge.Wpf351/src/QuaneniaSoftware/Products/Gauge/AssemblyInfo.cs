namespace QuaneniaSoftware.Products.Gauge
{
	/// <summary>
	/// Represents information about an assembly produced by the Gauge product.
	/// </summary>
	public sealed class AssemblyInfo : QuaneniaSoftware.Products.AssemblyInfo
	{
		static AssemblyInfo instance;

		/// <summary>
		/// Avoid default public constructor creation.
		/// </summary>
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
		/// <value>
		/// An <see cref="AssemblyLicenseType"/> enumeration value that indicates the assembly's redistributable licensing type.
		/// </value>
		public override AssemblyLicenseType LicenseType
		{
			get { return AssemblyLicenseType.UILabWpf; }
		}

		/// <summary>
		/// Gets the assembly's platform.
		/// </summary>
		/// <value>
		/// An <see cref="AssemblyPlatform"/> enumeration value that indicates the assembly's platform.
		/// </value>
		public override AssemblyPlatform Platform
		{
			get { return AssemblyPlatform.Wpf; }
		}

		/// <summary>
		/// Gets the unique product code.
		/// </summary>
		/// <value>
		/// A <see cref="System.String"/> value that contains the unique product code.
		/// </value>
		public sealed override string ProductCode
		{
			get { return "GWPF"; }
		}

		/// <summary>
		/// Gets the numeric ID for the <see cref="ProductCode"/> that uniquely identifies the product.
		/// </summary>
		/// <value>An <see cref="System.Int32"/> value that contains the numeric ID for the product.</value>
		public sealed override int ProductId
		{
			get { return 64; }
		}
	}
}
