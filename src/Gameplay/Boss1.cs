/*
 * Runs a boss enemy as a state machine stepped by Update each frame, with UpdateTimers moving
 * between the timed states. In the cycle shown, Waiting turns to Taking_Damage when a tooth is
 * gone from level.enemies, Taking_Damage turns to Dropping_Rocks after 8 seconds, Dropping_Rocks
 * to Presenting_Eye after 25 seconds, and Presenting_Eye back to Waiting when the eye reports
 * EyeHurt. Each eye hit costs one life; above zero a fresh set of four teeth is requested, and at
 * zero the body, eye and chin turn gray and fall. The teeth, chin and eye are separate enemies
 * taken from the level's entity factory, and the eye and any held teeth are repositioned from the
 * body's position every frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using GameStateManagement.GraphicsProcessing;
using GameStateManagement.LevelStorage;

namespace GameStateManagement.Gameplay
{
    public class Boss1 : Enemy
    {
        // ---------- BOSS STATES ---------- //
        public enum State { Waiting, Dropping_Rocks, Taking_Damage, Mouth_Open_Bite, Spewing_Rocks, Presenting_Eye, Retreating, Retreated};
        public enum EyeState{Open = 1, Closed};

        // ---------- TIMERS ---------- //
        TimerCustom droppingRocksTimer;
        /// <summary>
        /// Each timer runs for its millisecond length; UpdateTimers advances only the timer that
        /// belongs to the current state, resets it once Done and then switches state.
        /// </summary>
        TimerCustom takingDamageTimer;
        TimerCustom mouthOpenBiteTimer;
        TimerCustom spewingRocksTimer;
        TimerCustom spikeDropTimer;

        // ---------- A LIST OF THE TEETH-TYPE ENEMIES-------- //
        public List<Enemy> teeth;

        // ---------- SPECIFIC COMPONENTS -------------- //
        public Enemy eye, chin;

        // ---------- CURRENT STATE OF THE BOSS -------- //
        private State bossState;

        // ---------- USE THIS TO DETERMINE IF THE BACKGROUND LOOP HAS PLAYED, OR
        // --------- IF A NEW TIME IS NEEDED ---------- //
        private bool playing;

        /// <summary>
        /// Both are set to hold their last frame and not loop, so the eye stays open or shut after
        /// playing.
        /// </summary>
        private Animation eyeOpening, eyeClosing;

        // ---------- RETREATING PATH ---------- //
        Path retreatPath;

        // ---------- RANODM Y VALUES FOR FALLING ROCKS ---------- //
        int randomYMin, randomYMax;

        #region OTHER NON-IMPORTANT GETTERS AND SETTERS
        // ---------- HOW MUCH LIFE TO THIS BOSS HAVE ---------- //
        int life;
        /// <summary>
        /// Starts at 3 and drops by one per eye hit; any value at or below zero triggers the
        /// falling-apart branch in Update.
        /// </summary>
        public int Life { get { return life; } set { life = value; } }
        #endregion

        public Boss1(Vector2 position, Vector2 direction, Color color, Texture2D texture,
                          float rotation, Vector2 scale, SpriteEffects spriteEffects, float layer, bool active, bool looped,
                          bool holdLastFrame, bool visible, int currentFrameIndex,
                          float speed, Animation currentAnimation, CollisionType collisionType,
                          Level level)
            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer, active, looped, holdLastFrame, visible, currentFrameIndex, speed,
                        currentAnimation, collisionType, level, 0, 0, EnemyType.Block)
        {

            enemyType = EnemyType.Boss;
            life = 3;

            // -------- SET THE TIMER OBJECTS ---------- //
            droppingRocksTimer = new TimerCustom(25000); // boss drops rocks for 25 seconds
            takingDamageTimer = new TimerCustom(8000); // lets player get hits in 
            mouthOpenBiteTimer = new TimerCustom(10000);
            spewingRocksTimer = new TimerCustom(5000);
            spikeDropTimer = new TimerCustom(3000); // every 3 seconds drop 5 spikes in random places

            // Six points are added in order; the path is assigned only in the Retreating state and
            // reset in Retreated.
            retreatPath = new Path(0);
            retreatPath.PointVector.Add(new Vector4(-500 , 0, 0, 250));
            retreatPath.PointVector.Add(new Vector4(-300, 0, 0, 250));
            retreatPath.PointVector.Add(new Vector4(-100, 0, 0, 250));
            retreatPath.PointVector.Add(new Vector4(-100, 0, 0, 250));
            retreatPath.PointVector.Add(new Vector4(-300, 0, 0, 250));
            retreatPath.PointVector.Add(new Vector4(-500, 0, 0, 2.5e18f));

            // ---------- SET SPRITE BEHIND BACKGROUND ---------- //
            this.layer = .0000001f;

            // ---------- TEETH ARRAY INSTANTIATION ---------- //
            teeth = new List<Enemy>();
            // Teeth are requested at (1,25) through (4,25), the same row as the chin at column 0;
            // Update then moves them under the body each frame.
            teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(1, 25), "Tooth", level));
            teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(2, 25), "Tooth", level));
            teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(3, 25), "Tooth", level));
            teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(4, 25), "Tooth", level));

            // Every tooth, the chin and the eye take the boss's own texture.
            for (int i = 0; i < 4; ++i)
                teeth[i].Texture = texture;

            // ---------- CHIN, EYE INSTANTIATIONS ---------- //
            chin = level.entityFactory.getAvailableEnemy(new Vector2(0, 25), "Boss1Chin", level);
            chin.Texture = texture;
            eye = level.entityFactory.getAvailableEnemy(new Vector2(4, 21), "Boss1Eye", level);
            eye.Texture = texture;

            bossState = State.Waiting;
            eyeOpening = AnimationFactory.getAnimation("Boss1EyeOpening");
            eyeOpening.HoldLastFrame = true;
            eyeOpening.Looped = false;
            eyeClosing = AnimationFactory.getAnimation("Boss1EyeClosing");
            eyeClosing.HoldLastFrame = true;
            eyeClosing.Looped = false;
            // 3.5 tiles wide by 11 tall in integer arithmetic; with 32-pixel tiles that is 112 by
            // 352.
            BoundingRectangle = new Rectangle(0, 0, Global.TileWidth * 7 / 2, Global.TileHeight * 11);


            // Starts the chin exactly 1000 below the body, which keeps the Waiting branch's rise
            // test false until the chin or body moves.
            chin.Position = new Vector2(this.position.X, this.position.Y + 1000);

        }// end constructor

        // ---------- UPDATE FUNCTION TO MANAGE BOSS FUNCTIONALITY ---------- //
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Timers run before the state branches, so a state switched here is acted on in the
            // same frame.
            UpdateTimers(gameTime);

            // The eye is pinned 3 tiles right and 7 tiles down from the body's top-left on every
            // frame.
            eye.Position = new Vector2(position.X + 3 * Global.TileWidth, position.Y + 7 * Global.TileHeight);
            // Gravity is cleared every frame; the death branch below turns it back on afterwards,
            // so that branch must stay after this line.
            GravityFactor = new Vector2(0, 0);


            // ---------- UPDATE TEETH POSITIONS ---------- //
            for (int i = 0; i < 4; ++i)
                if (teeth[i] != null)
                    teeth[i].Position = new Vector2(position.X + i * Global.TileWidth, position.Y + 11 * Global.TileHeight);


            // ---------- BOSS IS DEAD, FALL APART ---------- //
            if (life <= 0)
            {
                // At zero life the body, eye and chin are grayed and given downward gravity.
                color = Color.Gray;
                GravityFactor = new Vector2(0, 1);
                eye.Color = Color.Gray;
                eye.GravityFactor = new Vector2(0, 1);
                chin.Color = Color.Gray;
                chin.GravityFactor = new Vector2(0, 1);

                // Dropping the tooth references means the Waiting scan finds no tooth, so a dead
                // boss never re-enters Taking_Damage.
                for (int i = 0; i < 4; ++i)
                    if (teeth[i] != null)
                    { teeth[i] = null; }
            }


            // ---- WAITING STATE -------- //
            if (bossState == State.Waiting)
            {
                // bring up the chin here
                if (position.Y > (chin.Position.Y - 1000))
                    position = new Vector2(position.X, position.Y - 2);

                // Waiting, Taking_Damage and Presenting_Eye each stop all sounds once if the
                // playing flag is set, then clear the flag.
                if (playing)
                {
                    playing = false;
                    ScreenManager.audioManager.StopAllSounds();
                }


                // Shaking is switched on in Dropping_Rocks and off in Waiting, Taking_Damage and
                // Presenting_Eye.
                level.shaking = false;

                // this comands allows the boss to pull down the chin when a tooth has been destroyed
                for (int i = 0; i < 4; ++i)
                    if (teeth[i] != null)
                    {
                        // A tooth counts as alive only while the same object reference is still in
                        // level.enemies; the scan checks every non-null slot.
                        bool exists = false;
                        for (int k = 0; k < level.enemies.Length; ++k)
                        {
                            if (level.enemies[k] != null)
                                if (teeth[i] == level.enemies[k])
                                {
                                    exists = true;
                                }
                        }

                        if (!exists)
                        {
                            // The first missing tooth starts the damage phase: the chin follows
                            // its MoveUpPath with gravity on, and the early return skips the rest
                            // of this frame.
                            bossState = State.Taking_Damage;
                            chin.PathMove = chin.MoveUpPath;
                            chin.GravityFactor = new Vector2(0, 1);
                            return;
                        }
                    }

            }// end if WAITING STATE


            // ---- TAKING DAMAGE STATE -------- //
            else if (bossState == State.Taking_Damage)
            {
                if (playing)
                {
                    playing = false;
                    ScreenManager.audioManager.StopAllSounds();
                }

                // Once the chin reaches or passes 12 tiles below the body's top it is stopped and
                // snapped to exactly that height, and any teeth left are broken.
                if (chin.Position.Y <= position.Y + 12 * Global.TileHeight)
                {
                    chin.PathMove = null;
                    chin.GravityFactor = new Vector2(0, 0);
                    chin.Position = new Vector2(chin.Position.X, position.Y + 12 * Global.TileHeight);
                    for (int i = 0; i < 4; ++i)
                    {

                        if (teeth[i] != null)
                        {

                            // Each remaining tooth becomes two '180' enemies at its position
                            // divided by TileWidth, one sent along LeftBreakPath and one along
                            // RightBreakPath; both coordinates are divided by the width.
                            Enemy left = level.entityFactory.getAvailableEnemy((teeth[i].Position / Global.TileWidth), "180", level);
                            Enemy right = level.entityFactory.getAvailableEnemy((teeth[i].Position / Global.TileWidth), "180", level);

                            left.PathMove = left.LeftBreakPath; 
                            right.PathMove = right.RightBreakPath;

                            // The tooth is taken out of the level before the boss drops its
                            // reference.
                            level.removeEnemyFromEnemies(teeth[i]);

                            teeth[i] = null;
                        }
                    }
                }

                level.shaking = false;
                // Recomputed every frame of this state, so Dropping_Rocks jitters around the
                // height the body had when damage ended: at Y 400 the bounds are 350 and 450.
                randomYMin = (int)position.Y - 50;
                randomYMax = (int)position.Y + 50;
            }// end if TAKING DAMAGE STATE


            // ---- DROPPING ROCKS STATE -------- //
            else if (bossState == State.Dropping_Rocks)
            {
                // The body's Y is redrawn from those bounds every frame, producing the shaking
                // motion, and it is also given UpAndDownPath.
                int y = level.random.Next(randomYMin, randomYMax);
                position = new Vector2(position.X, y);
                pathMove = UpAndDownPath;
                color = Color.White;
                eye.Color = Color.White;
                level.shaking = true;

                // The spike timer is advanced here rather than in UpdateTimers, so it runs only
                // during this state.
                spikeDropTimer.Update(gameTime.ElapsedGameTime.Milliseconds);

                if (spikeDropTimer.Done)
                {
                    spikeDropTimer.Reset();

                    // Every 3000 ms five spikes are requested, each at a random column within its
                    // own band and on rows 13, 17, 17, 20 and 20.
                    int x = level.random.Next(5, 18);
                    level.entityFactory.getAvailableEnemy(new Vector2(x, 9 + 4), "FallingSpike", level);
                    x = level.random.Next(19, 25);
                    level.entityFactory.getAvailableEnemy(new Vector2(x, 9 + 8), "FallingSpike", level);
                    x = level.random.Next(26, 29);
                    level.entityFactory.getAvailableEnemy(new Vector2(x, 9 + 8), "FallingSpike", level);
                    x = level.random.Next(33, 34);
                    level.entityFactory.getAvailableEnemy(new Vector2(x, 9 + 11), "FallingSpike", level);
                    x = level.random.Next(35, 36);
                    level.entityFactory.getAvailableEnemy(new Vector2(x, 9 + 11), "FallingSpike", level);
                }

            }// end if DROPPING ROCKS STATE

            // ---- RETREATING STATE -------- //
            else if (bossState == State.Retreating)
            {
                pathMove = retreatPath;
            }

            // ---- RETREATED STATE -------- //
            else if (bossState == State.Retreated)
            {
                // Rewinds the retreat path and removes all four tooth slots from the level.
                retreatPath.Reset();
                for (int i = 0; i < 4; ++i)
                {
                    level.removeEnemyFromEnemies(teeth[i]);
                    teeth[i] = null;
                }
            }

            // ---- PRESENTING EYE STATE -------- //
            else if (bossState == State.Presenting_Eye)
            {
                // The eye flashes, and its opening animation is assigned and started on every
                // frame spent in this state, with the closing one stopped.
                eye.Flash();

                if (playing)
                {
                    playing = false;
                    ScreenManager.audioManager.StopAllSounds();
                }

                level.shaking = false;
                eye.CurrentAnimation = eyeOpening;
                eye.CurrentAnimation.Start();
                eyeClosing.Stop();

                // ---------- EYE GOT HURT, SEND BOTTOM TEETH INTO THE VOID ---------- //
                if (eye.enemyState == EnemyState.EyeHurt)
                {
                    // A hit on the eye costs one life, resets the eye to Normal, plays the closing
                    // animation and returns the boss to Waiting.
                    eye.Color = Color.White;
                    life--;
                    eye.enemyState = EnemyState.Normal;
                    eye.CurrentAnimation = eyeClosing;
                    eye.CurrentAnimation.Start();
                    eyeOpening.Stop();
                    bossState = State.Waiting;
                    // With life left, four new teeth are requested so the Waiting scan has
                    // something to watch; this replaces the list object rather than refilling it.
                    if (life > 0)
                    {
                        teeth = new List<Enemy>();
                        teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(1, 25), "Tooth", level));
                        teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(2, 25), "Tooth", level));
                        teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(3, 25), "Tooth", level));
                        teeth.Add(level.entityFactory.getAvailableEnemy(new Vector2(4, 25), "Tooth", level));

                        for (int i = 0; i < 4; ++i)
                            teeth[i].Texture = texture;
                    }
                    else
                    {
                        // On the final hit any teeth still held are broken the same way as in
                        // Taking_Damage.
                        for (int i = 0; i < 4; ++i)
                            if (teeth[i] != null)
                            {
                                Enemy left = level.entityFactory.getAvailableEnemy((teeth[i].Position / Global.TileWidth), "180", level);
                                Enemy right = level.entityFactory.getAvailableEnemy((teeth[i].Position / Global.TileWidth), "180", level);

                                left.PathMove = left.LeftBreakPath; 
                                right.PathMove = right.RightBreakPath; 

                                level.removeEnemyFromEnemies(teeth[i]);

                                teeth[i] = null;
                            }
                    }
                }
            }// end if PRESENTING EYE STATE


        }// end function Update


        public void UpdateTimers(GameTime gameTime)
        {
            // Uses the Milliseconds component of the frame's elapsed time, the same value the
            // spike timer receives.
            int frameMs = gameTime.ElapsedGameTime.Milliseconds;

            // -------------- Dropping Rocks -------------- // 
            if (bossState == State.Dropping_Rocks)
            {
                // After 25 seconds of rocks the eye is presented.
                droppingRocksTimer.Update(frameMs);
                if (droppingRocksTimer.Done)
                {
                    droppingRocksTimer.Reset();
                    bossState = State.Presenting_Eye;
                }

            }// end Dropping Rocks


            // -------------- Mouth Open Bite -------------- // 
            else if (bossState == State.Mouth_Open_Bite)
            {
                // After 10 seconds of biting the boss goes to Dropping_Rocks.
                mouthOpenBiteTimer.Update(frameMs);
                if (mouthOpenBiteTimer.Done)
                {
                    mouthOpenBiteTimer.Reset();
                    bossState = State.Dropping_Rocks;
                }

            }// end Mouth Open Bite


            // -------------- Spewing Rocks -------------- // 
            else if (bossState == State.Spewing_Rocks)
            {
                // After 5 seconds of spewing the boss goes to Mouth_Open_Bite.
                spewingRocksTimer.Update(frameMs);
                if (spewingRocksTimer.Done)
                {
                    spewingRocksTimer.Reset();
                    bossState = State.Mouth_Open_Bite;
                }

            }// end Spewing Rocks


            // -------------- Taking Damage -------------- // 
            else if (bossState == State.Taking_Damage)
            {
                // The 8-second damage window ends in Dropping_Rocks, where randomYMin and
                // randomYMax hold the last values set by the Taking_Damage branch.
                takingDamageTimer.Update(frameMs);
                if (takingDamageTimer.Done)
                {
                    takingDamageTimer.Reset();
                    bossState = State.Dropping_Rocks;
                }

            }// end Taking Damage

        }// end function UpdateTimers


        public override void Draw(SpriteBatch spriteBatch, Vector2 shakeValue)
        {
            // Drawn at its world position shifted by the camera offset and the shake value passed
            // in, using the near-zero layer set in the constructor.
            spriteBatch.Draw(texture, position + Camera.offSet + shakeValue,
                             sourceRectangle, color, rotation, origin, scale, spriteEffects, layer);

        }// end function Draw


    }// end class Boss1
}
