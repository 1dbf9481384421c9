/*
 * Holds the texture and drawing state of one 2D image and renders it through a SpriteBatch. The
 * constructor sets every field at once. Subclasses can override Load, Update and Draw, and the
 * public properties let other code read or replace each value between frames. Draw reads position,
 * origin and scale together to place the image, so changing any one of them moves where it
 * appears.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement.GraphicsProcessing
{
    public class Sprite
    {
        protected Texture2D texture;

        // *** Position ***
        protected Vector2 position;
        /// <summary>
        /// Stored and exposed through Direction but not read by Draw. Update is empty here, so any
        /// movement along this vector has to come from overriding code.
        /// </summary>
        protected Vector2 direction;

        // *** Display Properties ***
        protected Rectangle sourceRectangle;
        protected Color color;
        protected float rotation;
        /// <summary>
        /// Pivot point in unscaled source pixels. Draw multiplies it by scale to offset the drawn
        /// position, so origin (8, 8) at scale (2, 2) adds 16 pixels on each axis.
        /// </summary>
        protected Vector2 origin;
        protected Vector2 scale;
        /// <summary>
        /// Passed straight to SpriteBatch as the layer depth, which only affects draw order when
        /// the batch sorts by depth.
        /// </summary>
        protected float layer;
        protected SpriteEffects spriteEffects;

        // *** Constructors***
        public Sprite(Vector2 position, Vector2 direction, Color color, Texture2D texture,
            Rectangle sourceRectangle, float rotation, Vector2 origin,
            Vector2 scale, SpriteEffects spriteEffects, float layer)
        {
            this.texture = texture;
            this.position = position;
            this.sourceRectangle = sourceRectangle;
            this.color = color;
            this.rotation = rotation;
            this.origin = origin;
            this.scale = scale;
            this.spriteEffects = spriteEffects;
            this.layer = layer;
            this.direction = direction;
        }

        /// <summary>
        /// Swaps only the texture. The source rectangle keeps its old value, so it must still fit
        /// inside the new texture.
        /// </summary>
        public virtual void Load(Texture2D texture)
        {
            this.texture = texture;
        }

        /// <summary>
        /// Does nothing here; it is a per-frame hook for subclasses.
        /// </summary>
        public virtual void Update()
        {

        }

        public virtual void Draw(SpriteBatch drawer)
        {

            // SpriteBatch places the origin point at the given position. Adding the scaled origin
            // here keeps position as the sprite's top-left corner before rotation, and rotation
            // pivots around that origin.
            drawer.Draw(texture, new Vector2(position.X + origin.X * scale.X, position.Y + origin.Y * scale.Y),
                sourceRectangle, color, rotation, origin, scale, spriteEffects, layer);  // Draws the sprite.
        }

        public bool CollisionDetection(Sprite OtherSprite)
        {
            return false;
        }

        public float Layer
        {
            get { return layer; }
            set { layer = value; }
        }

        public Vector2 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        public SpriteEffects SpriteEffectsRef
        {
            get { return spriteEffects; }
            set { spriteEffects = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public Rectangle SourceRectangle
        {
            get { return sourceRectangle; }
            set { sourceRectangle = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public Vector2 Direction
        {
            get { return direction; }
            set { direction = value; }
        }






    }
}
