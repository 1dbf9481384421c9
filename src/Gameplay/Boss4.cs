using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement.LevelStorage;
using GameStateManagement.GraphicsProcessing;

namespace GameStateManagement.Gameplay
{
    /// <summary>
    /// The final boss of the game
    /// </summary>
    public class Boss4 : Enemy
    {
        /// <summary>
        /// The different states of this boss
        /// </summary>
        public enum State
        {
            /// <summary>
            /// Only Waiting to Waiting4 and SkullJumping change through collisions; the other
            /// states are stepped through inside Update.
            /// </summary>
            Waiting,
            Attacking,
            Respond_to_Damage1,
            Waiting2,
            Waiting3,
            Waiting4,
            FinalFight,
            Gone,
            SkullCharging,
            SkullShooting,
            SkullJumping,
            PreparingToDie,
            SkullCharging2,
            RightBeforePreparing
        }

        //should the boss be moving up or down
        private bool goingUp = true;

        //the colors retrieved prior to invis
        private Color[] pixels;

        //the last index of this boss
        private int lastIndex;

        //keep track of how many feet are dead
        private int feetDead;

        //the left foot of this enemy
        private Enemy foot;

        //the middle foot of this enemy
        private Enemy foot2;

        //the right foot of this enemy
        private Enemy foot3;

        //the waiting for boss 4 to change animations
        private TimerCustom waitTimer;

        //the shooting rage of this enemy
        private TimerCustom shootTimer2;

        //the spike drop rate of this enemy
        private TimerCustom spikeDropTimer;

        //the spikeCount
        private int spikeCount;

        //the state of this boss
        private State bossState;

        /// <summary>
        /// The bosses state
        /// </summary>
        public State BossState
        {
            get { return bossState; }
            set { bossState = value; }
        }

        /// <summary>
        /// The constructor for the Boss
        /// </summary>
        /// <param name="position">the position of this enemy</param>
        /// <param name="direction">the direction of this enemy</param>
        /// <param name="color">the color of this enemy</param>
        /// <param name="texture">the texture of this enemy</param>
        /// <param name="rotation">the rotation of this enemy</param>
        /// <param name="scale">the scale of this enemy</param>
        /// <param name="spriteEffects">the spriteeffects of this enemy</param>
        /// <param name="layer">the layer of this enemy</param>
        /// <param name="active">determines whether or not this enemy is active</param>
        /// <param name="looped">determines whether or not this enemy loops the animation</param>
        /// <param name="holdLastFrame">determines whether or not this enemy holds the last frame of the animation</param>
        /// <param name="visible">determines whether or not this enemy is visible</param>
        /// <param name="currentFrameIndex">the index of the current frame</param>
        /// <param name="speed">the speed of this enemy</param>
        /// <param name="currentAnimation">the animation of this enemy</param>
        /// <param name="collisionType">the collisiontype of this enemy</param>
        /// <param name="level">the level that this enemy will reside on</param>
        public Boss4(Vector2 position, Vector2 direction, Color color, Texture2D texture, float rotation,
            Vector2 scale, SpriteEffects spriteEffects, float layer, bool active, bool looped,
            bool holdLastFrame, bool visible, int currentFrameIndex, float speed, Animation currentAnimation,
            CollisionType collisionType, Level level)
            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer, active, looped,
            holdLastFrame, visible, currentFrameIndex, speed, currentAnimation, collisionType, level, 0, 0, EnemyType.Block)
        {
            //the boss always need to know where the player is
            okayToUpdatePath = true;

            //boss is idle
            bossState = State.Waiting;

            //make waitTimer
            waitTimer = new TimerCustom(1000);

            //make shootTimer2
            shootTimer2 = new TimerCustom(400);

            //make spikeDropTimer
            spikeDropTimer = new TimerCustom(3000);
        }

