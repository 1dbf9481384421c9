using System;

using Microsoft.Xna.Framework;


namespace GameStateManagement
{
    /// <summary>
    /// Custom event argument which includes the index of the player who
    /// provoked the event. This is used by the MenuEntry.Selected event.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the index of the player whose input raised the event so that handlers can act for
        /// that controller.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }


        /// <summary>
        /// Gets the index of the player who triggered this event. This may
        /// be PlayerIndex.One for events triggered by calls to InputState.IsMenuSelect
        /// or InputState.IsMenuCancel, but is not guaranteed to be filled
        /// in for other events.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        /// <summary>
        /// Set only in the constructor, so the index cannot change afterward.
        /// </summary>
        PlayerIndex playerIndex;
    }
}
