/*
 * A two-phase boss enemy that stays idle until its Started flag is set, then runs a timer-driven
 * state machine inside Update. On the first started frame it appears beside the player in smoke
 * and enters Transforming, then cycles through AttackMode1, Reloading and Shooting;
 * UpdateReReloadTimer and UpdateFiringTimer advance the cycle and count shots. After 15 shots it
 * moves to Rest, which zeroes Life. Draw renders the sprite offset by the shared Camera.offSet.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using GameStateManagement.GraphicsProcessing;
using GameStateManagement.LevelStorage;

namespace GameStateManagement.Gameplay
{
    public class Boss2Part2 : Enemy
    {
        /// <summary>
        /// Numbering starts at 1, so a freshly built boss holds State value 0, which matches no
        /// branch in Update; nothing happens until the start block assigns Transforming.
        /// </summary>
        public enum State
        {
            Transforming = 1,
            AttackMode1,
            Shooting,
            Reloading,
            Rest,
        }

        #region Time Fields

        TimerCustom escapeTimer;
        TimerCustom pissedTimer;
        TimerCustom firingTimer;
        TimerCustom transformTimer;
        TimerCustom rereloadTimer;

        #endregion

        State bossState;

        Animation staticAnimation;
        Animation firingAnimation;
        Animation transformAnimation;

        Path notMoving;
        Path attackModePath1;
        Path attackModePath2;
        Path transformPath;

        /// <summary>
        /// Read and written through Life; the Rest state sets it to 0.
        /// </summary>
        int life = 2;

        int shotsFired = 0;

        /// <summary>
        /// Set from outside through Started; Update does no state work until it is true.
        /// </summary>
        bool started = false;

        public bool Started
        {
            get { return started; }
            set { started = value; }
        }

        public int Life
        {
            get { return life; }
            set { life = value; }
        }

        /// <summary>
        /// Makes the appearance block in Update run once: it is cleared on the first frame where
        /// started is true.
        /// </summary>
        bool isStarted = true;

        // Positions
        Vector2 pos1, pos2, pos3, pos4, pos5, pos6, pos7;

        /// <summary>
        /// Builds the timers, animations and paths and starts on the transform animation with the
        /// single zero-offset notMoving path, so the boss stays put until Update moves it.
        /// </summary>
        public Boss2Part2(Vector2 position, Vector2 direction, Color color, Texture2D texture, float rotation, Vector2 scale, SpriteEffects spriteEffects, float layer, bool active, bool looped, bool holdLastFrame, bool visible, int currentFrameIndex, float speed, Animation currentAnimation, CollisionType collisionType, Level level)
            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer, active, looped, holdLastFrame, visible, currentFrameIndex, speed, currentAnimation, collisionType, level, 0, 0, EnemyType.Block)
        {
            // okayToUpdatePath is one of the most important flags in the game!!! Dont forget to true it!
            this.okayToUpdatePath = true;

            #region Timers

            // All timers are in milliseconds, matching the ElapsedGameTime.Milliseconds values fed
            // to them in Update.
            escapeTimer = new TimerCustom(5000);
            pissedTimer = new TimerCustom(10000);
            firingTimer = new TimerCustom(500);
            transformTimer = new TimerCustom(3000);
            rereloadTimer = new TimerCustom(2000);

            #endregion

            #region Animations

            staticAnimation = AnimationFactory.getAnimation("Boss2Part2Static");
            firingAnimation = AnimationFactory.getAnimation("Boss2Part2");
            transformAnimation = AnimationFactory.getAnimation("Boss2Transform");

            this.currentAnimation = transformAnimation;

            #endregion

            #region Paths

            attackModePath1 = new Path(0);
            attackModePath1.PointVector.Add(new Vector4(0, -300, 0, 3000));
            attackModePath1.PointVector.Add(new Vector4(0, 3, 0, 3000));

            attackModePath2 = new Path(0);
            attackModePath2.PointVector.Add(new Vector4(200, -20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(100, -20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(50, -20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(25, -20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(12, -20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(0, -20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(-12, 20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(-25, 20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(-50, 20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(-100, 20, 0, 250));
            attackModePath2.PointVector.Add(new Vector4(-200, 20, 0, 250));

            transformPath = new Path(0);
            // The four points trace the corners of a square 50 units out in each direction, each
            // with the same fourth value of 333.
            transformPath.PointVector.Add(new Vector4(50, -50, 0, 333));
            transformPath.PointVector.Add(new Vector4(-50, -50, 0, 333));
            transformPath.PointVector.Add(new Vector4(-50, 50, 0, 333));
            transformPath.PointVector.Add(new Vector4(50, 50, 0, 333));

            notMoving = new Path(0);
            notMoving.PointVector.Add(new Vector4(0, 0, 0, 100000000));

            pathMove = notMoving;

            #endregion

            // Set the enemy state.
            this.enemyState = EnemyState.Normal;

            // This enemy only flies in a set path
            this.enemyMoveType = EnemyMoveType.Flyer;

            // Set layer so it shows over regular enemies
            this.layer = 0.0000001f;

            // Movement in one direction only,
            this.movement = 1.0f;

            // Movement acceleration to not move.
            this.MoveAcceleration = 5000;

            this.GravityFactor = new Vector2(1.0f, 1.0f);

            this.obeyGravity = false;

            // Set the bounding rectangle of the boss.
            this.BoundingRectangle = new Rectangle(0, 0, 128, 256);

            // Set its positions
            pos1 = new Vector2(33 * Global.TileWidth, 88 * Global.TileWidth);
            pos2 = new Vector2(39 * Global.TileWidth, 88 * Global.TileWidth);
            pos3 = new Vector2(45 * Global.TileWidth, 88 * Global.TileWidth);
            pos4 = new Vector2(50 * Global.TileWidth, 88 * Global.TileWidth);
            pos5 = new Vector2(56 * Global.TileWidth, 88 * Global.TileWidth);
            pos6 = new Vector2(62 * Global.TileWidth, 88 * Global.TileWidth);
            pos7 = new Vector2(69 * Global.TileWidth, 88 * Global.TileWidth);
        }

        /// <summary>
        /// base.Update runs first, so the shared enemy logic sees the path and state set on the
        /// previous frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (started && isStarted)
            {
                isStarted = false;

                // The boss appears on the side of the player nearer to column 50: a player right
                // of that column gets the boss 550 pixels to the left, flipped to face right.
                if (level.Player.Position.X > 50 * Global.TileWidth)
                {
                    position = new Vector2(level.Player.Position.X - 550, 91 * Global.TileHeight);
                    spriteEffects = SpriteEffects.FlipHorizontally;
                    this.pathMove = null;
                }
                else
                {
                    position = new Vector2(level.Player.Position.X + 550, 91 * Global.TileHeight);
                    spriteEffects = SpriteEffects.None;
                    this.pathMove = null;
                }

                spawnSmoke(position, new Vector2(4, 6));
                bossState = State.Transforming;
                // Returning skips the state branches this frame, so the transform timer starts
                // counting on the next update.
                return;
            }

            if (bossState == State.Transforming)
            {
                // The boss is passable while transforming; nothing in this method sets the
                // collision type back.
                collisionType = CollisionType.Passable;
                pathMove = transformPath;

                // After 3000 ms in total the boss switches to its still animation; this timer is
                // never reset here, so the transform runs only once.
                transformTimer.Update(gameTime.ElapsedGameTime.Milliseconds);

                if (transformTimer.Done)
                {
                    currentAnimation = staticAnimation;
                    bossState = State.AttackMode1;
                }
            }

            else if (bossState == State.AttackMode1)
            {
                // AttackMode1 only dispatches, taking one frame: with shotsFired at 14 the boss
                // reloads again, and once the fifteenth shot makes it 15, it rests.
                if (shotsFired >= 15)
                    bossState = State.Rest;
                else
                    bossState = State.Reloading;

                return;
            }

            else if (bossState == State.Reloading)
            {
                UpdateReReloadTimer(gameTime);
                // Each frame spent reloading shows the still animation and calls Stop then Start
                // on the firing animation; Shooting does the same the other way round.
                currentAnimation = staticAnimation;

                firingAnimation.Stop();
                firingAnimation.Start();
            }

            else if (bossState == State.Shooting)
            {
                UpdateFiringTimer(gameTime);
                currentAnimation = firingAnimation;

                staticAnimation.Stop();
                staticAnimation.Start();
            }

            else if (bossState == State.Rest)
            {
                // Rest is a final state; Life stays 0 on every later update.
                life = 0;
            }
        }

        /// <summary>
        /// Counts up to 2000 ms, then moves the boss above the player's current X, puffs smoke,
        /// switches to Shooting and resets the timer for the next cycle.
        /// </summary>
        public void UpdateReReloadTimer(GameTime gameTime)
        {
            rereloadTimer.Update(gameTime.ElapsedGameTime.Milliseconds);

            if (rereloadTimer.Done)
            {
                // Reposition itself.
                position = new Vector2(level.Player.Position.X, 88 * Global.TileWidth);
                spawnSmoke(position, new Vector2(3, 4));

                // Change state back to shooting.
                bossState = State.Shooting;
                rereloadTimer.Reset();
            }
        }

        /// <summary>
        /// After 500 ms of Shooting the boss returns to AttackMode1, counts the shot and spawns a
        /// Boss2Shooting enemy at its own position. With 2000 ms of reloading and 500 ms of firing
        /// per shot, the 15 shots take about 37.5 seconds before Rest.
        /// </summary>
        public void UpdateFiringTimer(GameTime gameTime)
        {
            firingTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
            
            if (firingTimer.Done)
            {
                // Change state back to attack mode 1.
                bossState = State.AttackMode1;
                shotsFired++;
                firingTimer.Reset();

                Enemy e = level.entityFactory.getAvailableEnemy(position, "Boss2Shooting", level);

                // The spawned enemy copies the boss's sprite effects, so it gets the boss's
                // horizontal flip.
                e.SpriteEffectsRef = SpriteEffectsRef;
            }
        }

        /// <summary>
        /// Draws directly rather than calling base.Draw; shakeValue is added after the camera
        /// offset.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 shakeValue)
        {
            if (visible)
            {
                Vector2 screenLocation = position + Camera.offSet + shakeValue;
                // Rounding to whole pixels keeps the sprite from being drawn at fractional
                // positions as the camera offset changes.
                screenLocation = new Vector2((float)Math.Round(screenLocation.X),
                                             (float)Math.Round(screenLocation.Y));

                spriteBatch.Draw(texture, screenLocation, sourceRectangle, color, rotation, origin, scale, spriteEffects, layer);
            }
        }
    }
}
