// Stand-in for the control suite's shared base: the names of the themes the suite's dictionaries are made for.
namespace QuaneniaSoftware.Windows.Themes {
	/// <summary>Theme names; '_' stands for '.' (Office2007_Black = "Office2007.Black").</summary>
	public enum CommonThemeName {
		Aero_NormalColor,
		Classic,
		Luna_Homestead,
		Luna_Metallic,
		Luna_NormalColor,
		Royale,
		Royale_NormalColor,
		Office2007_Black,
		Office2007_Blue,
		Office2007_Silver
	}
}
