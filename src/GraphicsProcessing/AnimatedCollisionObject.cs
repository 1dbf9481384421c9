/*
 * Keeps an animated sprite that can shrink, spin, fade, home in on a target or follow a path.
 * Update runs the per-frame work: it copies the current frame's rectangle into the sprite, applies
 * the shrink step and spin, and then, unless the object is culled, advances the animation, flags
 * attachments, re-aims homing and follows the path. Draw skips hidden objects and those outside a
 * horizontal range, and passes rotation and origin straight to the batch when any spin is set.
 * Collide is empty and virtual, so subclasses supply collision behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement.Gameplay;

namespace GameStateManagement.GraphicsProcessing
{
    public class AnimatedCollisionObject : Sprite
    {

        protected bool debug;

        protected Color[] colorArray;

        protected bool active;

        protected float speed;

        protected Animation currentAnimation;

        protected bool visible;


        private float rotateAmount;

        /// <summary>
        /// Starts true; nothing in this class reads it, so its effect depends on callers.
        /// </summary>
        private bool collisionEnabled = true;

        /// <summary>
        /// Only negative values have any effect; each UpdateFadeAmount call adds it to the alpha
        /// channel.
        /// </summary>
        private float fadeAmount;

        /// <summary>
        /// Added to the scale once per Update; the zero default leaves the scale unchanged.
        /// </summary>
        private Vector2 shrinkAmount = Vector2.Zero;

        /// <summary>
        /// When set, its current point supplies the movement direction on each path update.
        /// </summary>
        protected Path pathMove;

        /// <summary>
        /// Homing re-aims only when this timer reports Done; while it is null, homing is off.
        /// </summary>
        protected TimerCustom homingTimer;

        /// <summary>
        /// The object homing aims at; without it, a finished homing timer is not reset and the
        /// direction is left alone.
        /// </summary>
        private AnimatedCollisionObject target;

        /// <summary>
        /// When true, Update skips the visibility and screen-range checks, so the object keeps
        /// animating and moving while hidden or off range.
        /// </summary>
        protected bool okayToUpdatePath;

        /// <summary>
        /// Attachments get okayToUpdatePath set to true whenever this object's Update gets past its
        /// culling checks.
        /// </summary>
        protected List<AnimatedCollisionObject> attachments;

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Constructs a new GameObject.
        /// </summary>
        public AnimatedCollisionObject(Vector2 position, Vector2 direction,
            Color color, Texture2D texture, float rotation, Vector2 scale,
            SpriteEffects spriteEffects, float layer, bool active, bool looped,
            bool holdLastFrame, bool visible, int currentFrameIndex, float speed,
            Animation currentAnimation)
            : base(position, direction, color, texture, currentAnimation.SourceRectangle,
            rotation, Vector2.Zero, scale, spriteEffects, layer)
        {
            // The base constructor already reads currentAnimation.SourceRectangle, so a null
            // animation fails before this body runs. The stored animation then takes its looping,
            // visibility, start frame, hold-last-frame and texture settings from the arguments.
            this.currentAnimation = currentAnimation;
            this.currentAnimation.Looped = looped;
            this.currentAnimation.Visible = visible;
            this.currentAnimation.CurrentFrameIndex = currentFrameIndex;
            this.currentAnimation.HoldLastFrame = holdLastFrame;
            this.currentAnimation.Texture = texture;
            this.active = active;
            this.visible = visible;
            this.speed = speed;
            this.attachments = new List<AnimatedCollisionObject>();
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!this.Visible)
                return;
            // Objects whose X lies outside the range from -100 to 1300, exclusive, are not drawn.
            // This check ignores the camera offset that Update uses.
            if (this.position.X >= 1300 || this.position.X <= -100)
                return;
            // A sprite with no spin and no rotation goes through the base draw. Otherwise rotation
            // and origin are passed to the batch directly.
            if (this.rotateAmount == 0 && this.rotation == 0)
                base.Draw(spriteBatch);
            else
            {


                spriteBatch.Draw(texture, new Vector2(position.X, position.Y), sourceRectangle,
                color, rotation, origin, scale, spriteEffects, layer);
            }

        }

        public void UpdateShrinkAmount(int milliseconds)
        {
            // A scale of exactly zero is left alone, so a fully shrunk object stops changing.
            if (this.scale != Vector2.Zero)
            {
                // The step is added once per call, whatever the elapsed time; a shrinking scale
                // stops at zero rather than passing it.
                this.scale = Vector2.Max(Vector2.Zero, this.scale + shrinkAmount);
            }
        }

        public void UpdateFadeAmount(int milliseconds)
        {
            if (this.fadeAmount < 0)
            {
                // The new alpha is the old alpha plus the negative step, cast to int. For example,
                // alpha 255 with step -5 gives 250 after one call.
                if (Color.A > 0)
                {
                    color = new Color(this.color.R, this.color.G, this.color.B, (int)(this.color.A + fadeAmount));
                }
            }
        }

        public void UpdateRotation()
        {
            this.rotation += rotateAmount;
        }

        public void UpdateHoming(int milliseconds)
        {
            if (this.homingTimer != null)
            {
                homingTimer.Update(milliseconds);
                if (this.homingTimer.Done)
                {
                    // Ties count as negative: a target at the same X gives direction.X of -1.
                    // Because both components are always ±1 after these assignments, exactly one
                    // of the four rotation branches below applies.
                    if (target != null)
                    {
                        this.homingTimer.Reset();

                        if (this.target.Position.X <= this.position.X)
                            this.direction.X = -1;
                        else
                            this.direction.X = 1;
                        if (this.target.Position.Y <= this.position.Y)
                            this.direction.Y = -1;
                        else
                            this.direction.Y = 1;

                        //Bottom right arrow
                        if (this.direction.X == 1 && this.direction.Y == 1)
                            this.rotation = MathHelper.ToRadians(225);
                        //Bottom left arrow
                        else if (this.direction.X == -1 && this.direction.Y == 1)
                            this.rotation = MathHelper.ToRadians(315);

                        //Top left arrow
                        else if (this.direction.X == -1 && this.direction.Y == -1)
                            this.rotation = MathHelper.ToRadians(45);

                        //Top right arrow
                        else if (this.direction.X == 1 && this.direction.Y == -1)
                            this.rotation = MathHelper.ToRadians(135);
                    }
                }
            }
        }

        public void UpdatePathLoc(int milliseconds)
        {
            // A fire enemy that is touching the player keeps its previous direction and does not
            // advance its path.
            if (this is Enemy && ((Enemy)this).touchingPlayer && ((Enemy)this).enemyType == EnemyType.Fire)
                return;
            if (pathMove != null)
            {
                pathMove.Update(milliseconds);
                // Only the X and Y of the path's four-component point become the direction; Z and
                // W are ignored here.
                Vector4 dir = pathMove.PointVector[pathMove.CurrentIndex];
                direction = new Vector2(dir.X, dir.Y);
                if (pathMove.CurrentIndex == pathMove.PointVector.Count)
                    pathMove.CurrentIndex = 0;
            }
        }


        public virtual void Update(int milliseconds)
        {
            // The frame rectangle is refreshed before any culling, so even culled objects show the
            // right frame.
            sourceRectangle = currentAnimation.FrameList[currentAnimation.CurrentFrameIndex].TextureLocation;
            // Shrinking and spinning happen on every call, before the culling checks, so culled
            // objects still change scale and rotation.
            UpdateShrinkAmount(milliseconds);
            UpdateRotation();
            if (!this.okayToUpdatePath)
            {
                if (Visible == false)
                    return;
                // Unlike Draw, this test adds the camera offset, so an object is culled by its
                // on-screen position: X outside -100 to 1300 or Y outside -100 to 800, exclusive.
                if (this.position.X + Camera.offSet.X >= 1300 || this.position.X + Camera.offSet.X <= -100)
                    return;
                if (this.position.Y + Camera.offSet.Y >= 800 || this.position.Y + Camera.offSet.Y <= -100)
                    return;
            }
            currentAnimation.Update(milliseconds);
            // Once set, the flag is never cleared here, so attachments stay exempt from culling
            // from then on.
            for (int i = 0; i < this.attachments.Count; i++)
            {
                if (this.attachments[i] != null && !this.attachments[i].okayToUpdatePath)
                    this.attachments[i].okayToUpdatePath = true;
            }
            // Homing runs before the path update, so when both are set the path's direction
            // replaces the homing direction in the same frame.
            UpdateHoming(milliseconds);
            UpdatePathLoc(milliseconds);
        }


        public virtual void Collide(object otherObject)
        {

        }

        public void moveCenter()
        {

        }


        public float Speed
        {
            get { return (float)speed; }
            set { speed = (float)value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public Vector2 ShrinkAmount
        {
            get { return shrinkAmount; }
            set { shrinkAmount = value; }
        }


        public Color[] ColorArray
        {
            get { return this.colorArray; }
            set { this.colorArray = value; }
        }

        public float RotateAmount
        {
            get { return this.rotateAmount; }
            set { this.rotateAmount = value; }
        }

        /// <summary>
        /// Returns the negated magnitude, so both 5 and -5 give -5. Math.Abs throws
        /// OverflowException for int.MinValue.
        /// </summary>
        public int makeNegative(int number)
        {
            return Math.Abs(number) * -1;
        }

        /// <summary>
        /// Both 5 and -5 give 5; int.MinValue makes Math.Abs throw OverflowException.
        /// </summary>
        public int makePositive(int number)
        {
            return Math.Abs(number);
        }


        public Animation CurrentAnimation
        {
            get { return currentAnimation; }
            set { currentAnimation = value; }
        }

        public TimerCustom HomingTimer
        {
            get { return homingTimer; }
            set { homingTimer = value; }
        }

        public Path PathMove
        {
            get { return pathMove; }
            set { pathMove = value; }
        }


        public List<AnimatedCollisionObject> Attachments
        {
            get { return this.attachments; }
            set { this.attachments = value; }
        }

        /// <summary>
        /// Setting this to true exempts the object from Update's culling checks.
        /// </summary>
        public bool OkayToUpdatePath
        {
            get { return this.okayToUpdatePath; }
            set { this.okayToUpdatePath = value; }
        }

        public AnimatedCollisionObject Target
        {
            get { return this.target; }
            set { this.target = value; }
            
        }

        public float FadeAmount
        {
            get { return this.fadeAmount; }
            set { this.fadeAmount = value; }
        }

        public bool CollisionEnabled
        {
            get { return collisionEnabled; }
            set { this.collisionEnabled = value; }
        }
        
    }
}
