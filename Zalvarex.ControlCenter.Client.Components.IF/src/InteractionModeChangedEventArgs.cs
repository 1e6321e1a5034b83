/*
 * Arguments for an interaction mode change; the mode reads View until the sender assigns another.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public class InteractionModeChangedEventArgs:EventArgs
    {
        private InteractionMode _interactionMode;

        public InteractionMode InteractionMode
        {
            get { return _interactionMode; }
            set { _interactionMode = value; } 
        }
    }
}
