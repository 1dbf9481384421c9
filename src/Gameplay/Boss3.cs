/*
 * Runs a boss fight as a loop of states. The boss waits four seconds, jumps to one of three
 * columns and rises, then attacks until at least three of its four eye enemies are hurt. That
 * costs it a heart and sends it back down. The eyes come from the level's entity factory and are
 * repositioned every frame to follow the body and face the player. They are also updated and drawn
 * by the boss. While the boss moves the level shakes, and landing with no hearts left ends the
 * fight in Dead and plays the defeat track.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using GameStateManagement;
using GameStateManagement.GraphicsProcessing;
using GameStateManagement.LevelStorage;

namespace GameStateManagement.Gameplay
{
    public class Boss3 : Enemy
    {
        /// <summary>
        /// Times the Waiting phase; once it is done, a rise starts and the timer is reset for the
        /// next round.
        /// </summary>
        TimerCustom waitTimer;

        State bossState;
        public State BossState
        {
            get { return bossState; }
            set { bossState = value; }
        }

        /// <summary>
        /// Starts at three. One is lost per attack phase that ends with enough hurt eyes, and the
        /// boss dies on the landing that follows the third such phase.
        /// </summary>
        int hearts;
        bool done;
        public bool Done
        {
            get { return done; }
            set { done = value; }
        }

        /// <summary>
        /// Four eye enemies stacked down the boss; their EyeHurt states drive the attack phase.
        /// </summary>
        Enemy[] eyes;

        public enum State
        {
            Waiting = 1,
            MovingUp,
            MovingDown,
            Attacking,
            Dead
        }

        /// <summary>
        /// Y limits of the climb and descent. A smaller Y is higher, since moving up uses a
        /// negative gravity factor and stops once Y drops to maxHeight.
        /// </summary>
        int maxHeight;
        int minHeight;

        public Boss3(Vector2 position,
                              Vector2 direction,
                              Color color,
                              Texture2D texture,
                              float rotation,
                              Vector2 scale,
                              SpriteEffects spriteEffects,
                              float layer,
                              bool active,
                              bool looped,
                              bool holdLastFrame,
                              bool visible,
                              int currentFrameIndex,
                              float speed,
                              Animation currentAnimation,
                              CollisionType collisionType,
                              Level level)
            : base(
            position, direction, color, texture, rotation, scale, spriteEffects, layer, active, looped, holdLastFrame,
                      visible, currentFrameIndex, speed, currentAnimation, collisionType, level, 0, 0, EnemyType.Block)
        {
            // As a flyer with zero gravity the boss stays put until a state sets GravityFactor,
            // which the states below use to push it up or down.
            this.okayToUpdatePath = true;
            this.enemyMoveType = EnemyMoveType.Flyer;
            this.GravityFactor = new Vector2(0f, 0f);

            bossState = State.Waiting;
            maxHeight = 1152;
            minHeight = 49 * Global.TileHeight + 48;
            waitTimer = new TimerCustom(4000);

            eyes = new Enemy[4];

            hearts = 3;

            // Each eye is a separate enemy from the level's factory. It starts at the origin until
            // UpdateLocation places it.
            eyes[0] = level.entityFactory.getAvailableEnemy(new Vector2(0, 0), "Boss3Eye", level);
            eyes[1] = level.entityFactory.getAvailableEnemy(new Vector2(0, 0), "Boss3Eye", level);
            eyes[2] = level.entityFactory.getAvailableEnemy(new Vector2(0, 0), "Boss3Eye", level);
            eyes[3] = level.entityFactory.getAvailableEnemy(new Vector2(0, 0), "Boss3Eye", level);
            for (int i = 0; i < 4; i++)
            {
                eyes[i].Texture = texture;
            }

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Recounted from zero every frame from the eyes' states. Those states stay EyeHurt
            // until the next wait timer resets them, so the count covers every hit since the boss
            // began rising.
            int hitEyes = 0;

            for (int i = 0; i < eyes.Length; i++)
            {
                eyes[i].Update(gameTime);

                if (eyes[i].enemyState == EnemyState.EyeHurt)
                {
                    hitEyes++;
                    // Reapplied on every frame that an eye stays hurt; UpdateWaitTimer restores
                    // the normal eye animation.
                    eyes[i].CurrentAnimation = AnimationFactory.getAnimation("Boss3DamageEye");
                }
            }
            // Runs before the state logic, so a column jump made by UpdateWaitTimer moves the eyes
            // only on the next frame.
            UpdateLocation();

            if (bossState == State.Waiting)
            {
                UpdateWaitTimer(gameTime);
                
            }
            else if (bossState == State.MovingUp)
            {
                GravityFactor = new Vector2(0f, -1f);
                // The climb ends once Y reaches 1152 or less; shaking stops and the attack phase
                // begins.
                if (position.Y <= maxHeight)
                {
                    GravityFactor = new Vector2(0f, 0f);
                    level.shaking = false;
                    // Entering Attacking also spawns one enemy of type "8" at each of the two
                    // middle eyes (indices 1 and 2). Each eye position is divided by TileWidth on
                    // both axes to give tile units.
                    bossState = State.Attacking;

                    //Spawn blocks at the middle eyes
                    for (int i = 1; i < eyes.Length -1; i++)
                        level.entityFactory.getAvailableEnemy((eyes[i].Position / Global.TileWidth), "8", level);
                    
                }
                else
                {
                    level.shaking = true;
                }

            }
            else if (bossState == State.MovingDown)
            {
                GravityFactor = new Vector2(0f, 1f);
                // Descent ends at minHeight, which is 49 tile rows plus 48 pixels; with a
                // TileHeight of 32 that is 1616.
                if (position.Y >= minHeight)
                {
                    GravityFactor = new Vector2(0f, 0f);
                    level.shaking = false;
                    bossState = State.Waiting;

                    // Hearts are checked only on landing, so defeat comes after the final descent
                    // finishes; nothing in Update moves the boss out of Dead.
                    if (hearts == 0)
                    {
                        hearts = -42;
                        bossState = State.Dead;




                        ScreenManager.audioManager.StopAllSounds();
                        ScreenManager.audioManager.PlaySound("Boss Defeated (Intro)");


                    }
                    
                }
                else
                {
                    level.shaking = true;
                }
            }
            else if (bossState == State.Attacking)
            {
                //Eye Check
                if (hitEyes >= 3)
                {
                    // Three or more hurt eyes out of four cost one heart and end the attack, so
                    // any three will do.
                    hearts--;

                    bossState = State.MovingDown;
                    
                }
            }

        }

        public void UpdateWaitTimer(GameTime gameTime)
        {
            waitTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
            if(waitTimer.Done)
            {
                bossState = State.MovingUp;
                waitTimer.Reset();
                for (int i = 0; i < eyes.Length; i++)
                {
                    // Clearing the hurt state here keeps hits from one round out of the next
                    // round's count.
                    eyes[i].enemyState = EnemyState.Normal;
                    eyes[i].CurrentAnimation = AnimationFactory.getAnimation("Boss3Eye");
                }

                // Next(0, 3) returns 0, 1 or 2, so one of the three columns (tiles 8, 24 or 37) is
                // always chosen; only X changes.
                int newSpot = Global.rnd.Next(0, 3);
                    if (newSpot == 0)
                        position = new Vector2(8 * Global.TileWidth, position.Y);
                    else if (newSpot == 1)
                        position = new Vector2(24 * Global.TileWidth, position.Y);
                    else if (newSpot == 2)
                        position = new Vector2(37 * Global.TileWidth, position.Y);
                        
                
            }


            
            

        }

        public void UpdateLocation()
        {
            // The boss and its eyes face the player. When facing right the eyes sit 184 pixels
            // right of the body's X, and when flipped they sit 5 pixels left of it.
            if (level.Player.Position.X > position.X)
            {
                spriteEffects = SpriteEffects.None;
                eyes[0].SpriteEffectsRef = SpriteEffects.None;
                eyes[1].SpriteEffectsRef = SpriteEffects.None;
                eyes[2].SpriteEffectsRef = SpriteEffects.None;
                eyes[3].SpriteEffectsRef = SpriteEffects.None;

                // Eyes sit 510 pixels apart vertically. For example, a body at (384, 1152) facing
                // right puts eye 0 at (568, 1432) and eye 3 at (568, 2962).
                eyes[0].Position = new Vector2(position.X + 184, position.Y + 280);
                eyes[1].Position = new Vector2(position.X + 184, position.Y + 790);
                eyes[2].Position = new Vector2(position.X + 184, position.Y + 1300);
                eyes[3].Position = new Vector2(position.X + 184, position.Y + 1810);
            }
            else
            {
                spriteEffects = SpriteEffects.FlipHorizontally;
                eyes[0].SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                eyes[1].SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                eyes[2].SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                eyes[3].SpriteEffectsRef = SpriteEffects.FlipHorizontally;

                eyes[0].Position = new Vector2(position.X - 5, position.Y + 280);
                eyes[1].Position = new Vector2(position.X - 5, position.Y + 790);
                eyes[2].Position = new Vector2(position.X - 5, position.Y + 1300);
                eyes[3].Position = new Vector2(position.X - 5, position.Y + 1810);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 shakeValue)
        {
            if (visible)
            {
                // Camera offset and shake are added, then the result is rounded so the body is
                // drawn on whole pixels.
                Vector2 paintLocation = position + Camera.offSet + shakeValue;
                paintLocation = new Vector2((float)Math.Round(paintLocation.X), (float)Math.Round((paintLocation.Y)));

                spriteBatch.Draw(texture, paintLocation, sourceRectangle, color,
                                 rotation, origin, scale, spriteEffects, layer);

                // Eyes are drawn after the body in the same batch, and only while the boss is
                // visible.
                for (int i = 0; i < eyes.Length; i++)
                {
                    eyes[i].Draw(spriteBatch, shakeValue);
                }
            }
        }


    }
}
