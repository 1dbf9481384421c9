/*
 * Defines a door entity that hands all its settings to the base entity, then replaces its local
 * collision bounds with a box twice the size of the animation's first frame. The box is centered
 * horizontally on the frame and extends upward, so its bottom edge lines up with the frame's
 * bottom.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement.GraphicsProcessing;
using GameStateManagement.LevelStorage;

namespace GameStateManagement.Gameplay
{
    public class Door:Entity
    {
        public Door(Vector2 position, Vector2 direction, Color color, Texture2D texture, float rotation, Vector2 scale,
             SpriteEffects spriteEffects, float layer, bool active, bool looped, bool holdLastFrame,
            bool visible, int currentFrameIndex, float speed, Animation currentAnimation, CollisionType collisionType,
            Level level)
            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer, active, looped, holdLastFrame, 
                     visible, currentFrameIndex, speed, currentAnimation, collisionType,level)
        {
            // Needs an animation with at least one frame, since the first frame's size sets the
            // bounds.
            int tileWidth = currentAnimation.FrameList[0].TextureLocation.Width; //assume one column of tiles
            int tileHeight = currentAnimation.FrameList[0].TextureLocation.Height;

            int boundWidth =   tileWidth*2;
            int remainingWidth = tileWidth - boundWidth;
            // With 64-pixel frames, the width is 128 and the remaining width is -64, so boundX is
            // -32 and the box overhangs 32 pixels on each side.
            int boundX = remainingWidth/2;

            int boundHeight = tileHeight * 2;
            // A height of 128 gives boundY -64, so the box rises 64 pixels above the frame's top.
            int boundY = tileHeight - boundHeight;

            localBounds = new Rectangle(boundX, boundY, boundWidth, boundHeight);

        }
    }
}
