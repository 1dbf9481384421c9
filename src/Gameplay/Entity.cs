/*
 * Moves a sprite through a tile level with simple platformer physics and resolves its contacts
 * with the level's tiles. Each frame ApplyPhysics turns horizontal input, gravity and DoJump's
 * curve into the direction vector and moves the position. It then calls HandleCollisions, which
 * pushes the entity out of solid tiles, decides whether it stands on something, records door,
 * water and ladder overlap, and saves the bottom edge that the next call uses to detect landing.
 * Contacts can also remove or hide certain enemies, spawn broken pieces through the level's entity
 * factory, or press on tile entities, whose applyPressure swaps their animation in stages and
 * finally clears the tile above them. Update advances the animation base and the freeze timer, and
 * reconstruct resets a pooled instance, including the break timer that applyPressure needs.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.GraphicsProcessing;
using GameStateManagement.LevelStorage;


namespace GameStateManagement.Gameplay
{
    public class Entity : GameStateManagement.GraphicsProcessing.AnimatedCollisionObject
    {
        //instance variables
        /*Properties*/
        protected bool obeyGravity = true;
        
        /// <summary>
        /// Measured in seconds. DoJump compares it with jumpTime, which accumulates
        /// ElapsedGameTime.TotalSeconds, so a held jump overrides vertical speed for at most 0.35
        /// s.
        /// </summary>
        protected float MaxJumpTime = 0.35f;
        /// <summary>
        /// Multiplied component-wise into the velocity when the position moves and into the jump
        /// speed in DoJump. As an auto-property it starts at Vector2.Zero, so an entity whose
        /// GravityFactor is never set does not move under ApplyPhysics.
        /// </summary>
        public Vector2 GravityFactor { get; set; }


        /// <summary>
        /// Negative because gravity pushes direction.Y positive; DoJump scales this launch speed
        /// down toward zero as the jump goes on.
        /// </summary>
        protected float JumpLaunchDirection = -5300.0f;
        /// <summary>
        /// Bounds direction.Y after gravity is added. At 3500 per second squared and 60 frames per
        /// second, a falling entity gains about 58 per frame and reaches 600 after roughly 11
        /// frames.
        /// </summary>
        protected float MaxFallSpeed = 600.0f;
        protected float MaxLiftSpeed = 600.0f;
        /// <summary>
        /// Exponent of the jump curve in DoJump. A small value makes the speed drop sharply in the
        /// first frames and then fade slowly to zero at MaxJumpTime.
        /// </summary>
        protected float JumpControlPower = 0.14f;
        /// <summary>
        /// Added to direction.X as movement * MoveAcceleration * elapsed on each physics step
        /// before drag; with movement 1 at 60 frames per second that is about 233 per frame.
        /// </summary>
        public float MoveAcceleration = 14000.0f;
        protected float MaxMoveSpeed = 20000000.0f;
        /// <summary>
        /// Ground and air drag multiply direction.X on every step, so under constant input the
        /// speed settles where v = (v + a) * f. With a about 233, ground drag 0.58 gives about 322
        /// and air drag 0.65 about 433, far below MaxMoveSpeed.
        /// </summary>
        protected float GroundDragFactor = 0.58f;
        protected float AirDragFactor = 0.65f;
        /// <summary>
        /// Replaced by zero for the step while climbing is true.
        /// </summary>
        protected float GravityAcceleration = 3500.0f;

        

        /// <summary>
        /// Read by ApplyPhysics, where it cancels gravity for that step.
        /// </summary>
        protected bool climbing;

        public bool Locked { get; set; }
        public LockType lockType { get; set; }


        /// <summary>
        /// Created with 5000 in the constructor and in reconstruct; UpdateFreezeTimer ticks it.
        /// </summary>
        public TimerCustom freezeTimer { get; set; }

        /// <summary>
        /// Created only in reconstruct, so applyPressure does nothing on an entity that has not
        /// been reconstructed.
        /// </summary>
        private TimerCustom breakTimer;

        

        /*--------------------------*/





        private string type;
        /// <summary>
        /// Set from the type string given to reconstruct. HandleCollisions and applyPressure
        /// compare it with fixed codes to choose the pressure and break animations.
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }




        public EntityFactory entityFactory { get; set; }


        public bool ObeyGravity
        {
            get { return obeyGravity; }
            set { obeyGravity = value; }
        }

        public bool WithinLadder
        {
            get { return withinLadder; }
        }

        public bool WithinDoor
        {
            get { return withinDoor; }
        }

        public bool WithinWater
        {
            get { return withinWater; }
        }

        /// <summary>
        /// isDoor, isWater and isLadder mark what this entity is, unlike the within flags, which
        /// say what it overlaps. IsWater together with Impassable collision enables the freeze
        /// timer.
        /// </summary>
        private bool isDoor;
        public bool IsDoor
        {
            get { return isDoor; }
            set { isDoor = value; }
        }

        private bool isWater;
        public bool IsWater
        {
            get { return isWater; }
            set { isWater = value; }
        }

        private bool isLadder;
        public bool IsLadder
        {
            get { return isLadder; }
            set { isLadder = value; }
        }

        /// <summary>
        /// isJumping is the jump request. wasJumping holds its value from the previous DoJump, so a
        /// new jump starts only on a fresh press while the entity is on something.
        /// </summary>
        protected bool isJumping;
        protected bool wasJumping;
        /// <summary>
        /// Cleared at the start of each HandleCollisions pass and set again only by overlapping
        /// passable tiles, so they describe the latest pass.
        /// </summary>
        protected bool withinDoor;
        protected bool withinWater;
        protected bool withinLadder;

        /// <summary>
        /// Seconds into the current jump. Zero means no jump is in progress, and DoJump resets it
        /// at the apex or when isJumping drops.
        /// </summary>
        public float jumpTime;

        /// <summary>
        /// Horizontal input scale; its sign sets the direction of acceleration in ApplyPhysics.
        /// </summary>
        protected float movement;
        public float Movement
        {
            get { return movement; }
            set { movement = value; }
        }


        protected bool isAlive;
        public bool IsAlive { get { return isAlive; } }



        /// <summary>
        /// Collision box relative to the unscaled top-left corner; it defaults to one tile at zero
        /// offset.
        /// </summary>
        protected Rectangle localBounds;

        /// <summary>
        /// Bottom edge saved at the end of HandleCollisions. The next pass treats a tile as ground
        /// only if this value was at or above that tile's top.
        /// </summary>
        protected float previousBottom;

        protected float previousTop;


        /// <summary>
        /// Starts true. HandleCollisions clears it on each pass and sets it on landing, and DoJump
        /// clears it at launch.
        /// </summary>
        protected bool isOnSomething = true;
        public bool IsOnSomething
        {
            get { return isOnSomething; }
            set { isOnSomething = value; }
        }















        //dependency objects
        public CollisionType collisionType { get; set; }
        public Level level { get; set; }



        public bool IsJumping
        {
            get { return isJumping; }
            set { isJumping = value; }
        }

        public bool WasJumping
        {
            get { return wasJumping; }
        }

        public float MaxJumpTimeI
        {
            get { return MaxJumpTime; }
            set { MaxJumpTime = value; }
        }

        public float JumpLaunchDirectionI
        {
            get { return JumpLaunchDirection; }
            set { JumpLaunchDirection = value; }
        }









        /// <summary>
        /// The offset from localBounds is added unscaled while width and height are scaled. For
        /// example, Position (100, 200), Origin zero, localBounds (4, 8, 32, 48) and scale (2, 1)
        /// give (104, 208, 64, 48). The setter replaces localBounds directly, so it takes an offset
        /// and an unscaled size rather than a world rectangle.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, (int)(localBounds.Width * scale.X), (int)(localBounds.Height * scale.Y));
            }
            set
            {
                localBounds = value;
            }
        }


        /// <summary>
        /// Passes the sprite settings to the base and keeps the collision type and level;
        /// breakTimer stays unset until reconstruct.
        /// </summary>
        public Entity(Vector2 position, Vector2 direction,
                        Color color, Texture2D texture, float rotation, Vector2 scale,
                        SpriteEffects spriteEffects, float layer, bool active, bool looped,
                        bool holdLastFrame, bool visible, int currentFrameIndex, float speed,
                        Animation currentAnimation, CollisionType collisionType, Level level)

            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer,
                        active, looped, holdLastFrame, visible, currentFrameIndex, speed,
                        currentAnimation)   //Parent class AnimatedCollisionObject
        {
            this.collisionType = collisionType;
            this.level = level;

            freezeTimer = new TimerCustom(5000);

            localBounds = new Rectangle(0, 0, Global.TileWidth, Global.TileHeight);
        }

        /// <summary>
        /// The base receives the Milliseconds component and the freeze timer receives the truncated
        /// TotalMilliseconds; for frames shorter than a second both are the same number. Physics
        /// and collisions are not run here.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            base.Update(gameTime.ElapsedGameTime.Milliseconds);
            UpdateFreezeTimer((int)gameTime.ElapsedGameTime.TotalMilliseconds);

        }


        public virtual void notifyThrown()
        {

        }



        public virtual void notifyPickUp()
        {



        }
        public virtual void notifyNotPickedUp()
        {

        }

        public virtual void notifyGrabbed()
        {


        }
        public virtual void notifyNotGrabbed()
        {

        }
        public void OnKilled(Entity killedBy)
        {

        }

        /// <summary>
        /// Scans every tile the bounding box touches, row by row, and resolves each solid overlap
        /// in turn, rebuilding bounds after each push so later tiles see the corrected box.
        /// </summary>
        public virtual void HandleCollisions(GameTime gameTime)
        {
            // Get the player's bounding rectangle and find neighboring tiles.
            Rectangle bounds = BoundingRectangle;
            // Tile columns come from the horizontal bounds and tile rows from the vertical ones.
            // The right edge uses Ceiling minus one so a box ending exactly on a tile border does
            // not reach into the next column; with a tile width of 64, Right = 128 gives column 1,
            // not 2.
            int leftTile = (int)Math.Floor((float)bounds.Left / Global.TileWidth);
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / Global.TileWidth)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Global.TileHeight);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Global.TileHeight)) - 1;

            // Keeps the previous ground state so the landing sound plays only on the frame the
            // entity goes from airborne to grounded.
            bool wasOnSomething = isOnSomething;
            isOnSomething = false;

            this.withinDoor = false;
            this.withinWater = false;
            this.withinLadder = false;

            // These enemy types and any Passable entity skip tile collision entirely. For them the
            // within flags and isOnSomething stay false, and previousBottom is not updated.
            if ((this is Enemy && (((Enemy)this).enemyType == EnemyType.Fire || ((Enemy)this).enemyType == EnemyType.Invisible_Flipper
            || ((Enemy)this).enemyType == EnemyType.Ice || ((Enemy)this).enemyType == EnemyType.Left_Water_Spawn || 
            ((Enemy)this).enemyType == EnemyType.Right_Water_Spawn)) || collisionType == CollisionType.Passable)
                return;

            // For each potentially colliding tile,
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // If this tile is collidable,
                    CollisionType tileCollision = level.GetCollision(x, y);
                    // Solid and platform tiles go through depth resolution; passable tiles are
                    // only checked below for door, water and ladder overlap.
                    if (tileCollision != CollisionType.Passable)
                    {
                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = level.GetBounds(x, y);
                        Vector2 depth = bounds.GetIntersectionDepth(tileBounds);

                        if (depth != Vector2.Zero)
                        {
                            // Any real overlap with a non-passable tile clears pathMove.
                            pathMove = null;

                            if (this is Enemy)
                            {
                                // These projectile types are removed from the level on contact,
                                // but the rest of this pass still resolves the contact.
                                if (((Enemy)this).enemyType == EnemyType.Bullet || ((Enemy)this).enemyType == EnemyType.Fireball_Left
                                || ((Enemy)this).enemyType == EnemyType.Fireball_Right || ((Enemy)this).enemyType == EnemyType.BossFireBallRight
                                || ((Enemy)this).enemyType == EnemyType.BossFireBallLeft) //kill the bullets
                                    level.removeEnemyFromEnemies((Enemy)this);

                                else if (((Enemy)this).enemyType == EnemyType.Dropper)
                                {
                                    Enemy d = (Enemy)this;
                                    // A Dropper whose GravityFactor differs from Vector2.One has
                                    // its slot in level.enemies nulled and is hidden. With
                                    // GravityFactor exactly One it falls through to normal
                                    // resolution.
                                    if (d.GravityFactor != Vector2.One)
                                    {
                                        for (int i = 0; i < level.enemies.Length; i++)
                                        {
                                            if (level.enemies[i] == this)
                                                level.enemies[i] = null;
                                        }

                                        this.visible = false;
                                        this.currentAnimation.Visible = false;
                                    }
                                }
                                else if (((Enemy)this).enemyType == EnemyType.SpikeFallingBreakable)
                                {
                                    level.removeEnemyFromEnemies((Enemy)this);
                                    // Positions are passed in tile units: X divided by tile width,
                                    // and Y divided by tile height minus one row. The second piece
                                    // is one tile to the right, and both pieces are drawn with the
                                    // level's boss1Texture.
                                    Enemy first = level.entityFactory.getAvailableEnemy(new Vector2(this.position.X / Global.TileWidth, (this.position.Y / Global.TileHeight) - 1), "BrokenSpike1", level);
                                    first.texture = level.boss1Texture;
                                    Enemy second = level.entityFactory.getAvailableEnemy(new Vector2((this.position.X / Global.TileWidth) + 1, (this.position.Y / Global.TileHeight) - 1), "BrokenSpike2", level);
                                    second.texture = level.boss1Texture;
                                }
                                else if(((Enemy)this).enemyType == EnemyType.SpikeFallingBreakableBits) {
                                    level.removeEnemyFromEnemies((Enemy)this);                                
                                }
                                else if(((Enemy)this).enemyType == EnemyType.Bits) { //Ignore collisions; these are temporary
                                    // Returns from the whole method, so the remaining tiles are
                                    // skipped and previousBottom keeps its old value.
                                    return;
                                }

                            }

                            // Resolve the collision along the shallow axis.
                            float absDepthX = Math.Abs(depth.X);
                            float absDepthY = Math.Abs(depth.Y);

                            // The shallower axis wins, so a depth of (-10, 3) resolves vertically.
                            // Platform tiles always take the vertical path and never push
                            // sideways.
                            if (absDepthY < absDepthX || tileCollision == CollisionType.Platform)
                            {
                                // If we crossed the top of a tile, we are on the ground.
                                if (previousBottom <= tileBounds.Top)
                                {
                                    isOnSomething = true;
                                    if (!wasOnSomething)
                                        ScreenManager.audioManager.PlaySound("Landing 4");
                                }


                                // Ignore platforms, unless we are on the ground.
                                if (tileCollision == CollisionType.Impassable || isOnSomething)
                                {
                                    // For a platform this push happens only when isOnSomething is
                                    // already true, which holds if this tile or an earlier tile in
                                    // the pass registered a landing; an entity rising into a
                                    // platform from below passes through.
                                    Position = new Vector2(Position.X, Position.Y + depth.Y);
                                    bounds = BoundingRectangle;

                                    // Looks up the entity occupying this tile. A type "421" entity
                                    // is pressed by the elapsed frame time, five times more for a
                                    // Jumpy_Spike_Guy, so 16 ms becomes 80.
                                    Entity ent = level.GetEntity(x, y);
                                    if (ent != null && ent.Type == "421")
                                    {
                                        int addition = gameTime.ElapsedGameTime.Milliseconds;
                                        if (this is Enemy && ((Enemy)this).enemyType == EnemyType.Jumpy_Spike_Guy)
                                        {
                                            addition *= 5;
                                        }
                                        ent.applyPressure(addition);

                                    }
                                    else if (ent != null && this.scale.X > 1 && (ent.type == "452" || ent.type == "453" || ent.type == "484" || ent.type == "485" || ent.type == "467"
                                     || ent.type == "468" || ent.type == "469" || ent.type == "470" || ent.type == "471" || ent.type == "472" || ent.type == "499" || ent.type == "500" || ent.type == "501"
                                     || ent.type == "502" || ent.type == "503" || ent.type == "504"))
                                    {
                                        // The listed types receive a fixed 32 ms of pressure, and
                                        // only from an entity whose horizontal scale exceeds 1.
                                        ent.applyPressure(32);
                                    }
                                }
                            }
                            else if (tileCollision == CollisionType.Impassable) // Ignore platforms.
                            {
                                // Resolve the collision along the X axis.
                                Position = new Vector2(Position.X + depth.X, Position.Y);

                                // Perform further collisions with the new bounds.
                                bounds = BoundingRectangle;
                            }
                        }
                    }
                    else if (tileCollision == CollisionType.Passable)
                    {

                        //Check for other passable objects
                        if (x >= 0 && y >= 0 && x < level.Width && y < level.Height)
                        {
                            // The surrounding bounds check guards these direct level.tiles
                            // lookups, because indices from the bounding box can fall outside the
                            // grid at level edges. Only the first matching flag counts, so a tile
                            // marked both door and water counts as a door.
                            if (level.tiles[x, y].IsDoor)
                            {
                                Rectangle tileBounds = level.GetBounds(x, y);
                                Vector2 depth = bounds.GetIntersectionDepth(tileBounds);

                                if (depth != Vector2.Zero)
                                {
                                    withinDoor = true;
                                }
                            }

                            else if (level.tiles[x, y].IsWater)
                            {
                                Rectangle tileBounds = level.GetBounds(x, y);
                                Vector2 depth = bounds.GetIntersectionDepth(tileBounds);

                                if (depth != Vector2.Zero)
                                {
                                    withinWater = true;
                                }
                            }

                            else if (level.tiles[x, y].IsLadder)
                            {
                                Rectangle tileBounds = level.GetBounds(x, y);
                                Vector2 depth = bounds.GetIntersectionDepth(tileBounds);

                                if (depth != Vector2.Zero)
                                {
                                    withinLadder = true;
                                }
                            }

                        }

                    }

                }
            }

            // Save the new bounds for the next check
            previousBottom = bounds.Bottom;
        }


        /// <summary>
        /// Runs only while this entity is marked as water and its collision type is Impassable. The
        /// colour stays white until PercentDone passes 0.7 and then alternates between yellow and
        /// blue. When the timer is Done it resets and level.unfreezeEntity takes the entity back.
        /// </summary>
        public virtual void UpdateFreezeTimer(int milliseconds)
        {
            if (freezeTimer != null)
            {
                if (isWater && collisionType == CollisionType.Impassable)
                {
                    freezeTimer.Update(milliseconds);
                    if (freezeTimer.PercentDone() > 0.7f) //show the entity unfreezing
                    {
                        Flash(Color.Yellow, Color.Blue);
                    }
                    else
                        color = Color.White;

                    if (freezeTimer.Done)
                    {
                        color = Color.White;
                        freezeTimer.Reset();
                        level.unfreezeEntity(this);
                    }
                }

            }

        }




        /// <summary>
        /// The order matters: velocity is built from input, gravity and jump before drag is
        /// applied, the position moves, and HandleCollisions corrects it. Only after that is
        /// vertical speed zeroed if Y did not change.
        /// </summary>
        public void ApplyPhysics(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Vector2 previousPosition = Position;

            // Base velocity is a combination of horizontal movement control and
            // acceleration downward due to gravity.


            float additionToGravity = GravityAcceleration;
            if (climbing)
                additionToGravity = 0.0f;


            // don't run physics if we have frozen this entity by choice!
            if (Direction != Vector2.Zero || obeyGravity)
            {
                // Gravity is added before DoJump, so during the jump's active window the jump
                // curve replaces this value completely.
                direction.X += movement * MoveAcceleration * elapsed;
                direction.Y = MathHelper.Clamp(Direction.Y + additionToGravity * elapsed, -MaxLiftSpeed, MaxFallSpeed);

                direction.Y = DoJump(Direction.Y, gameTime);

                // Keeps the velocity from before drag, so Flyer enemies can restore it and move
                // without drag.
                Vector2 uncorrectedDirection = Direction;


                // Apply pseudo-drag horizontally.
                if (IsOnSomething)
                {
                    //reduce gradually
                    direction.X *= GroundDragFactor;
                }
                else
                {
                    direction.X *= AirDragFactor;
                }

                if (this is Enemy && ((Enemy)this).enemyMoveType == EnemyMoveType.Flyer)
                {
                    this.Direction = uncorrectedDirection;
                }

                // Prevent the player from running faster than his top speed.            
                direction.X = MathHelper.Clamp(Direction.X, -MaxMoveSpeed, MaxMoveSpeed);

                // Apply velocity.
                Position += Direction * GravityFactor * elapsed;
                // Round position to nearest full number
                Position = new Vector2((float)Math.Round(Position.X), (float)Math.Round(Position.Y));

            }
            else
            {
                // With no direction and gravity off, the entity moves only when pathMove is set;
                // that path applies input and jump but no gravity, drag or rounding.
                if (pathMove != null)
                {
                    direction.X += movement * MoveAcceleration * elapsed;
                    direction.Y = DoJump(Direction.Y, gameTime);
                    direction.X = MathHelper.Clamp(Direction.X, -MaxMoveSpeed, MaxMoveSpeed);

                    // Apply velocity.
                    Position += Direction * GravityFactor * elapsed;

                }
            }

            // Handle collisions and give corrected request position back for updating
            HandleCollisions(gameTime);

            // Standing on ground, gravity moves the entity down about one pixel and collision
            // pushes it back to the same Y, so vertical speed is dropped here instead of building
            // up from frame to frame.
            if (Position.Y == previousPosition.Y)
            {
                direction.Y = 0;
            }
        }


        /// <summary>
        /// A jump starts only when isJumping is newly true while the entity is on something, and it
        /// continues on each call while jumpTime is positive. Inside (0, MaxJumpTime] the returned
        /// speed is GravityFactor.Y * JumpLaunchDirection * (1 - (jumpTime /
        /// MaxJumpTime)^JumpControlPower). With GravityFactor.Y at 1, a single 1/60 s frame (ratio
        /// about 0.048) gives about -1840, halfway gives about -490, and MaxJumpTime gives zero.
        /// </summary>
        public virtual float DoJump(float DirectionY, GameTime gameTime)
        {

            // Perform the actual jump.
            if (isJumping)
            {
                // Begin or continue a jump
                if ((!wasJumping && IsOnSomething) || jumpTime > 0.0f)
                {

                    // Clearing isOnSomething makes the start condition false on later frames, so
                    // continuing the jump depends on jumpTime > 0.
                    isOnSomething = false;

                    jumpTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }

                if (0.0f < jumpTime && jumpTime <= MaxJumpTime)
                {
                    // Fully override the vertical velocity with a power curve that gives players more control over the top of the jump
                    DirectionY = GravityFactor.Y * JumpLaunchDirection * (1.0f - (float)Math.Pow(jumpTime / MaxJumpTime, JumpControlPower));
                }
                else
                {
                    // Reached the apex of the jump
                    jumpTime = 0.0f;
                }
            }
            else
            {
                // Continues not jumping or cancels a jump in progress
                jumpTime = 0.0f;
            }
            // Stored after the decision, so holding the button across frames cannot start a second
            // jump until it is released.
            wasJumping = isJumping;

            return DirectionY;
        }


        /// <summary>
        /// Tests a tile-sized rectangle at the given position, not this entity's own bounds,
        /// against Camera.viewPort; isWithinUpdateRegion does the same against
        /// Camera.resetViewPort.
        /// </summary>
        public bool isOnScreen(Vector2 position)
        {
            Rectangle r1 = new Rectangle((int)position.X, (int)position.Y, Global.TileWidth, Global.TileHeight);
            return (Camera.viewPort.Intersects(r1));
        }

        public bool isWithinUpdateRegion(Vector2 position)
        {
            Rectangle r1 = new Rectangle((int)position.X, (int)position.Y, Global.TileWidth, Global.TileHeight);
            return (Camera.resetViewPort.Intersects(r1));
        }


        /// <summary>
        /// Toggles between the two colours on each call. Any colour other than one becomes one, so
        /// the first call from white gives one.
        /// </summary>
        public virtual void Flash(Color one, Color two)
        {
            if (this.color == one)
                this.color = two;
            else
                this.color = one;

        }

        /// <summary>
        /// Steps through white, black, red, blue, orange, purple and yellow, then back to white; a
        /// colour outside this cycle is left unchanged.
        /// </summary>
        public virtual void Flash()
        {
            if (this.color == Color.White)
                this.color = Color.Black;
            else if (this.color == Color.Black)
                this.color = Color.Red;
            else if (this.color == Color.Red)
                this.color = Color.Blue;
            else if (this.color == Color.Blue)
                this.color = Color.Orange;
            else if (this.color == Color.Orange)
                this.color = Color.Purple;
            else if (this.color == Color.Purple)
                this.color = Color.Yellow;
            else if (this.color == Color.Yellow)
                this.color = Color.White;
        }

        //The enemyFactory "gets back" the enemy by resetting its variables with this method.
        public virtual void reconstruct(Vector2 position, Texture2D texture, string type, CollisionType collisionType, Level level)
        {



            // Resets position, motion, drawing state and collision setup for reuse. The animation
            // comes from AnimationFactory by the type string, and SourceRectangle is copied from
            // it.
            this.Position = position;
            this.Direction = Vector2.Zero;
            this.Color = Color.White;
            this.Texture = texture;
            Rotation = 0.0f;
            Scale = Vector2.One;
            this.SpriteEffectsRef = SpriteEffects.None;
            this.Layer = Global.entityLayer;
            this.Active = true;

            this.CurrentAnimation = AnimationFactory.getAnimation(type);
            this.CurrentAnimation.HoldLastFrame = false;
            this.CurrentAnimation.Looped = true;
            this.CurrentAnimation.Visible = true;
            this.SourceRectangle = CurrentAnimation.SourceRectangle;

            this.Visible = true;
            Origin = Vector2.Zero;
            this.CurrentAnimation.CurrentFrameIndex = 0;
            this.Speed = 0.0f;

            this.collisionType = collisionType;
            this.level = level;

            this.Type = type;

            this.obeyGravity = true;
            // Both timers are replaced with fresh ones, which clears any pressure or freeze
            // progress from the previous use.
            breakTimer = new TimerCustom(750);
            freezeTimer = new TimerCustom(5000);
            localBounds = new Rectangle(0, 0, Global.TileWidth, Global.TileHeight);


        }

        /// <summary>
        /// Accumulates pressure milliseconds in breakTimer. Past a third and past two thirds of its
        /// maximum, types 421, 467, 468, 499 and 500 swap to later break animations, refreshing
        /// SourceRectangle each time; with a 750 maximum the stages begin after 247.5 and 495 ms.
        /// Other types still count down and break but keep their animation.
        /// </summary>
        public void applyPressure(int milliseconds)
        {
            if (breakTimer != null)
            {
                breakTimer.Update(milliseconds);

                // The later stage is tested first, so past two thirds the earlier stage's
                // animation is not applied again.
                if ((float)breakTimer.CurrentMilliseconds / (float)breakTimer.MaxMilliseconds > 0.66f)
                {
                    if (type == "421")
                    {

                        this.currentAnimation = AnimationFactory.getAnimation("368");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "467")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("471");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "468")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("472");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "499")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("503");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "500")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("504");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }

                }
                else if ((float)breakTimer.CurrentMilliseconds / (float)breakTimer.MaxMilliseconds > 0.33f)
                {
                    if (type == "421")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("367");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "467")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("469");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "468")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("470");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "499")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("501");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                    else if (type == "500")
                    {
                        this.currentAnimation = AnimationFactory.getAnimation("502");
                        this.SourceRectangle = CurrentAnimation.SourceRectangle;
                    }
                }

                // When the timer is done it resets, and the level tile one row above this entity's
                // tile is hidden and made passable. The cast happens before the division, so
                // position (320, 256) with 64-pixel tiles gives column 5 and row 4, and tile (5,
                // 3) clears.
                if (breakTimer.Done)
                {
                    breakTimer.Reset();

                    int x = (int)position.X / Global.TileWidth;
                    int y = (int)position.Y / Global.TileHeight;
                    y--;
                    level.tiles[x, y].visible = false;
                    level.tiles[x, y].collisionType = CollisionType.Passable;
                }



            }







        }



    }
}
