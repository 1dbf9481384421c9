using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace GameStateManagement
{
    /// <summary>
    /// Option to decide which screen should be cancelled when fading
    /// </summary>
    public enum FadeCancelOptions
    {
        /// <summary>
        /// Source and Target name the two screens of a fade; Current names the screen doing the
        /// fade.
        /// </summary>
        Source, Target, Current
    }
}
