namespace QuaneniaSoftware.Products.Gauge
{
	using System.ComponentModel;

	/// <summary>
	/// Represents the license token of the gauge product.
	/// </summary>
	[LicenseProvider(typeof(WpfStudioLicenseProvider<AssemblyInfo>))]
	public sealed class GaugeLicenseToken : QuaneniaLicenseToken
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GaugeLicenseToken" /> class.
		/// </summary>
		public GaugeLicenseToken() : this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GaugeLicenseToken" /> class.
		/// </summary>
		/// <param name="owner">The owner of the token.</param>
		public GaugeLicenseToken(object owner) : base(owner)
		{
			QuaneniaLicenseProvider.EnsureLicenseProvider(this, typeof(WpfStudioLicenseProvider<AssemblyInfo>));
			this.License = LicenseManager.Validate(typeof(GaugeLicenseToken), this) as QuaneniaLicense;
		}

		#endregion
	}
}
