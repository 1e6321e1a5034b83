// Assembly attributes: the XAML schema of the property grid and the location of its theme dictionaries.
using System.Windows;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://schemas.quaneniasoftware.com/winfx/xaml/propgrid", "QuaneniaSoftware.Windows.Controls.PropertyGrid")]
[assembly: XmlnsDefinition("http://schemas.quaneniasoftware.com/winfx/xaml/propgrid", "QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors")]
[assembly: XmlnsDefinition("http://schemas.quaneniasoftware.com/winfx/xaml/propgrid", "QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives")]
[assembly: XmlnsPrefix("http://schemas.quaneniasoftware.com/winfx/xaml/propgrid", "propgrid")]
