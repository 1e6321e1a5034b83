// Stand-in for the control suite's licensing: the licence object; the stand-in only ever issues evaluation licences, which are not valid.
using System.ComponentModel;

namespace QuaneniaSoftware.Products {
	/// <summary>
	/// A licence for a product. The stand-in has no keys and no licence store: every licence is an evaluation
	/// licence and none is valid.
	/// </summary>
	public class QuaneniaLicense : License {
		private readonly AssemblyInfo assemblyInfo;

		internal QuaneniaLicense(AssemblyInfo assemblyInfo) {
			this.assemblyInfo = assemblyInfo;
		}

		/// <summary>Gets the product information the licence was issued for.</summary>
		public AssemblyInfo AssemblyInfo { get { return this.assemblyInfo; } }

		/// <summary>Gets whether this is an evaluation licence (always, in the stand-in).</summary>
		public bool IsEvaluation { get { return true; } }

		/// <summary>Gets whether the licence is valid (an evaluation licence never is).</summary>
		public bool IsValid { get { return !this.IsEvaluation; } }

		public override string LicenseKey { get { return string.Empty; } }

		public override void Dispose() {}
	}
}
