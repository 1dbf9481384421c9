using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement.LevelStorage;
using GameStateManagement.GraphicsProcessing;

namespace GameStateManagement.Gameplay
{
    /// <summary>
    /// The first part of boss 2
    /// </summary>
    public class Boss2Part1 : Enemy
    {
        /// <summary>
        /// The different states of this boss
        /// </summary>
        public enum State
        {
            /// <summary>
            /// Values start at 1, so a default-initialized State field is not a member of this
            /// enum; the constructor sets Waiting explicitly.
            /// </summary>
            Waiting = 1,
            Attacking = 2,
            Taking_Damage = 3,
            Attacking2 = 4,
            Taking_Damage2 = 5,
            Attacking3 = 6
        }

        //waiting animation
        private Animation waitingAnimation;

        //firing animation
        private Animation firingAnimation;

        //flying animation
        private Animation flyingAnimation;

        //timer to track when boss teleports
        private TimerCustom teleportTimer;

        //the current state
        private State bossState;

        //is this boss done?
        private bool done;

        /// <summary>
        /// The bosses state
        /// </summary>
        public State BossState
        {
            get { return bossState; }
            set { bossState = value; }
        }

        /// <summary>
        /// is this boss done?
        /// </summary>
        public bool Done
        {
            get { return done; }
            set { done = value; }
        }

        /// <summary>
        /// The constructor for the Boss2
        /// </summary>
        /// <param name="position">the position of this boss</param>
        /// <param name="direction">the direction of this boss</param>
        /// <param name="color">the color of this boss</param>
        /// <param name="texture">the texture of this boss</param>
        /// <param name="rotation">the rotation of this boss</param>
        /// <param name="scale">the scale of this boss</param>
        /// <param name="spriteEffects">the spriteeffects of this boss</param>
        /// <param name="layer">the layer of this boss</param>
        /// <param name="active">determines whether or not this boss is active</param>
        /// <param name="looped">determines whether or not this boss loops the animation</param>
        /// <param name="holdLastFrame">determines whether or not this boss holds the last frame of the animation</param>
        /// <param name="visible">determines whether or not this boss is visible</param>
        /// <param name="currentFrameIndex">the index of the current frame</param>
        /// <param name="speed">the speed of this boss</param>
        /// <param name="currentAnimation">the animation of this boss</param>
        /// <param name="collisionType">the collisiontype of this boss</param>
        /// <param name="level">the level that this boss will reside on</param>
        public Boss2Part1(Vector2 position, Vector2 direction, Color color, Texture2D texture, float rotation,
            Vector2 scale, SpriteEffects spriteEffects, float layer, bool active, bool looped,
            bool holdLastFrame, bool visible, int currentFrameIndex, float speed, Animation currentAnimation,
            CollisionType collisionType, Level level)
            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer, active, looped,
            holdLastFrame, visible, currentFrameIndex, speed, currentAnimation, collisionType, level, 0, 0, EnemyType.Block)
        {
            //the boss always need to know where the player is
            okayToUpdatePath = true;

            //don't want a gravity factor? Then set this vector2
            //to zero because no movement without writing the
            //code for that will occur
            enemyMoveType = EnemyMoveType.Flyer;

            //gravity factor
            GravityFactor = new Vector2(0, 0);

            //initialize the animations
            waitingAnimation = AnimationFactory.getAnimation("SleepingBoss");
            firingAnimation = AnimationFactory.getAnimation("PissedBoss");
            flyingAnimation = AnimationFactory.getAnimation("PissedBoss");

            //the boss starts with the waiting animation
            this.currentAnimation = waitingAnimation;

            //the boss is waiting
            bossState = State.Waiting;

            //set the shootingTimer
            shootingTimer = new TimerCustom(2000);

            //set the teleport timer
            teleportTimer = new TimerCustom(3000);
        }