        /// <summary>
        /// Update method for the enemy
        /// </summary>
        /// <param name="gameTime">The game time</param>
        public override void Update(GameTime gameTime)
        {
            //call the parents update
            base.Update(gameTime);

            //if the boss is waiting to be awakened
            if (bossState == State.Waiting)
            {
                // Waiting holds the boss still. A drill hit in OnCollision moves it to
                // Respond_to_Damage1.
                return;
            }//end of if
            else if (bossState == State.Respond_to_Damage1)
            {
                //remove the hands and fireballs
                level.removeAllInstancesOf("LeftHand");
                level.removeAllInstancesOf("RightHand");
                level.removeAllInstancesOf("528");

                spawnSmoke(this.position, new Vector2(6, 14));
                position = new Vector2(57 * Global.TileWidth, position.Y);
                // The foot and tile coordinates here are in tile units, unlike the pixel position
                // set above.
                foot = level.entityFactory.getAvailableEnemy(new Vector2(40, 86), "Foot", level);
                // These calls set a series of tiles to "0", which opens the arena for the foot
                // phase.
                level.convertTile(47, 89, "0");
                level.convertTile(48, 89, "0");
                level.convertTile(49, 92, "0");
                level.convertTile(50, 92, "0");
                level.convertTile(51, 92, "0");
                level.convertTile(42, 86, "0");
                level.convertTile(43, 86, "0");
                level.convertTile(29, 82, "0");
                level.convertTile(30, 82, "0");
                level.convertTile(31, 82, "0");
                level.convertTile(32, 82, "0");
                level.convertTile(19, 89, "0");
                level.convertTile(18, 89, "0");
                level.convertTile(17, 89, "0");
                level.entityFactory.getAvailableEnemy(new Vector2(37, 94), "169", level);
                //reset the state
                bossState = State.Waiting2;
                currentAnimation = AnimationFactory.getAnimation("Boss4Legless");
                // SourceRectangle must follow each animation swap, or the old frame's rectangle
                // would still be drawn.
                SourceRectangle = CurrentAnimation.SourceRectangle;
                level.Player.stopCarrying();
                level.Player.StopGrabbing();
                // Grabs and carried items are released before the removal, so the player is not
                // left holding an object that is removed.
                level.removeAllInstancesOf("160", new Vector2(1, 1));
            }
            else if (bossState == State.Waiting2)
            {
                //update boss movment
                waitTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                // Flipping every 1000 ms makes a bob of roughly one pixel per update each way.
                if (waitTimer.Done)
                {
                    waitTimer.Reset();
                    goingUp = !goingUp;
                }

                if (goingUp) position.Y += 1;
                else position.Y -= 1;

                //check for remove
                if (level.checkForCollisionBetween(foot, EnemyType.Spike))
                {
                    // Converts the foot's pixel position to tiles, so the two new feet spawn 8
                    // tiles to its left and right.
                    Vector2 footLoc = new Vector2(foot.Position.X / Global.TileWidth, foot.Position.Y / Global.TileHeight);
                    foot2 = level.entityFactory.getAvailableEnemy(new Vector2(footLoc.X - 8, 86), "Foot", level);
                    foot3 = level.entityFactory.getAvailableEnemy(new Vector2(footLoc.X + 8, 86), "Foot", level);
                    foot.spawnSmoke(foot.Position, new Vector2(2, 10));
                    level.removeEnemyFromEnemies(foot);
                    //reset the state
                    bossState = State.Waiting3;
                }
            }
            else if (bossState == State.Waiting3)
            {
                //update boss movment
                waitTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                if (waitTimer.Done)
                {
                    waitTimer.Reset();
                    goingUp = !goingUp;
                }

                if (goingUp) position.Y += 1;
                else position.Y -= 1;

                //check for remove
                if (level.checkForCollisionBetween(foot2, EnemyType.Spike))
                {
                    foot2.spawnSmoke(foot2.Position, new Vector2(2, 10));
                    level.removeEnemyFromEnemies(foot2);
                    // Clearing the reference makes later spike checks receive null for this foot
                    // instead of the removed one.
                    foot2 = null;
                    feetDead++;
                }
                if (level.checkForCollisionBetween(foot3, EnemyType.Spike))
                {
                    foot3.spawnSmoke(foot3.Position, new Vector2(2, 10));
                    level.removeEnemyFromEnemies(foot3);
                    foot3 = null;
                    feetDead++;
                }

                //ready for anim switch
                if (feetDead == 2)
                {
                    level.removeAllInstancesOf("169");
                    level.entityFactory.getAvailableEnemy(new Vector2(37, 94), "160", level);
                    spawnSmoke(position, new Vector2(2, 2));
                    //reset the state
                    bossState = State.Waiting4;
                    currentAnimation = AnimationFactory.getAnimation("Boss4GiantHead");
                    SourceRectangle = CurrentAnimation.SourceRectangle;
                }
            }
            else if (bossState == State.Waiting4)
            {
                //redundant but increases readablilty
                currentAnimation = AnimationFactory.getAnimation("Boss4GiantHead");
                SourceRectangle = CurrentAnimation.SourceRectangle;
            }
            else if (bossState == State.FinalFight)
            {
                //remove invisible tiles
                level.removeAllInstancesOf("160", new Vector2(2, 2));
                spawnSmoke(position, new Vector2(9, 9));
                //reset the state
                bossState = State.SkullCharging;
            }
            else if (bossState == State.SkullCharging)
            {
                currentAnimation = AnimationFactory.getAnimation("Boss4GiantSkullChewing");
                SourceRectangle = CurrentAnimation.SourceRectangle;
                currentAnimation.Start();
                // SkullCharging runs once to start the animation, then hands off to SkullCharging2
                // on the same frame.
                bossState = State.SkullCharging2;
            }
            else if (bossState == State.SkullCharging2)
            {
                //update boss movment
                waitTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                if (waitTimer.Done)
                {
                    waitTimer.Reset();
                    goingUp = !goingUp;
                }

                if (goingUp) position.Y += 2;
                else position.Y -= 2;

                UpdateShooting(gameTime.ElapsedGameTime.Milliseconds);
                // Shaking stays on from here until RightBeforePreparing ends, once the defeat
                // sound has finished.
                level.shaking = true;

                //update the spike drops
                spikeDropTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                if (spikeDropTimer.Done)
                {
                    //reset the clock
                    spikeDropTimer.Reset();

                    // The random values x1 to x5 do not affect the spawn; the spikes land at fixed
                    // offsets from the player's tile column.
                    int x1 = level.random.Next(41, 52);
                    //raining
                    level.entityFactory.getAvailableEnemy(new Vector2((level.Player.Position.X / Global.TileWidth) - 4, 84), "FallingSpike", level);
                    int x2 = level.random.Next(41, 55);
                    level.entityFactory.getAvailableEnemy(new Vector2((level.Player.Position.X / Global.TileWidth) + 4, 84), "FallingSpike", level);
                    int x3 = level.random.Next(45, 60);
                    level.entityFactory.getAvailableEnemy(new Vector2((level.Player.Position.X / Global.TileWidth) - 8, 84), "FallingSpike", level);
                    int x4 = level.random.Next(50, 65);
                    level.entityFactory.getAvailableEnemy(new Vector2((level.Player.Position.X / Global.TileWidth) + 8, 84), "FallingSpike", level);
                    int x5 = level.random.Next(55, 70);
                    level.entityFactory.getAvailableEnemy(new Vector2((level.Player.Position.X / Global.TileWidth) + 10, 84), "FallingSpike", level);
                    spikeCount += 5;
                    // This requires an exact match. Five spikes every 3000 ms reach 30 after six
                    // drops, about 18 seconds.
                    if (spikeCount == 30)
                    {
                        //build bridge outwards
                        level.entityFactory.getAvailableEnemy(new Vector2(56, 84), "160", level);
                        level.entityFactory.getAvailableEnemy(new Vector2(66, 84), "160", level);
                        level.entityFactory.getAvailableEnemy(new Vector2(36, 84), "160", level);
                        level.entityFactory.getAvailableEnemy(new Vector2(46, 84), "160", level);
                        level.entityFactory.getAvailableEnemy(new Vector2(26, 84), "160", level);
                        //switch states
                        bossState = State.SkullJumping;
                        currentAnimation = AnimationFactory.getAnimation("Boss4GiantSkullClosed");
                        SourceRectangle = CurrentAnimation.SourceRectangle;
                        currentAnimation.Start();
                    }
                }
            }
            else if (bossState == State.SkullJumping)
            {
                //animation controlling damage dealt
            }
            else if (bossState == State.SkullShooting)
            {
                level.removeAllInstancesOf("160", new Vector2(2, 2));

                //unable to drill fireball now
                this.collisionType = CollisionType.Passable;
                // As in Boss2Part1, other sounds are stopped before the defeat sound plays.
                ScreenManager.audioManager.StopAllSounds();
                ScreenManager.audioManager.PlaySound("Boss Defeated (Intro)");
                // These four tiles form the exit block at columns 56 to 57, rows 93 to 94.
                level.convertTile(56, 93, "184");
                level.convertTile(57, 93, "185");
                level.convertTile(56, 94, "200");
                level.convertTile(57, 94, "201");
                bossState = State.RightBeforePreparing;
            }
            else if (bossState == State.RightBeforePreparing)
            {
                level.currentLayer = level.layers[1];
                // Spawns a "663" on a random tile within 5 tiles of the boss's top-left corner,
                // once per update, until the sound ends.
                int x = Global.rnd.Next((int)position.X / Global.TileWidth, (int)(position.X / Global.TileWidth) + 5);
                int y = Global.rnd.Next((int)position.Y / Global.TileHeight, (int)(position.Y / Global.TileHeight) + 5);
                Enemy infrontOfBoss = level.entityFactory.getAvailableEnemy(new Vector2(x, y), "663", level);
                // A slightly lower layer than the boss, so the spawned object sorts relative to it
                // by layer depth.
                infrontOfBoss.Layer = this.layer - 0.000000001f;
                //wait for sound to finish playing before playing other sounds
                if (!ScreenManager.audioManager.IsSoundActive("Boss Defeated (Intro)"))
                {
                    level.shaking = false;
                    bossState = State.PreparingToDie;
                }

            }
            else if (bossState == State.PreparingToDie)
            {

            }
            else if (bossState == State.Gone)
            {

            }
        }

