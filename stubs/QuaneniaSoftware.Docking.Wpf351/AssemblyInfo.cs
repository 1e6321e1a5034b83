// Stand-in for the control suite's Docking library: maps its XAML schema onto the stand-in namespaces.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.quaneniasoftware.com/winfx/xaml/docking", "QuaneniaSoftware.Windows.Controls.Docking")]
[assembly: XmlnsDefinition("http://schemas.quaneniasoftware.com/winfx/xaml/docking", "QuaneniaSoftware.Windows.Controls.Docking.Primitives")]