        /// <summary>
        /// Update method of the boss
        /// </summary>
        /// <param name="gameTime">The game time</param>
        public override void Update(GameTime gameTime)
        {
            //call the parents update
            base.Update(gameTime);

            //if the boss is waiting
            if (bossState == State.Waiting)
            {
                // Nothing in this class leaves Waiting; another part of the program must set
                // BossState to Attacking to start the fight.
                return;
            }//end of Waiting

            //it the boss is attacking
            else if (bossState == State.Attacking)
            {
                // The boss faces the player every frame: None when the player is to the left,
                // FlipHorizontally when to the right. UpdateShootingTimer reads this to pick the
                // fireball direction.
                if (level.Player.Position.X < position.X)
                {
                    spriteEffects = SpriteEffects.None;
                }
                else
                {
                    spriteEffects = SpriteEffects.FlipHorizontally;
                }
                //update timer to shoot
                UpdateShootingTimer(gameTime);

                // Reassigned and restarted every frame while attacking, so this animation never
                // holds a finished state in this phase.
                currentAnimation = flyingAnimation;
                flyingAnimation.Start();

                //if this boss is frozen
                if (enemyState == EnemyState.Frozen)
                {
                    //set up the nextstate
                    bossState = State.Taking_Damage;

                    //spawn some smoke
                    spawnSmoke(this.position, new Vector2(3, 4));

                    //get the first attack mode animation
                    currentAnimation = AnimationFactory.getAnimation("Boss2Part2");
                    // The local bounds below are derived from this animation's first frame, so it
                    // must be assigned before they are computed.
                    currentAnimation.Start();

                    //unfreeze this boss
                    level.unfreezeEnemy(this);

                    //gravity factor
                    GravityFactor = new Vector2(0, 0);

                    //update the local bounds
                    int width = currentAnimation.FrameList[0].TextureLocation.Width;
                    int height = currentAnimation.FrameList[0].TextureLocation.Height;
                    // Trims 4 pixels from each side and keeps the full height, so t is always 0.
                    // For example, a 96 by 128 frame gives a 88 by 128 box at x 4, y 0.
                    int w = width - (4 * 2);
                    int l = 4;
                    int h = height;
                    int t = height - h;
                    localBounds = new Rectangle(l, t, w, h);

                    //move left or right depending on where player is located
                    if (level.Player.Position.X < (51 * Global.TileWidth))
                    {
                        // The boss moves to the side away from the player, using column 51 as the
                        // dividing line: a player left of it sends the boss to column 69,
                        // otherwise to column 33.
                        position = new Vector2(69 * Global.TileWidth, 92 * Global.TileWidth);
                    }
                    else
                    {
                        position = new Vector2(33 * Global.TileWidth, 92 * Global.TileWidth);
                    }
                }
            }//end of attacking

            //if the boss is taking damage
            else if (bossState == State.Taking_Damage)
            {
                // Taking_Damage lasts one update only and then passes straight to the next attack
                // phase.
                bossState = State.Attacking2;
            }

            //if the boss is attacking
            else if (bossState == State.Attacking2)
            {
                //update timer to shoot
                UpdateShootingTimer(gameTime);

                //if this boss is frozen
                if (enemyState == EnemyState.Frozen)
                {
                    //set up the nextstate
                    bossState = State.Taking_Damage2;

                    //spawn some smoke
                    spawnSmoke(this.position, new Vector2(3, 4));

                    //unfreeze this boss
                    level.unfreezeEnemy(this);

                    //gravity factor
                    GravityFactor = new Vector2(0, 0);

                    //change the position to the second set
                    position = new Vector2(45 * Global.TileWidth, 59 * Global.TileWidth);

                    //get the second attack mode animation
                    currentAnimation = AnimationFactory.getAnimation("Boss2Part3");
                    // As in the first phase, the bounds below are computed from this new
                    // animation's first frame.
                    currentAnimation.Start();

                    //update the local bounds
                    int width = currentAnimation.FrameList[0].TextureLocation.Width;
                    int height = currentAnimation.FrameList[0].TextureLocation.Height;
                    int w = width - (4 * 2);
                    int l = 4;
                    int h = height;
                    int t = height - h;
                    localBounds = new Rectangle(l, t, w, h);
                }
            }//end of attacking

            //if the boss is taking damage
            else if (bossState == State.Taking_Damage2)
            {
                // Taking_Damage2 also lasts a single update before the teleporting phase.
                bossState = State.Attacking3;
            }
            else if (bossState == State.Attacking3)
            {
                //update timer to teleport
                UpdateTeleportTimer(gameTime);

                //if this boss is frozen, then spawn the pressure button
                //to complete the game
                if (enemyState == EnemyState.Frozen)
                {
                    //spawn some smoke
                    spawnSmoke(this.position, new Vector2(3, 4));

                    //build the bridge
                    level.convertTile(51, 94, "184");
                    // These four tiles form a 2 by 2 block at columns 51 to 52, rows 94 to 95.
                    // This is the bridge that opens the way forward.
                    level.convertTile(52, 94, "185");
                    level.convertTile(51, 95, "200");
                    level.convertTile(52, 95, "201");


                    //stop all currently playing sounds
                    ScreenManager.audioManager.StopAllSounds();
                    // StopAllSounds comes first so this sound is not mixed with the fight sounds
                    // already playing.
                    ScreenManager.audioManager.PlaySound("Boss Defeated (Intro)");

                    //remove boss from the level
                    level.removeEnemyFromEnemies(this);
                }
            }
        }