        /// <summary>
        /// Update method of the boss for when it>>>spawns<<< a fireball
        /// </summary>
        /// <param name="milliseconds">milliseconds</param>
        public override void UpdateShooting(int milliseconds)
        {
            if (bossState == State.SkullCharging2)
            {
                this.shootTimer2.Update(milliseconds);

                if (shootTimer2.Done)
                {
                    float shootLocX = 148;
                    float shootLocY = 272;
                    this.shootingLocation = new Vector2(shootLocX, shootLocY);
                    // A fixed offset from the boss's top-left corner, moved one tile to the left,
                    // places the fireball at the mouth.
                    Enemy enemyRef = level.entityFactory.getAvailableEnemy(this.position + shootingLocation - new Vector2(Global.TileWidth,0), "528", level);
                    enemyRef.PathMove = enemyRef.LeftPath;
                    // The path is reset because the fireball comes from a pool of available
                    // enemies and may keep progress from an earlier use.
                    enemyRef.PathMove.Reset();

                    //play the sounds
                    ScreenManager.audioManager.PlaySound("Fireball", 0.5f);

                    //reset the clock
                    shootTimer2.Reset();
                }
            }
        }

        /// <summary>
        /// Draws this enemy onto the screen
        /// </summary>
        /// <param name="spriteBatch">the spritebatch used to draw the enemy</param>
        /// <param name="shakeValue">the shakevalue of this enemy</param>
        public override void Draw(SpriteBatch spriteBatch, Vector2 shakeValue)
        {
            // If the sprite is visible, use the spriteBatch passed in to draw it

            if (visible == true && bossState != State.Gone
                && bossState != State.FinalFight)
            {
                // Not drawn in Gone or FinalFight. FinalFight lasts one update, covering the
                // moment of the smoke burst.
                Vector2 superPosition = position + Camera.offSet + shakeValue;
                superPosition = new Vector2((float)Math.Round(superPosition.X), (float)Math.Round(superPosition.Y));
                spriteBatch.Draw(texture, superPosition, sourceRectangle, color,
                    rotation, origin, scale, spriteEffects, layer);
            }
        }//end of draw

