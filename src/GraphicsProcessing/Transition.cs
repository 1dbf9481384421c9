using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.Gameplay;

namespace GameStateManagement.GraphicsProcessing
{
    /// <summary>
    /// A transition sprite
    /// </summary>
    public class Transition : Sprite
    {

        /// <summary>
        /// Determines if transition sprite has reached the end of its journey and it's time to switch levels
        /// </summary>
        public bool readyToLoadStage { get; set; }

        /// <summary>
        /// Pixels per millisecond. Update multiplies this by elapsed time, so at 16 ms a frame the
        /// wipe moves about 11 pixels.
        /// </summary>
        private const float moveSpeed = 0.7f;

        private TransitionType transitionType;

        /// <summary>
        /// This field is separate from any visibility state in Sprite; only this class's Draw reads
        /// it.
        /// </summary>
        private bool visible;

        /// <summary>
        /// Constructor for a Transition
        /// </summary>
        /// <param name="position">position of the sprite</param>
        /// <param name="direction">direction of the sprite</param>
        /// <param name="color">color of the sprite</param>
        /// <param name="texture">texture of the sprite</param>
        /// <param name="sourceRectangle">sourceRectangle of the sprite</param>
        /// <param name="rotation">rotation of the sprite</param>
        /// <param name="origin">origin of the sprite</param>
        /// <param name="scale">scale of the sprite</param>
        /// <param name="spriteEffects">spriteEffects of the sprite</param>
        /// <param name="layer">layer of the sprite</param>
        public Transition(Vector2 position, Vector2 direction, Color color, Texture2D texture, Rectangle sourceRectangle,
            float rotation, Vector2 origin, Vector2 scale, SpriteEffects spriteEffects, float layer)
            : base(position, direction, color, texture, sourceRectangle, rotation, origin, scale, spriteEffects, layer)
        {
            readyToLoadStage = false;
            // Starts from a known type and position; setTransitionType also clears
            // readyToLoadStage and shows the sprite.
            setTransitionType(TransitionType.LeftToRight);

            this.color = Color.Black;
        }

        /// <summary>
        /// Updates the position of the sprite with respect to the elapsed time passed in by the Game
        /// </summary>
        /// <param name="milliseconds">the elapsed time of the game</param>
        public void Update(int milliseconds)
        {
            // Once the end is reached the sprite stops moving, so readyToLoadStage stays true
            // until setTransitionType is called again.
            if (!readyToLoadStage)
            {
                position += direction * milliseconds;
                TestLocation();
            }
        }

        /// <summary>
        /// Determines whether this transition sprite has reached its destination
        /// </summary>
        public void TestLocation()
        {
            bool reachedLocation = false;

            if (transitionType == TransitionType.LeftToRight)
            {
                // The wipe is done once it has moved a full screen width or height from 0.
                if (position.X > Global.screenWidth)
                {
                    reachedLocation = true;
                }
            }
            else if (transitionType == TransitionType.RightToLeft)
            {
                if (position.X < -Global.screenWidth)
                {
                    reachedLocation = true;
                }
            }
            else if (transitionType == TransitionType.TopToBottom)
            {
                if (position.Y > Global.screenHeight)
                {
                    reachedLocation = true;
                }
            }
            else if (transitionType == TransitionType.BottomToTop)
            {
                if (position.Y < -Global.screenHeight)
                {
                    reachedLocation = true;
                }
            }

            // The sprite is hidden at the same moment the load flag is raised, so the next level
            // is not drawn under the wipe.
            if (reachedLocation)
            {
                readyToLoadStage = true;
                visible = false;
            }
        }

        /// <summary>
        /// Draws the sprite using the passed in spriteBatch
        /// </summary>
        /// <param name="drawer">The given spriteBatch</param>
        public override void Draw(SpriteBatch drawer)
        {
            if (visible) { base.Draw(drawer); }
        }

        /// <summary>
        /// Sets the transition type of the transition sprite
        /// </summary>
        /// <param name="tt">The type to set to</param>
        public void setTransitionType(TransitionType tt)
        {
            readyToLoadStage = false;
            visible = true;
            transitionType = tt;

            // Every type starts at the origin and moves away from it; TestLocation checks for one
            // full screen of travel in that direction.
            switch (tt)
            {
                case TransitionType.BottomToTop:
                    position = new Vector2(0, 0);
                    direction = new Vector2(0, -moveSpeed);
                    break;
                case TransitionType.TopToBottom:
                    position = new Vector2(0, 0);
                    direction = new Vector2(0, moveSpeed);
                    break;
                case TransitionType.LeftToRight:
                    position = new Vector2(0, 0);
                    direction = new Vector2(moveSpeed, 0);
                    break;
                case TransitionType.RightToLeft:
                    position = new Vector2(0, 0);
                    direction = new Vector2(-moveSpeed, 0);
                    break;
            }
        }
    }
}
