// STAND-IN: a plain replacement for the XNA gamer services (Xbox sign-in, presence and the
// trial/purchase check), which MonoGame does not have. It holds only the members the game
// calls. It is not a real service: there is no sign-in, and the trial check always answers
// trial unless a test's own call sets it.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Stand-in for the gamer services component. The game initializes and updates it by hand;
    /// there is nothing to sign in to, so both do nothing.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    /// <summary>
    /// Stand-in for the system guide. IsTrialMode is the purchase check: no purchase can be made
    /// here, so it answers trial. Only a test sets it otherwise, through SimulateTrialMode.
    /// </summary>
    public static class Guide
    {
        static bool isTrialMode = true;

        public static bool IsTrialMode
        {
            get { return isTrialMode; }
        }

        /// <summary>
        /// For tests only: the program never calls it.
        /// </summary>
        public static bool SimulateTrialMode
        {
            set { isTrialMode = value; }
        }
    }

    /// <summary>
    /// Stand-in for the presence modes; the game only casts numbers to it.
    /// </summary>
    public enum GamerPresenceMode
    {
        None = 0
    }
}