        /// <summary>
        /// This method manages how entities collide with each other
        /// </summary>
        /// <param name="collidedWith">the enemy this one collided with</param>
        public override void OnCollision(Enemy collidedWith)
        {
            //if no one collided with my instance, then return
            if (collidedWith == null) return;

            //check for passable types, if so return
            if (enemyType == EnemyType.Bullet || collidedWith.enemyType == EnemyType.Bullet
                || enemyType == EnemyType.Bits || collidedWith.enemyType == EnemyType.Bits
                || enemyType == EnemyType.Heart)
            {
                return;
            }

            //get the bounds of the enemy's collision rectangle
            Rectangle boundingRectangle = this.BoundingRectangle;

            switch (collidedWith.collisionType)
            {
                case CollisionType.Passable:
                    break;
                default:

                    //get the bounds of the collidedWith object
                    Rectangle other = collidedWith.BoundingRectangle;

                    //find the collided depth of both objects
                    RectangleExtensions.GetIntersectionDepth(boundingRectangle, other);

                    //if the Enemy is thrown, then hurt this boss
                    if (collidedWith.enemyState == EnemyState.Thrown ||
                        collidedWith.enemyState == EnemyState.Bounce ||
                        collidedWith.grabbed)
                    {
                        // Only a thrown, bouncing or grabbed drill causes damage; other objects
                        // just collide.
                        if (collidedWith.enemyType == EnemyType.Drill)
                        {
                            //if in shooting mode switch to shootingmode
                            if (bossState == State.SkullJumping)
                            {
                                bossState = State.SkullShooting;
                            }
                            //if at the final battle damage boss
                            else if (bossState == State.Waiting)
                            {
                                // Only the first hit, while the boss waits, starts the foot phase;
                                // hits in the later states leave the fight where it is.
                                bossState = State.Respond_to_Damage1;
                            }
                            else if (bossState == State.Waiting4)
                            {
                                // In Waiting4 a drill hit starts the final fight rather than the
                                // first damage response.
                                bossState = State.FinalFight;
                            }
                        }//end of drill hit
                    }//end of if thrown

                    break;
            }//endof switch

            // Recorded whether or not damage was dealt, including for passable collisions.
            previousBottom = boundingRectangle.Bottom;
        }//end of on collision method
    }//end of boss class
}//end of namespace
