/*
 * Declares the handler signature for turning filtering on, with no payload.
 */
namespace Zalvarex.ControlCenter.Client.NodeTree
{
    using System;

    public delegate void FilterOnEventHandler(object sender, EventArgs e);
}
