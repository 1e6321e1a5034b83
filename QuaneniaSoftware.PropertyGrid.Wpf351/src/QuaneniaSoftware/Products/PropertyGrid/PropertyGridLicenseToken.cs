// Own type of the property grid that the first commit lacks: the licence token TreeListView holds while loaded (written like the gauge's).
namespace QuaneniaSoftware.Products.PropertyGrid
{
	using System.ComponentModel;

	/// <summary>
	/// Represents the license token of the property grid product.
	/// </summary>
	[LicenseProvider(typeof(WpfStudioLicenseProvider<AssemblyInfo>))]
	public sealed class PropertyGridLicenseToken : QuaneniaLicenseToken
	{
		/// <summary>The text of the evaluation notice.</summary>
		public static readonly string EvaluationModeText = "This application uses an evaluation version of the property grid, which is not licensed for distribution.";

		/// <summary>The further text of the evaluation notice when the application is hosted in a browser.</summary>
		public static readonly string AlternativeEvaluationModeText = "The notice appears because no valid licence was found for this browser-hosted application.";

		/// <summary>The title of the evaluation notice.</summary>
		public static readonly string EvaluationModeTitle = "Evaluation Version";

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGridLicenseToken" /> class.
		/// </summary>
		/// <param name="owner">The owner of the token.</param>
		public PropertyGridLicenseToken(object owner) : base(owner)
		{
			QuaneniaLicenseProvider.EnsureLicenseProvider(this, typeof(WpfStudioLicenseProvider<AssemblyInfo>));
			this.License = LicenseManager.Validate(typeof(PropertyGridLicenseToken), this) as QuaneniaLicense;
		}
	}
}