        /// <summary>
        /// Updates the teleport timer of this boss
        /// </summary>
        /// <param name="gameTime">the gametime</param>
        public void UpdateTeleportTimer(GameTime gameTime)
        {
            //update the teleport time
            teleportTimer.Update(gameTime.ElapsedGameTime.Milliseconds);

            //if the time is up,
            if (teleportTimer.Done)
            {
                //reset the clock
                teleportTimer.Reset();

                //teleport boss
                int direction;
                //sets where the boss will teleport to
                if (level.Player.Position.X > 3264)
                {
                    // Random.Next has an exclusive upper bound, so this yields 1 or 2: the left
                    // side or above the player. The line below yields 2 or 3: above or the right
                    // side.
                    direction = Global.rnd.Next(1, 3);
                }
                else
                {
                    direction = Global.rnd.Next(2, 4);
                }
                if (direction == 1)
                {
                    //sets the boss to be just outside view on left of the player
                    this.position = new Vector2(level.Player.Position.X - 500, level.Player.Position.Y - 128);
                    // The boss is moved before the fireball is fetched, so each projectile spawns
                    // from the new spot.
                    spawnSmoke(position, new Vector2(6, 6));
                    Enemy enemyRef = null;

                    //once postioned shoots towards the player
                    enemyRef = level.entityFactory.getAvailableEnemy(new Vector2(this.position.X, this.position.Y + Global.TileHeight), "AttackMode2Right", level);
                    // The speed is in the direction of travel. The left-side spawn fires rightward
                    // at 500 and drops 64 pixels below the boss.
                    enemyRef.Direction = new Vector2(500, 0);
                    enemyRef.GravityFactor = new Vector2(1, 0);
                }
                else if (direction == 2)
                {
                    //sets the boss right above the player
                    this.position = new Vector2(level.Player.Position.X, level.Player.Position.Y - 400);
                    spawnSmoke(position, new Vector2(6, 6));
                    Enemy enemyRef = null;
                    //once postioned shoots towards the player
                    enemyRef = level.entityFactory.getAvailableEnemy(this.position, "AttackMode2Left", level);
                    // From above, the shot falls straight down at 500, with no gravity factor set.
                    enemyRef.Direction = new Vector2(0, 500);
                }
                else if (direction == 3)
                {
                    //sets the boss to be just outside view on the right of the player
                    this.position = new Vector2(level.Player.Position.X + 500, level.Player.Position.Y - 128);
                    spawnSmoke(position, new Vector2(6, 6));
                    Enemy enemyRef = null;
                    //once postioned shoots towards the player
                    enemyRef = level.entityFactory.getAvailableEnemy(new Vector2(this.position.X, this.position.Y + Global.TileHeight), "AttackMode2Left", level);
                    enemyRef.Direction = new Vector2(-500, 0);
                    enemyRef.GravityFactor = new Vector2(1, 0);
                }
                // Facing is refreshed after teleporting so the sprite looks toward the player from
                // the new spot.
                if (level.Player.Position.X < position.X)
                {
                    spriteEffects = SpriteEffects.None;
                }
                else
                {
                    spriteEffects = SpriteEffects.FlipHorizontally;
                }
            }
        }

