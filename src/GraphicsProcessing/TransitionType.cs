/*
 * Four transition directions valued 0 to 3 by declaration order, so reordering the members changes
 * their numbers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace GameStateManagement.GraphicsProcessing
{
    public enum TransitionType
    {
        LeftToRight, RightToLeft, TopToBottom, BottomToTop
    }
}
