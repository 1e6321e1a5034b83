// Stand-in for the control suite's licensing: the token a licensed control holds while it is loaded.
using System;
using System.Globalization;
using System.Windows;

namespace QuaneniaSoftware.Products {
	/// <summary>Holds the licence a control obtained; derived tokens validate themselves in their constructor.</summary>
	public abstract class QuaneniaLicenseToken : IDisposable {
		private QuaneniaLicense license;

		protected QuaneniaLicenseToken(object owner) {
		}

		/// <summary>Gets or sets (derived tokens) the licence granted.</summary>
		public QuaneniaLicense License {
			get { return this.license; }
			protected set { this.license = value; }
		}

		/// <summary>Gets whether a valid licence was granted.</summary>
		public bool IsValid {
			get { return this.license != null && this.license.IsValid; }
		}

		/// <summary>Gets whether the product needs no licence at all (every suite product here needs one).</summary>
		public bool IsUnlicensedProduct {
			get { return false; }
		}

		/// <summary>Shows the product and licence state.</summary>
		public void ShowAboutWindow() {
			AssemblyInfo info = this.license != null ? this.license.AssemblyInfo : null;
			string product = info != null ? string.Format(CultureInfo.InvariantCulture, "{0} ({1}, {2})", info.ProductCode, info.ProductId, info.Platform) : this.GetType().Name;
			string state = this.IsValid ? "Licensed." : "Evaluation version: no valid licence.";
			MessageBox.Show(product + Environment.NewLine + Environment.NewLine + state, "About", MessageBoxButton.OK, MessageBoxImage.Information);
		}

		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing && this.license != null) {
				this.license.Dispose();
				this.license = null;
			}
		}
	}
}