        /// <summary>
        /// Updates the shooting timer of this boss
        /// </summary>
        /// <param name="gameTime">the gametime</param>
        public void UpdateShootingTimer(GameTime gameTime)
        {
            //update the fireRate time
            shootingTimer.Update(gameTime.ElapsedGameTime.Milliseconds);

            //if the time is up,
            if (shootingTimer.Done)
            {
                //reset the clock
                shootingTimer.Reset();
                // Only Attacking and Attacking2 assign enemyRef. The SpriteEffectsRef line below
                // dereferences it after every shot.
                Enemy enemyRef = null;
                if (bossState == State.Attacking)
                {
                    //spawn some fireball

                    //if the boss is facing left
                    if (spriteEffects == SpriteEffects.None)
                    {
                        //play sound
                        ScreenManager.audioManager.PlaySound("Fireball", 0.5f);

                        //shoot left
                        enemyRef = level.entityFactory.getAvailableEnemy(this.position, "AttackMode2Left", level);
                        // Slightly downward: 50 vertical against 600 horizontal.
                        enemyRef.Direction = new Vector2(-600, 50);

                    }//end of SpriteEffects.None
                    else
                    {
                        //play sound
                        ScreenManager.audioManager.PlaySound("Fireball", 0.5f);

                        //shoot right
                        enemyRef = level.entityFactory.getAvailableEnemy(this.position, "AttackMode2Right", level);
                        enemyRef.Direction = new Vector2(600, 50);
                    }//end of Else
                }//end of Attacking
                else if (bossState == State.Attacking2)
                {
                    // A random y from the boss top to 196 pixels below, snapped down to a multiple
                    // of 64. For example, 1000 / 64 = 15, then 15 * 64 = 960, so shots line up
                    // with 64-pixel rows.
                    int y1 = Global.rnd.Next((int)position.Y, (int)position.Y + 196) / Global.TileHeight;
                    y1 = y1 * Global.TileHeight;
                    Vector2 fireLocation = new Vector2(this.position.X, y1);

                    // In this phase facing is set only when a shot fires, not every frame as in
                    // Attacking.
                    if (level.Player.Position.X > position.X)
                    {
                        spriteEffects = SpriteEffects.FlipHorizontally;
                    }
                    else
                    {
                        spriteEffects = SpriteEffects.None;
                    }

                    //if the boss is facing left
                    if (spriteEffects == SpriteEffects.None)
                    {
                        //play the sounds
                        ScreenManager.audioManager.PlaySound("Fireball", 0.5f);

                        //shoot left
                        enemyRef = level.entityFactory.getAvailableEnemy(fireLocation, "AttackMode2Left", level);
                        enemyRef.Direction = new Vector2(-600, 0);
                        enemyRef.GravityFactor = new Vector2(1, 0);
                    }
                    else
                    {
                        //play the sounds
                        ScreenManager.audioManager.PlaySound("Fireball", 0.5f);

                        //shoot right
                        enemyRef = level.entityFactory.getAvailableEnemy(fireLocation, "AttackMode2Right", level);
                        enemyRef.Direction = new Vector2(600, 0);
                        enemyRef.GravityFactor = new Vector2(1, 0);
                    }
                }

                //change the set the sprite effects in enemey
                //to let the bullet have the correct sprite effect
                enemyRef.SpriteEffectsRef = SpriteEffectsRef;

            }//end of shootingTimer Done
        }//end of updateShootingTimer

        /// <summary>
        /// Draws this enemy onto the screen
        /// </summary>
        /// <param name="spriteBatch">the spritebatch used to draw the enemy</param>
        /// <param name="shakeValue">the shakevalue of this enemy</param>
        public override void Draw(SpriteBatch spriteBatch, Vector2 shakeValue)
        {
            // If the sprite is visible, use the spriteBatch passed in to draw it
            if (visible)
            {
                Vector2 superPosition = position + Camera.offSet + shakeValue;
                // Rounding to whole pixels keeps the sprite from sampling between texels when the
                // camera or shake offset is fractional.
                superPosition = new Vector2((float)Math.Round(superPosition.X), (float)Math.Round(superPosition.Y));

                spriteBatch.Draw(texture, superPosition, sourceRectangle, color,
                    rotation, origin, scale, spriteEffects, layer);
            }
        }//end of draw
    }//end of boss class
}//end of namespace
