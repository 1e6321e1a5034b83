/*
 * Declares the handler signature for turning filtering off, with no payload.
 */
namespace Zalvarex.ControlCenter.Client.NodeTree
{
    using System;

    public delegate void FilterOffEventHandler(object sender, EventArgs e);
}
