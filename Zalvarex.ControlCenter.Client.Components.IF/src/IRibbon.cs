/*
 * Contract for a component that supplies a list of Group controls from the referenced ribbon
 * library.
 */
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using System.Collections.Generic;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IRibbon
    {
        List<Group> RibbonGroups { get; }
    }
}
