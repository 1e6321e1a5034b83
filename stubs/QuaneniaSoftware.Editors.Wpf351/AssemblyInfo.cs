// Stand-in for the control suite's Editors library: maps its XAML schema onto the stand-in namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.quaneniasoftware.com/winfx/xaml/editors", "QuaneniaSoftware.Windows.Controls.Editors")]
