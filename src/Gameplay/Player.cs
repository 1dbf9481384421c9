/*
 * Implements the player character: it turns controller and keyboard input into movement, jumps,
 * ladder climbing, door transitions and dialogue, and lets the player carry an enemy overhead or
 * grab one underfoot. Update(InputState, PlayerIndex) handles the pickup, grab and throw toggles
 * first and then calls GetInput, which sets movement, isJumping and the climbing direction.
 * Update(GameTime) runs the inherited physics, picks an animation, pins the held enemy to the
 * player and clears the per-frame flags. HandleCollisions resolves the player against tiles, and
 * OnCollisionRedux resolves the player against one enemy per call; together they set
 * isOnSomething, isOnEnemy, standOnEnemy and previousBottom, which the next input and physics
 * passes read. Carrying or grabbing resizes the bounding rectangle to include the held enemy, and
 * resetBoundingRectangle restores the bare 48 by 104 box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using GameStateManagement.GraphicsProcessing;
using GameStateManagement.LevelStorage;
using System.IO.IsolatedStorage;

namespace GameStateManagement.Gameplay
{
    public class Player : Entity
    {
        /// <summary>
        /// Width and left offset, in the player's local texture space, of the collision box.
        /// resetBoundingRectangle, pickUpEnemy, grabEnemy and catchEnemy all rebuild the box from
        /// these two values.
        /// </summary>
        int WIDTH_CONSTANT = 48;
        int LEFT_CONSTANT = 44;

        /// <summary>
        /// Starts at 3. takeDamage only heals while the count is below 3. Damage is subtracted
        /// here, in processDamage and in the bullet branch, and none of these sets a lower limit.
        /// </summary>
        int numberOfHearts = 3;
        public int NumberOfHearts
        {
            get { return numberOfHearts; }
            set { numberOfHearts = value; }
        }

        // Constants for controlling horizontal movement
        private const int lowSpeed = 22000;
        /// <summary>
        /// While the run input is held, MoveAcceleration becomes highSpeed; otherwise it becomes
        /// lowSpeed. lowSpeed matches the MoveAcceleration value the constructor sets.
        /// </summary>
        private const int highSpeed = 26000;
        /// <summary>
        /// Multiplier on the left stick's X value before the 0.5 dead zone is applied in GetInput.
        /// At 1.0 the stick value passes through unchanged.
        /// </summary>
        private const float MoveStickScale = 1.0f;

        // Constants for controlling jumping
        private const Buttons JumpButton = Buttons.A;
        /// <summary>
        /// Set when a carried enemy is switched into a grab, and cleared by pickUpEnemy and by the
        /// freezer-in-water branch of HandleCollisions.
        /// </summary>
        bool wasCarrying = false;
        /// <summary>
        /// Holds positions logged once per Update(GameTime) by logPosition. moveToSafeArea searches
        /// it from newest to oldest.
        /// </summary>
        Queue<Vector2> lastPositions;

        /// <summary>
        /// Runs for 3000 ms after the player takes damage. While it runs, further hits from
        /// processDamage and takeDamage are ignored.
        /// </summary>
        TimerCustom invincibleTimer;
        /// <summary>
        /// Spaces the climbing sound to one play per 300 ms of actual ladder movement.
        /// </summary>
        TimerCustom climbTimer;
        PlayerState playerState;

        /// <summary>
        /// OnCollisionRedux sets this when the player lands on a solid enemy, and DoJump clears it
        /// on launch. Update(GameTime) also clears it at the end of every frame, so it only
        /// reflects collisions found since the last update.
        /// </summary>
        bool isOnEnemy = false;
        public bool IsOnEnemy
        {
            get { return isOnEnemy; }
        }

        bool carrying = false;
        public bool isCarrying
        {
            get { return carrying; }
        }

        bool grabbing = false;
        public bool isGrabbing
        {
            get { return grabbing; }
        }

        /// <summary>
        /// Starts false. When false, the pickup button cannot turn a carried enemy into a grabbed
        /// one, and grabEnemy does nothing.
        /// </summary>
        bool canGrab;
        public bool CanGrab
        {
            get { return canGrab; }
            set { canGrab = value; }
        }

        /// <summary>
        /// Enemy the player is standing on, used as the candidate for pickup. carriedEnemy is held
        /// above the head and grabbedEnemy is held below the feet. The pickup, grab, catch and
        /// throw methods keep at most one of the carry and grab states active.
        /// </summary>
        Entity standOnEnemy = null;
        public Entity carriedEnemy = null;
        public Entity grabbedEnemy = null;
        /// <summary>
        /// True only while digital left or right input, or the stick pushed past half travel, is
        /// held. The run animation is chosen only when this is true.
        /// </summary>
        bool moving = false;
        bool talking = false;
        public bool Talking
        {
            get { return talking; }
            set { talking = value; }
        }

        /// <summary>
        /// Index into talker.Dialogue. It is reset to 0 when a conversation starts and when it
        /// ends.
        /// </summary>
        int currentDialogueIndex = 0;
        public int CurrentDialogueIndex
        {
            get { return currentDialogueIndex; }
            set { currentDialogueIndex = value; }
        }

        /// <summary>
        /// Set by OnCollisionRedux while the player overlaps a Talker enemy, and cleared at the end
        /// of every Update(GameTime). A conversation therefore only continues while the collision
        /// pass keeps setting it again.
        /// </summary>
        public Enemy talker = null;
        public Enemy Talker
        {
            get { return talker; }
            set { talker = value; }
        }

        //DEALING WITH ANIMATIONS
        Animation idleAnimation;
        Animation runningAnimation;
        Animation jumpingUpAnimation;
        Animation fallingDownAnimation;
        Animation idleCarryAnimation;
        Animation runningCarryAnimation;
        Animation jumpingUpCarryAnimation;
        Animation fallingDownCarryAnimation;
        Animation grabAnimation;
        Animation grabJumpAnimation;
        Animation climbAnimation;
        Animation climbStillAnimation;
        /// <summary>
        /// The box and the position are set before the animations are loaded, and the animation
        /// fields are filled by name from AnimationFactory. The player starts in the Normal state
        /// with grabbing disabled.
        /// </summary>
        public Player(Vector2 position, Vector2 direction,
            Color color, Texture2D texture, float rotation, Vector2 scale,
            SpriteEffects spriteEffects, float layer, bool active, bool looped, bool holdLastFrame,
            bool visible, int currentFrameIndex, float speed, Animation currentAnimation, CollisionType collisionType, Level level)
            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer, active,
            looped, holdLastFrame, visible, currentFrameIndex, speed, currentAnimation,
                collisionType, level)
        {
            // Builds localBounds and BoundingRectangle as the bare 48 by 104 box, with its bottom
            // edge 128 pixels below the origin.
            resetBoundingRectangle();
            // 50 is only the starting capacity. The queue grows until logPosition starts removing
            // entries.
            lastPositions = new Queue<Vector2>(50);
            Reset(position);
            //DEALING WITH ANIMATIONS
            idleAnimation = AnimationFactory.getAnimation("Idle");
            runningAnimation = AnimationFactory.getAnimation("Walk");
            jumpingUpAnimation = AnimationFactory.getAnimation("JumpUp");
            fallingDownAnimation = AnimationFactory.getAnimation("FallDown");
            idleCarryAnimation = AnimationFactory.getAnimation("IdleCarry");
            runningCarryAnimation = AnimationFactory.getAnimation("WalkCarry");
            jumpingUpCarryAnimation = AnimationFactory.getAnimation("JumpUpCarry");
            fallingDownCarryAnimation = AnimationFactory.getAnimation("FallDownCarry");
            grabAnimation = AnimationFactory.getAnimation("Grab");
            grabJumpAnimation = AnimationFactory.getAnimation("GrabJump");
            climbAnimation = AnimationFactory.getAnimation("Climb");
            climbStillAnimation = AnimationFactory.getAnimation("ClimbStill");

            playerState = PlayerState.Normal;
            // Timer durations are in milliseconds. Update feeds both timers
            // gameTime.ElapsedGameTime.Milliseconds.
            invincibleTimer = new TimerCustom(3000);
            climbTimer = new TimerCustom(300);

            // Set starting values.
            MaxJumpTime = 0.35f;
            JumpLaunchDirection = -5300;
            MaxFallSpeed = 1500.0f;
            JumpControlPower = 0.14f;
            GravityAcceleration = 6000;

            // These assignments replace the earlier values of MaxJumpTime, JumpLaunchDirection,
            // MaxFallSpeed, JumpControlPower and GravityAcceleration, so this second block is what
            // DoJump and the physics use. With a launch of -5200 and a control power of 0.1, the
            // upward push is strongest when a jump starts and fades to zero at 0.48 s.
            MaxJumpTime = 0.48f;
            JumpLaunchDirection = -5200;
            MaxFallSpeed = 1300.0f;
            MaxLiftSpeed = 2600.0f;
            JumpControlPower = 0.1f;
            GravityAcceleration = 8000;
            MoveAcceleration = 22000f;
            MaxMoveSpeed = 20000000;
            GroundDragFactor = 0.58f;
            AirDragFactor = 0.58f;
            GravityFactor = Vector2.One;

            //Set Grab Toggle
            canGrab = false;
        }

        /// <summary>
        /// Only the position, direction and alive flag are reset. Hearts, held enemies, gravity and
        /// the bounding box are left as they are.
        /// </summary>
        public void Reset(Vector2 position)
        {
            Position = position;
            Direction = Vector2.Zero;
            isAlive = true;
        }

        /// <summary>
        /// Steps run in a fixed order: log the position, apply physics, settle ladder, water and
        /// gravity state, advance invincibility, choose an animation, pin the held enemy, set the
        /// facing, then clear the per-frame input flags. Because movement and isJumping are cleared
        /// at the end, input gathered by GetInput only affects the physics pass that follows it.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Base update method does nothing for player, but
            // need to be called in case something enhances the base
            // class' functionality
            base.Update(gameTime);

            // The position is logged before physics moves the player. Each entry is therefore
            // where the player ended the previous frame, which moveToSafeArea relies on.
            logPosition();

            ApplyPhysics(gameTime);
            // previousTop is taken after physics. OnCollisionRedux compares it against an enemy's
            // vertical span to tell a head bump from a landing.
            previousTop = BoundingRectangle.Top;
            // isOnEnemy is false here when no enemy collision marked it, or when DoJump cleared it
            // on launch, so jumping off an enemy makes it no longer a pickup candidate.
            if (!isOnEnemy)
            {
                standOnEnemy = null;
            }
            // climbing and normal gravity are only restored once the player is outside both ladder
            // and water tiles, as found by the last HandleCollisions.
            if (!withinLadder && !withinWater)
            {
                climbing = false;
                GravityFactor = new Vector2(1f, 1f);
            }
            // This runs after the gravity reset above, so carrying a FloorCeilingClinger keeps the
            // player's gravity inverted every frame.
            if (carriedEnemy != null)
            {
                if (((Enemy)carriedEnemy).enemyType == EnemyType.FloorCeilingClinger)
                {
                    GravityFactor = new Vector2(1f, -1f);
                }
            }
            // Update the player's invincibility countdown.
            if (playerState == PlayerState.Invincible)
            {
                // Flash is called every frame of the invincibility window. When the 3000 ms run
                // out, the state returns to Normal and the sprite is forced visible again.
                Flash();
                invincibleTimer.Update(gameTime.ElapsedGameTime.Milliseconds);

                if (invincibleTimer.Done)
                {
                    invincibleTimer.Reset();
                    playerState = PlayerState.Normal;
                    this.visible = true;
                }
            }
            else if (playerState == PlayerState.Normal)
            {
                // In the Normal state the tint is reset to white each frame.
                this.color = Color.White;
            }
            // Animation priority is: empty-handed, then carrying, then grabbing, then climbing.
            // Climbing is only considered when the player holds nothing.
            if (isAlive)
            {

                if (!carrying && !grabbing && !climbing)
                {
                    if (isOnSomething || isOnEnemy)
                    {
                        // Direction.X must exceed 0.01 in magnitude. For example, a residual drift
                        // of 0.005 with the run input held still shows the idle animation.
                        if (moving && (Math.Abs(Direction.X) - 0.01f > 0))
                        {
                            currentAnimation = runningAnimation;
                            currentAnimation.Start();
                            idleAnimation.Stop();
                        }
                        else
                        {
                            currentAnimation = idleAnimation;
                            currentAnimation.Start();
                            runningAnimation.Stop();
                        }
                    }
                    else if (direction.Y < 0)
                    {
                        // The Y sign picks rising or falling. The != guard switches the animation
                        // only on a change, and an airborne Y of exactly 0 keeps whatever
                        // animation was already playing.
                        if (currentAnimation != jumpingUpAnimation)
                        {
                            currentAnimation = jumpingUpAnimation;
                            currentAnimation.Start();
                            fallingDownAnimation.Stop();
                        }
                    }
                    else if (direction.Y > 0)
                    {
                        if (currentAnimation != fallingDownAnimation)
                        {
                            currentAnimation = fallingDownAnimation;
                            currentAnimation.Start();
                            jumpingUpAnimation.Stop();
                        }
                    }

                }
                else if (carrying)
                {
                    // Same choice as the empty-handed branch with the carry animations, except
                    // that an airborne Y of 0 counts as falling here.
                    if (isOnSomething || isOnEnemy)
                    {
                        if (moving && (Math.Abs(Direction.X) - 0.01f > 0))
                        {
                            currentAnimation = runningCarryAnimation;
                            currentAnimation.Start();
                            idleCarryAnimation.Stop();
                        }
                        else
                        {
                            currentAnimation = idleCarryAnimation;
                            currentAnimation.Start();
                            runningCarryAnimation.Stop();
                        }
                    }
                    else if (direction.Y < 0)
                    {
                        if (currentAnimation != jumpingUpCarryAnimation)
                        {
                            currentAnimation = jumpingUpCarryAnimation;
                            currentAnimation.Start();
                            fallingDownCarryAnimation.Stop();
                        }

                    }
                    else if (direction.Y >= 0)
                    {
                        if (currentAnimation != fallingDownCarryAnimation)
                        {
                            currentAnimation = fallingDownCarryAnimation;
                            currentAnimation.Start();
                            jumpingUpCarryAnimation.Stop();
                        }
                    }
                }
                else if (grabbing)
                {
                    // Only the on-ground versus airborne state matters while grabbing, and
                    // horizontal motion does not change the animation.
                    if (isOnSomething || isOnEnemy)
                    {
                        currentAnimation = grabAnimation;
                        currentAnimation.Start();
                        grabJumpAnimation.Stop();
                    }
                    else
                    {
                        currentAnimation = grabJumpAnimation;
                        currentAnimation.Start();
                        grabAnimation.Stop();
                    }
                }
                else if (climbing)
                {
                    // A zero vertical direction means GetInput is holding the player still on the
                    // ladder.
                    if (direction.Y == 0f)
                    {
                        currentAnimation = climbStillAnimation;
                        currentAnimation.Start();
                        climbAnimation.Stop();
                    }
                    else
                    {
                        // The timer only advances while the player is actually moving on the
                        // ladder. At 300 ms it plays the climb sound and restarts, giving one
                        // sound per 300 ms of movement.
                        climbTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                        if (climbTimer.Done)
                        {
                            climbTimer.Reset();
                            ScreenManager.audioManager.PlaySound("Climb", .5f);
                        }
                        currentAnimation = climbAnimation;
                        currentAnimation.Start();
                        climbStillAnimation.Stop();
                    }

                }
            }
            if (carrying && carriedEnemy != null)
            {
                // The carried enemy is centred 32 pixels in, with its bottom at 28 pixels below
                // the player's origin. For an enemy 64 high, its top lands at position.Y - 36. It
                // is drawn flipped vertically to match the player's facing.
                carriedEnemy.Position = new Vector2(position.X + 32, position.Y + 28 - carriedEnemy.BoundingRectangle.Height);
                carriedEnemy.SpriteEffectsRef = this.spriteEffects | SpriteEffects.FlipVertically;
                carriedEnemy.Layer = 0f;
            }
            else if (grabbing && grabbedEnemy != null)
            {
                // The grabbed enemy sits 128 pixels below the origin, which is the bottom edge of
                // the bare collision box, so it hangs under the feet.
                grabbedEnemy.Position = new Vector2(position.X + 32, position.Y + 128);
                grabbedEnemy.SpriteEffectsRef = this.spriteEffects;
            }

            // The sprite sheet faces left by default, so moving right flips it. A zero X keeps the
            // last facing.
            if (Direction.X > 0.0f)
            {
                this.spriteEffects = SpriteEffects.FlipHorizontally;
            }
            else if (Direction.X < 0.0f)
            {
                this.spriteEffects = SpriteEffects.None;
            }
            // While standing on a tile or an enemy, vertical velocity is zeroed so it does not
            // build up between frames.
            if (isOnEnemy || isOnSomething)
            {
                direction = new Vector2(direction.X, 0);
            }

            // These flags are consumed by the physics pass above. Clearing them makes each frame
            // start from fresh input and fresh collision results.
            movement = 0.0f;
            isJumping = false;
            isOnEnemy = false;
            talker = null;
        }

        /// <summary>
        /// While not talking, this method handles starting dialogue, run speed, and the pickup,
        /// grab and throw toggles, then calls GetInput. While talking, the pickup input only
        /// advances the dialogue.
        /// </summary>
        public void Update(InputState input, PlayerIndex playerIndex)
        {
            if (!talking)
            {
                // The pickup input doubles as the talk input. When a Talker with dialogue is in
                // contact, the method returns before the pickup logic and GetInput run, so that
                // frame starts the conversation and nothing else.
                if (input.IsNewButtonPress(Buttons.X, playerIndex)
                    || input.IsNewButtonPress(Buttons.LeftShoulder, playerIndex) || input.IsNewKeyPress(InputState.pickupCurrentKey, playerIndex))
                {
                    if (talker != null && talker.Dialogue != null && talker.Dialogue.Length > 0)
                    {
                        talking = true;
                        currentDialogueIndex = 0;
                        return;
                    }
                }
                // Running counts X as held, the pickup key as held, and LeftShoulder only on the
                // frame it is pressed. Running also plays the current animation at double rate.
                if (input.IsButtonDown(Buttons.X, playerIndex)
                    || input.IsNewButtonPress(Buttons.LeftShoulder, playerIndex) || input.IsKeyDown(InputState.pickupCurrentKey, playerIndex))
                {

                    MoveAcceleration = highSpeed;
                    currentAnimation.AnimationMultiplier = 2.0f;
                }
                else
                {
                    MoveAcceleration = lowSpeed;
                    currentAnimation.AnimationMultiplier = 1.0f;
                }

                // One pickup press steps through three cases in order: carrying with canGrab turns
                // the carry into a grab, grabbing turns the grab back into a carry, and otherwise
                // a pickupAble enemy underfoot is picked up.
                if (input.IsNewButtonPress(Buttons.X, playerIndex) || input.IsNewButtonPress(Buttons.LeftShoulder, playerIndex)
                    || input.IsNewKeyPress(InputState.pickupCurrentKey, playerIndex))
                {
                    //CAN GRAB TOGGLING
                    if (carrying && canGrab)
                    {
                        carrying = false;
                        wasCarrying = true;
                        // The carry is released before grabEnemy runs. canGrab is known to be true
                        // in this branch, so grabEnemy sets grabbedEnemy, and the next line can
                        // read that enemy's height.
                        carriedEnemy.notifyNotPickedUp();
                        if (carriedEnemy is Enemy && ((Enemy)carriedEnemy).enemyType == EnemyType.FloorCeilingClinger && ((Enemy)carriedEnemy).enemyState == EnemyState.UpsideDown)
                        {
                            ScreenManager.audioManager.PlaySound("GravityFlip");
                        }
                        grabEnemy((Enemy)carriedEnemy);
                        // The player is lifted by the enemy's height so the enemy, now placed 128
                        // pixels below the origin, has room under the feet.
                        this.position.Y -= grabbedEnemy.BoundingRectangle.Height;
                    } //END TOGGLE CHECK
                    else if (grabbing)
                    {
                        grabbing = false;
                        grabbedEnemy.notifyNotGrabbed();
                        // The enemy is kept through standOnEnemy so pickUpEnemy can still receive
                        // it after grabbedEnemy is cleared. The player drops by its height because
                        // the enemy moves from below the feet to above the head.
                        standOnEnemy = grabbedEnemy;
                        grabbedEnemy = null;
                        resetBoundingRectangle();
                        this.position.Y += (standOnEnemy.BoundingRectangle.Height);
                        pickUpEnemy((Enemy)standOnEnemy);
                    }
                    else if ((standOnEnemy != null && !carrying) && (standOnEnemy != null && standOnEnemy is Enemy && ((Enemy)standOnEnemy).pickupAble))
                    {
                        pickUpEnemy((Enemy)standOnEnemy);
                    }
                }
                else if (input.IsNewButtonPress(Buttons.B, playerIndex) || input.IsNewButtonPress(Buttons.RightShoulder, playerIndex)
                    || input.IsNewKeyPress(InputState.grabCurrentKey, playerIndex))
                {
                    // The release input lets go of a grab, sets down an upside-down
                    // FloorCeilingClinger in place, or throws any other carried enemy.
                    if (grabbing) //IF this is holding onto an enemy
                    {
                        StopGrabbing();
                    }
                    else if (carrying)
                    {
                        //FOR ENEMIES THAT CAN BE TURNED UPSIDE DOWN
                        if (carriedEnemy is Enemy && ((Enemy)carriedEnemy).enemyType == EnemyType.FloorCeilingClinger && ((Enemy)carriedEnemy).enemyState == EnemyState.UpsideDown)
                        {
                            ReleaseCarrying();
                        }
                        else
                        {
                            ThrowEnemy();
                        }
                    }
                }
            }
            else
            {
                //IF TALKING
                //ADVANCE TEXT ONCE
                if (input.IsNewButtonPress(Buttons.X, playerIndex) || input.IsNewButtonPress(Buttons.LeftShoulder, playerIndex)
                    || input.IsNewKeyPress(InputState.pickupCurrentKey, playerIndex))
                {
                    // Each press advances one line. For a two-line dialogue, the first press moves
                    // the index from 0 to 1, and the second makes it 2, which is not below the
                    // length of 2, so the conversation ends.
                    if (talker != null && talker.Dialogue.Length > 0)
                    {
                        currentDialogueIndex++;
                    }
                    if (talker != null)
                    {
                        if (talker.Dialogue.Length <= currentDialogueIndex)
                        {
                            talker.notifyTalkedTo();
                            talking = false;
                            talker = null;
                            currentDialogueIndex = 0;
                        }
                        else if (talker.Dialogue[currentDialogueIndex] == null)
                        {
                            talker.notifyTalkedTo();
                            talking = false;
                            talker = null;
                            currentDialogueIndex = 0;
                        }
                    }
                    // talker is cleared at the end of every Update(GameTime), so if no collision
                    // set it again, the next press simply ends the talking state.
                    if (talker == null)
                    {
                        talking = false;
                    }
                }
            }
            // GetInput returns immediately while talking, so the player cannot move during a
            // conversation.
            GetInput(input, playerIndex);
        }

        public void ReleaseCarrying()
        {
            // Used for an upside-down FloorCeilingClinger. It restores normal gravity, leaves the
            // enemy UpsideDown, places the player 10 pixels below the enemy's bottom edge and
            // shrinks the box back.
            if (carriedEnemy != null && carrying)
            {
                carrying = false;
                GravityFactor = Vector2.One;
                carriedEnemy.notifyNotPickedUp();
                ((Enemy)carriedEnemy).enemyState = EnemyState.UpsideDown;
                //Correcting for slightly high releasePosition
                position = new Vector2(position.X, carriedEnemy.BoundingRectangle.Bottom + 10);
                carriedEnemy = null;
                resetBoundingRectangle();
            }
        }

        /// <summary>
        /// Only drops the references. The enlarged bounding box and any gravity change from
        /// pickUpEnemy stay in place.
        /// </summary>
        public void stopCarrying()
        {
            carriedEnemy = null;
            carrying = false;
        }

        public void ThrowEnemy()
        {
            // Nothing happens unless an enemy is actually being carried.
            if (carriedEnemy != null && carrying)
            {
                // Restores the layer that Update set to 0 while the enemy was carried.
                carriedEnemy.Layer = Global.enemyLayer;
                Vector2 throwPosition;
                int direction;
                // Facing right, shown by FlipHorizontally, throws right from the box's left edge.
                // Facing left starts 16 pixels further left. Either way the enemy starts 1.1 of
                // its own heights above the player's origin.
                if (spriteEffects == SpriteEffects.FlipHorizontally)
                {
                    direction = 1;
                    throwPosition = new Vector2(BoundingRectangle.Left, this.position.Y - carriedEnemy.BoundingRectangle.Height * 1.1f);
                }
                else
                {
                    direction = -1;
                    throwPosition = new Vector2(BoundingRectangle.Left - 16, this.position.Y - carriedEnemy.BoundingRectangle.Height * 1.1f);
                }
                //CHECK IF TILES ARE IMPASSIBLE
                if (level.GetCollision((int)throwPosition.X / Global.TileWidth, ((int)throwPosition.Y + Global.TileHeight) / Global.TileHeight) != CollisionType.Impassable
                    && level.GetCollision((int)throwPosition.X / Global.TileWidth + direction, ((int)throwPosition.Y + Global.TileHeight) / Global.TileHeight) != CollisionType.Impassable)
                {
                    // The throw only happens when the tile one row below the throw point, and its
                    // neighbour in the throw direction, are both not Impassable. If either is, the
                    // player keeps carrying.
                    carrying = false;
                    carriedEnemy.Position = throwPosition;
                    // Any negative Movement is made positive in both directions, so the thrown
                    // enemy always starts with non-negative Movement and the chosen path sets the
                    // actual direction.
                    if (direction == -1)
                    {
                        if (carriedEnemy.Movement < 0f)
                        {
                            carriedEnemy.Movement *= -1.0f;
                        }
                        // this.direction is the player's velocity, because the local int named
                        // direction shadows the field. Standing still gives the normal throw path
                        // and moving gives the hard one.
                        if (this.direction.X == 0)
                        {
                            carriedEnemy.PathMove = ((Enemy)carriedEnemy).ThrowLeft;
                        }
                        else
                        {
                            carriedEnemy.PathMove = ((Enemy)carriedEnemy).ThrowLeftHard;
                        }
                    }
                    else
                    {
                        if (carriedEnemy.Movement < 0f)
                        {
                            carriedEnemy.Movement *= -1.0f;
                        }
                        if (this.direction.X == 0)
                        {
                            carriedEnemy.PathMove = ((Enemy)carriedEnemy).ThrowRight;
                        }
                        else
                        {
                            carriedEnemy.PathMove = ((Enemy)carriedEnemy).ThrowRightHard;
                        }
                    }
                    carriedEnemy.notifyThrown();
                    carriedEnemy = null;
                    // The box shrinks back only after a successful throw.
                    resetBoundingRectangle();
                    ScreenManager.audioManager.PlaySound("ThrowingNew");
                }
            }
        }
        public void StopGrabbing()
        {
            if (grabbedEnemy != null && grabbing)
            {
                // A grab released on the ground just drops the enemy. Released in mid-air, the
                // enemy is marked Thrown and the player springs off it.
                grabbing = false;
                if (isOnSomething == false)
                {
                    ((Enemy)grabbedEnemy).enemyState = EnemyState.Thrown;
                    // isOnEnemy, wasJumping false, isJumping true and jumpTime 0 together satisfy
                    // DoJump's launch condition, so bounceUp produces a fresh jump.
                    isOnEnemy = true;
                    wasJumping = false;
                    isJumping = true;
                    jumpTime = 0;
                    standOnEnemy = grabbedEnemy;
                    // The GameTime reports 16 ms elapsed, so DoJump advances jumpTime by one frame
                    // at about 60 updates per second.
                    bounceUp(new GameTime(new TimeSpan(), new TimeSpan(0, 0, 0, 0, 16)));
                }
                grabbedEnemy.notifyNotGrabbed();
                grabbedEnemy = null;
                resetBoundingRectangle();
            }
        }

        public void pickUpEnemy(Enemy enemy)
        {
            // Width scales with the enemy's Scale.X, cut to an int. A scale of 2 gives 96, and 1.5
            // gives 48.
            int width = WIDTH_CONSTANT * (int)enemy.Scale.X;
            int left = LEFT_CONSTANT;

            // The box grows upward to cover the enemy overhead while its bottom stays at 128. For
            // an enemy 64 high, height is 168 and top is -40.
            int height = 104 + enemy.BoundingRectangle.Height;
            int top = 128 - height;
            //Defining local bounds
            localBounds = new Rectangle(left, top, width, height);
            BoundingRectangle = new Rectangle(left, top, width, height);

            // Picking up clears the stand and grab references, so only carriedEnemy refers to the
            // enemy afterwards.
            isOnEnemy = false;
            enemy.notifyPickUp();
            carrying = true;
            wasCarrying = false;
            carriedEnemy = enemy;
            standOnEnemy = null;
            grabbedEnemy = null;
            // A FloorCeilingClinger flips to UpsideDown, and both it and the player get inverted
            // gravity, which Update keeps in force while it is carried.
            if (enemy.enemyType == EnemyType.FloorCeilingClinger)
            {
                enemy.enemyState = EnemyState.UpsideDown;
                enemy.GravityFactor = new Vector2(1.0f, -1.0f);
                GravityFactor = new Vector2(1.0f, -1.0f);
                ScreenManager.audioManager.PlaySound("GravityFlip");
            }
            else
            {
                ScreenManager.audioManager.PlaySound("Pickup2", .8f);
            }
        }

        public void resetBoundingRectangle()
        {
            // The bare box is 48 wide and 104 tall at (44, 24) in local space, so its bottom sits
            // at 128.
            int width = WIDTH_CONSTANT;
            int left = LEFT_CONSTANT;
            int height = 104;
            int top = 128 - height;
            //Defining local bounds
            localBounds = new Rectangle(left, top, width, height);
            BoundingRectangle = new Rectangle(left, top, width, height);
        }

        public void grabEnemy(Enemy enemy)
        {
            // Does nothing unless canGrab is set.
            if (canGrab)
            {
                int width = WIDTH_CONSTANT * (int)enemy.Scale.X;
                int left = LEFT_CONSTANT;

                // The box keeps its top at 128 - 89 = 39 and extends downward by the enemy's
                // height. For an enemy 64 high, height is 153 and the bottom is at 192, covering
                // the enemy hung at 128.
                int height = 89 + enemy.BoundingRectangle.Height;
                int top = 128 - height + enemy.BoundingRectangle.Height;
                //Defining local bounds
                localBounds = new Rectangle(left, top, width, height);
                BoundingRectangle = new Rectangle(left, top, width, height);
                enemy.notifyGrabbed();
                grabbing = true;
                grabbedEnemy = enemy;
                standOnEnemy = null;
                carriedEnemy = null;

                //CANCELING GRAVITY
                GravityFactor = Vector2.One;
                // Gravity is set to normal for both the player and the enemy, which undoes the
                // inversion from carrying a FloorCeilingClinger.
                enemy.GravityFactor = Vector2.One;

                // An upside-down enemy is turned back to Normal when grabbed.
                if (enemy.enemyState == EnemyState.UpsideDown)
                {
                    enemy.enemyState = EnemyState.Normal;
                }
            }
        }

        //USED TO HELP SHRINK TO GROW and other enemy transitions
        public void catchEnemy(Enemy enemy)
        {

            // Unlike pickUpEnemy, this resets the enemy's paths, keeps the bare width, plays no
            // sound, changes no gravity and leaves standOnEnemy and grabbedEnemy as they were. The
            // box grows upward by the enemy's height in the same way.
            enemy.ResetPaths();
            int width = WIDTH_CONSTANT;
            int left = LEFT_CONSTANT;

            int height = 104 + enemy.BoundingRectangle.Height;
            int top = 128 - height;
            //Defining local bounds
            localBounds = new Rectangle(left, top, width, height);
            BoundingRectangle = new Rectangle(left, top, width, height);

            enemy.notifyPickUp();
            carrying = true;
            carriedEnemy = enemy;
        }

        /// <summary>
        /// Reads the current pad and keyboard state and sets movement, moving, climbing direction
        /// and isJumping, and may change stage through a door. A jump is requested by a new A
        /// press, by the jump key held, or by A held while the previous DoJump call was jumping, so
        /// holding A extends a jump but cannot start a new one.
        /// </summary>
        private void GetInput(InputState input, PlayerIndex playerIndex)
        {
            if (talking)
            {
                return;
            }
            // Get analog horizontal movement.
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];
            KeyboardState keyboardState = input.CurrentKeyboardStates[(int)playerIndex];
            // Analog input under half deflection is treated as zero. For example, a stick X of 0.3
            // gives no movement, while 0.7 gives 0.7.
            movement = gamePadState.ThumbSticks.Left.X * MoveStickScale;
            if (Math.Abs(movement) < 0.5f)
                movement = 0;
            //DOORS
            if (!carrying && !grabbing && WithinDoor
                && (keyboardState.IsKeyDown(InputState.moveUpKey)
                                || gamePadState.IsButtonDown(Buttons.DPadUp)
                                || gamePadState.IsButtonDown(Buttons.LeftThumbstickUp)))
            {
                //MAKE CHANGES TO LEVEL STAGES AS DOORS ARE OPENED
                string nextLevel = LevelTransitionManager.getNextStage(this.position, level.StageName);
                // An empty string from getNextStage means this door leads nowhere. Any other value
                // plays the door sound even when none of the stage pairs below match.
                string currentStage = level.StageName;
                if (nextLevel != "")
                {
                    ScreenManager.audioManager.PlaySound("DoorOpeningNew");
                    //LEVEL ONE GROUND FLOOR STAGE ONE TO STAGE TWO
                    if (nextLevel == "Level1Update1.TXT")
                    {
                        // The first pair only checks the destination, so it applies from any
                        // current stage. Every other pair needs an exact current stage and
                        // destination, and each one places the player with getPlayerPosition and
                        // then switches the stage.
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//LEVEL ONE GROUND FLOOR TO TOWER ENTRANCE
                    else if (currentStage == "Level1Update1.TXT" && nextLevel == "Level1Tower.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//TOWER ENTRANCE TO OUTSIDE
                    else if (currentStage == "Level1Tower.TXT" && nextLevel == "Level1Outside.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//OUTSIDE TO EXIT OPENING
                    else if (currentStage == "Level1Outside.TXT" && nextLevel == "Level1TowerTop.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//TOWER TOP TO SECRET ROOM
                    else if (currentStage == "Level1TowerTop.TXT" && nextLevel == "Level1TowerTopSecret.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//SECRET ROOM TO SHAKING OUTSIDE
                    else if (currentStage == "Level1TowerTopSecret.TXT" && nextLevel == "Level1OutsideShaking.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//EVENT TWO OUTSIDE TO EVENT2
                    else if (currentStage == "Level1OutsideShaking.TXT" && nextLevel == "Level1TowerShaking.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//EVENT TWO SHAKE TO EVENT2
                    else if (currentStage == "Level1TowerShaking.TXT" && nextLevel == "Level1TowerBottom.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level1TowerBottom.TXT" && nextLevel == "Level1TowerBottom2.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//TO BOSS ROOM
                    else if (currentStage == "Level1TowerBottom2.TXT" && nextLevel == "Level1BottomBossRoom.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }//FROM BOSS ROOM
                    else if (currentStage == "Level1BottomBossRoom.TXT" && nextLevel == "Level1TowerTopSecret2.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level1TowerTopSecret2.TXT" && nextLevel == "Level1ThroneRoom1.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level2Part6.TXT" && nextLevel == "Level2Secret.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level2Secret.TXT" && nextLevel == "Level2ThroneRoom1.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }


                    else if (currentStage == "Level3Secret.TXT" && nextLevel == "Level3ThroneRoom1.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }

                    // FOR COMBINED ENDGAME
                    else if (currentStage == "Level2ThroneRoom1.TXT" && nextLevel == "Level3Part1.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level3ThroneRoom1.TXT" && nextLevel == "Level4Part1.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level3Part7.TXT" && nextLevel == "Level3Secret.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }



                    else if (currentStage == "Level4Part1.TXT" && nextLevel == "Level4Part2.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level4Part2.TXT" && nextLevel == "Level4Part3.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level4Part3.TXT" && nextLevel == "Level4Part4.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level4Part4.TXT" && nextLevel == "Level4Part5.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (currentStage == "Level4Part5.TXT" && nextLevel == "Level4Part6.TXT")
                    {
                        level.Player.Position = LevelTransitionManager.getPlayerPosition("", nextLevel);
                        level.setStage(nextLevel);
                    }
                    else if (nextLevel == "EndTheGame")
                    {
                        // This destination changes no position and calls no setStage. It only sets
                        // the stage name.
                        level.StageName = "EndTheGame";
                    }
                }
            }

            //LADDERS
            else if (!carrying && !grabbing && WithinLadder
                && (keyboardState.IsKeyDown(InputState.moveUpKey)
                                || gamePadState.IsButtonDown(Buttons.DPadUp)
                                || gamePadState.IsButtonDown(Buttons.LeftThumbstickUp)))
            {
                // The door check comes first in this chain, so pressing up inside both a door and
                // a ladder uses the door. Up sets a vertical direction of -200 and down sets +200.
                climbing = true;
                direction = new Vector2(direction.X, -200);
            }
            else if (!carrying && !grabbing && WithinLadder
                && (keyboardState.IsKeyDown(InputState.moveDownKey)
                                || gamePadState.IsButtonDown(Buttons.DPadDown)
                                || gamePadState.IsButtonDown(Buttons.LeftThumbstickDown)))
            {
                climbing = true;
                direction = new Vector2(direction.X, 200);
            }
            else if (!carrying && !grabbing && WithinLadder && climbing)
            {
                // With no vertical input while climbing, vertical motion stops, which also selects
                // the still-climbing animation in Update.
                direction = new Vector2(direction.X, 0);
            }

            // If any digital horizontal movement input is found, override the analog movement.
            if (gamePadState.IsButtonDown(Buttons.DPadLeft) ||
                InputState.CircleToSquare(gamePadState.ThumbSticks.Left).X < -0.5
                || keyboardState.IsKeyDown(InputState.moveLeftKey))
            {
                // Digital input, or the stick mapped to a square past 0.5, overrides the analog
                // value with a full -1 or 1.
                movement = -1.0f;
                moving = true;
            }
            else if (gamePadState.IsButtonDown(Buttons.DPadRight) ||
                     InputState.CircleToSquare(gamePadState.ThumbSticks.Left).X > 0.5
                     || keyboardState.IsKeyDown(InputState.moveRightKey))
            {
                movement = 1.0f;
                moving = true;
            }
            else
            {
                moving = false;
                // isOnEnemy is as last set by OnCollisionRedux. With no horizontal input, the
                // player copies a moving enemy's movement, acceleration and X direction, so they
                // ride along with it.
                if (isOnEnemy)
                {
                    // A stunned or frozen enemy is not ridden. The player keeps whatever movement
                    // was already set.
                    if (standOnEnemy != null && standOnEnemy is Enemy && ((Enemy)standOnEnemy).enemyState != EnemyState.Stunned
                        && ((Enemy)standOnEnemy).enemyState != EnemyState.Frozen_In_Time && ((Enemy)standOnEnemy).enemyState != EnemyState.Frozen)
                    {
                        movement = standOnEnemy.Movement;
                        MoveAcceleration = standOnEnemy.MoveAcceleration;
                        direction = new Vector2(standOnEnemy.Direction.X, direction.Y);
                    }
                }
                else
                {
                    // Off an enemy, releasing the direction stops horizontal motion at once
                    // instead of letting it slide.
                    movement = 0;
                    direction = new Vector2(0, direction.Y);
                }

            }

            // Check if the player wants to jump.
            isJumping = input.IsNewButtonPress(Buttons.A, playerIndex) || keyboardState.IsKeyDown(InputState.jumpCurrentKey) ||
                        (gamePadState.IsButtonDown(Buttons.A) && wasJumping);
        }

        /// <summary>
        /// Resolves one enemy contact. Bullets, hearts, talkers and droppers get special handling
        /// first. Solid enemies are then resolved on the shallower axis, with a 15 pixel bias
        /// toward vertical resolution, and the outcome depends on whether the player is landing or
        /// hitting its head, and on whether it is carrying, grabbing or empty-handed. Several
        /// branches remove the enemy from level.enemies and return early.
        /// </summary>
        public void OnCollisionRedux(Enemy collidedWith, GameTime gameTime)
        {
            // bounds is refreshed after each push so the final previousBottom matches where the
            // player ended up.
            Rectangle bounds = BoundingRectangle;

            // Thrown enemies, other than bullets, pass through the player.
            if (collidedWith.enemyState == EnemyState.Thrown && collidedWith.enemyType != EnemyType.Bullet)
            {
                return;
            }
            if (collidedWith.enemyType == EnemyType.Bullet)
            {
                collidedWith.Visible = false;
                // A bullet is always hidden and removed. It only costs hearts when the player is
                // not invincible and its damage is positive.
                if (playerState != PlayerState.Invincible && collidedWith.damage > 0)
                {
                    numberOfHearts -= collidedWith.damage;
                    playerState = PlayerState.Invincible;
                    ScreenManager.audioManager.PlaySound("DamageNew");
                }
                level.removeEnemyFromEnemies(collidedWith);
                return;
            }
            // Bits and Invisible_Flipper enemies are ignored entirely.
            if (collidedWith.enemyType == EnemyType.Bits || collidedWith.enemyType == EnemyType.Invisible_Flipper)
            {
                return;
            }
            //DEALING WITH SPECIAL ENEMIES
            if (collidedWith.enemyType == EnemyType.Dropper)
            {
                // Touching a Dropper sets its gravity to normal downward.
                collidedWith.GravityFactor = new Vector2(1, 1);
            }
            else if (collidedWith.enemyType == EnemyType.Talker)
            {
                // A Talker is registered for dialogue and then still goes through the
                // solid-collision handling below.
                talker = collidedWith;
            }
            else if (collidedWith.enemyType == EnemyType.Heart)
            {
                level.removeEnemyFromEnemies(collidedWith);
                // A negative amount heals one heart, and takeDamage only does so while hearts are
                // below 3.
                this.takeDamage(-1);
                ScreenManager.audioManager.PlaySound("Heart");
                return;
            }        
            CollisionType collisionType = collidedWith.collisionType;
            if (collisionType != CollisionType.Passable)
            {
                // The enemy the player holds is part of the player's box, so contact with it is
                // ignored.
                if (collidedWith == grabbedEnemy || collidedWith == carriedEnemy)
                {//if this is the grabbed enemy the collision does not count
                }
                else
                {
                    Rectangle collidedWithBounds = collidedWith.BoundingRectangle;
                    // A zero depth is treated as no overlap. The sign of each component is the
                    // direction that pushes the player out of the enemy.
                    Vector2 depth = bounds.GetIntersectionDepth(collidedWithBounds);
                    if (depth != Vector2.Zero)
                    {
                        collidedWith.touchingPlayer = true;
                        float absDepthX = Math.Abs(depth.X);

                        float absDepthY = Math.Abs(depth.Y);
                        isOnEnemy = false;
                        // The bias means vertical resolution is used whenever absDepthY <
                        // absDepthX + 15. For example, depths of 10 across and 20 down still count
                        // as vertical. Drillable and Spike enemies get no bias.
                        int breatheRoom = 15;
                        int breatheFactor = 12;
                        if (collidedWith.enemyType == EnemyType.Drillable || collidedWith.enemyType == EnemyType.Spike)
                        {
                            breatheRoom = 0;
                            breatheFactor = 0;
                        }
                        if (absDepthY < absDepthX + breatheRoom || collisionType == CollisionType.Platform)
                        {
                            //BREATHE FACTOR
                            absDepthX += breatheFactor;
                            // The player's bottom was at or above the enemy's top last frame, so
                            // this is a landing.
                            if (previousBottom <= collidedWithBounds.Top)
                            {
                                isOnEnemy = true;
                            }
                            else if (previousTop <= collidedWithBounds.Bottom && previousTop >= collidedWithBounds.Top)
                            {
                        
                                //*************LEVEL 4 BOSS PART 2 UPDATE*************IF YOU BUMP YOUR HEAD INTO A SPIKE THEN BREAK IT*******************
                                if (carriedEnemy == null && collidedWith.enemyType == EnemyType.SpikeFallingBreakable)
                                {
                                    // A falling breakable spike hit from below with empty hands
                                    // costs one heart and breaks into two pieces. The pieces spawn
                                    // one tile row above the player, in the player's tile column
                                    // and the next one.
                                    this.takeDamage(1);
                                    level.removeEnemyFromEnemies(collidedWith);
                                    Enemy bit = level.entityFactory.getAvailableEnemy(new Vector2(position.X / Global.TileWidth, position.Y / Global.TileHeight - 1), "BrokenSpike1", level);
                                    bit.Texture = level.boss1Texture;
                                    Enemy bit2 = level.entityFactory.getAvailableEnemy(new Vector2(position.X / Global.TileWidth + 1, position.Y / Global.TileHeight - 1), "BrokenSpike2", level);
                                    bit2.Texture = level.boss1Texture;
                                }
                                // Jumper enemies hurt the player on a head bump and rebound.
                                if (collidedWith.enemyMoveType == EnemyMoveType.Jumper)
                                {
                                    this.takeDamage(1);
                                    //DEFINE CERTAIN ENEMIES AS JUMPERS AND ALL OTHERS DO NOT WORK
                                    collidedWith.Rebound();
                                }
                                if (carrying)
                                {

                                    //IF CARRYING AN ENEMY MOVE COLLIDED UP
                                    if (collidedWith.enemyType != EnemyType.Fire && collidedWith.enemyType != EnemyType.Fireball_Left
                                        && collidedWith.enemyType != EnemyType.Fireball_Right
                                        && collidedWith.enemyType != EnemyType.Boss
                                        && collidedWith.enemyType != EnemyType.Spike)
                                    {
                                        // While carrying, the enemy bumped from below is pushed up
                                        // out of the overlap. Fire, fireballs, the boss and spikes
                                        // stay where they are.
                                        collidedWith.Position = new Vector2(collidedWith.Position.X,
                                            collidedWith.Position.Y - depth.Y);
                                    }
                                    //Deal with breakable enemies in multifunctional way
                                    if (collidedWith.enemyType == EnemyType.Drillable
                                        && carriedEnemy != null && carriedEnemy is Enemy && ((Enemy)carriedEnemy).enemyType == EnemyType.Drill)
                                    {
                                        // A carried Drill breaks a Drillable enemy. The player's
                                        // upward motion stops, two pieces spawn with left and
                                        // right break paths, the enemy's slot in level.enemies is
                                        // nulled, and the method returns without the landing
                                        // logic.
                                        ScreenManager.audioManager.PlaySound("RockBreak", .3f);
                                        direction = new Vector2(direction.X, 0);
                                        DoJump(direction.Y, gameTime);
                                        Enemy leftBit = level.entityFactory.getAvailableEnemy(collidedWith.Position / Global.TileWidth, "180", level);
                                        Enemy rightBit = level.entityFactory.getAvailableEnemy(collidedWith.Position / Global.TileWidth, "180", level);
                                        leftBit.PathMove = leftBit.LeftBreakPath;
                                        rightBit.PathMove = rightBit.RightBreakPath;
                                        for (int i = 0; i < level.enemies.Length; i++)
                                        {

                                            if (level.enemies[i] == collidedWith)
                                            {
                                                level.enemies[i] = null;
                                                collidedWith = null;
                                                return;
                                            }
                                        }
                                    }
                                    //--------------- FREEZING THE FIRE ------------------------///////
                                    if ((collidedWith.enemyType == EnemyType.Fire || collidedWith.enemyType == EnemyType.Fireball_Left || collidedWith.enemyType == EnemyType.Fireball_Right
                                        || collidedWith.enemyType == EnemyType.BossFireBallLeft || collidedWith.enemyType == EnemyType.BossFireBallRight || collidedWith.enemyType == EnemyType.Jumpy_Spike_Guy)
                                        && carriedEnemy != null && carriedEnemy is Enemy && ((Enemy)carriedEnemy).enemyType == EnemyType.Freezer)
                                    {
                                        // A carried Freezer freezes fire, fireballs, boss
                                        // fireballs and Jumpy_Spike_Guy instead of taking damage
                                        // from them.
                                        level.freezeEnemy(collidedWith);
                                    }
                                    else if (collidedWith.enemyState != EnemyState.Frozen && (collidedWith.enemyType == EnemyType.Fire || collidedWith.enemyType == EnemyType.Fireball_Left || collidedWith.enemyType == EnemyType.Fireball_Right))
                                    {
                                        // Unfrozen fire hurts only if it touches the player's own
                                        // body rather than the carried enemy. Fireballs are
                                        // removed whether or not they hurt.
                                        if (reallyIntersectsPlayer(collidedWith))
                                        {
                                            this.takeDamage(1);
                                            if (collidedWith.enemyType != EnemyType.Fire && collidedWith.enemyType != EnemyType.Fireball_Left
                                                && collidedWith.enemyType != EnemyType.Fireball_Right
                                                && collidedWith.enemyState != EnemyState.Frozen)
                                            {
                                                collidedWith.Rebound();
                                            }
                                        }
                                        if (collidedWith.enemyType == EnemyType.Fireball_Left || collidedWith.enemyType == EnemyType.Fireball_Right || collidedWith.enemyType == EnemyType.SpikeFallingBreakableBits)
                                        {
                                            level.removeEnemyFromEnemies(collidedWith);
                                        }

                                    }

                                }
                                else if (grabbing)
                                {
                                    // While grabbing, a head bump hurts by the enemy's damage
                                    // value, but only when the enemy reaches the player's body
                                    // above the grabbed enemy.
                                    if (reallyIntersectsPlayer(collidedWith))
                                    {
                                        this.takeDamage(collidedWith.damage);
                                        if (collidedWith.enemyType != EnemyType.Fire && collidedWith.enemyType != EnemyType.Fireball_Left
                                             && collidedWith.enemyType != EnemyType.Fireball_Right
                                             && collidedWith.enemyState != EnemyState.Frozen)
                                        {
                                            collidedWith.Rebound();
                                        }
                                    }
                                }
                                else
                                {
                                    //IF THIS IS NO CARRIED THEN VIOLENT COLLISION DOES NOT MATTER
                                    //Automatically pick up enemies
                                    if (collidedWith.pickupAble && (collidedWith.grabable))
                                    {
                                        // With empty hands, an enemy that is both pickupAble and
                                        // grabable is caught by bumping it from below. A
                                        // FloorCeilingClinger also inverts the player's gravity.
                                        // The method returns at once.
                                        this.catchEnemy(collidedWith);
                                        if (collidedWith.enemyType == EnemyType.FloorCeilingClinger)
                                        {
                                            this.GravityFactor = new Vector2(1f, -1f);
                                        }
                                        return;
                                    }
                                    if (collidedWith.enemyState != EnemyState.Frozen)
                                    {
                                        // Fire and fireballs are pushed up out of the overlap and
                                        // the boss rebounds, and each of these costs the player
                                        // its damage value.
                                        if (collidedWith.enemyType == EnemyType.Fire || collidedWith.enemyType == EnemyType.Fireball_Left || collidedWith.enemyType == EnemyType.Fireball_Right || collidedWith.enemyType == EnemyType.Boss)
                                        {
                                            if (reallyIntersectsPlayer(collidedWith))
                                            {
                                                if (collidedWith.enemyType != EnemyType.Fire && collidedWith.enemyType != EnemyType.Fireball_Left && collidedWith.enemyType != EnemyType.Fireball_Right)
                                                {
                                                    collidedWith.Rebound();
                                                }
                                                else
                                                {
                                                    collidedWith.Position = new Vector2(collidedWith.Position.X,
                                                collidedWith.Position.Y - depth.Y); 
                                                }
                                                this.takeDamage(collidedWith.damage);
                                            }
                                            if (collidedWith.enemyType == EnemyType.Fireball_Left || collidedWith.enemyType == EnemyType.Fireball_Right)
                                            {
                                                level.removeEnemyFromEnemies(collidedWith);
                                            }
                                        }
                                    }
                                    // Any other enemy with non-zero gravity is pushed up out of
                                    // the player's head.
                                    if (collidedWith.GravityFactor != Vector2.Zero
                                        && collidedWith.enemyType != EnemyType.Fire && collidedWith.enemyType != EnemyType.Fireball_Left && collidedWith.enemyType != EnemyType.Fireball_Right && collidedWith.enemyType != EnemyType.Boss) //Level 4
                                    {
                                        collidedWith.Position = new Vector2(collidedWith.Position.X,
                                  collidedWith.Position.Y - depth.Y);
                                    }
                                }
                            }
                            else
                            {
                                isOnEnemy = false;
                            }
                            // The player is pushed out vertically for Impassable and Platform
                            // enemies even on a head bump, and for any landing. isOnEnemy is set
                            // in all of these cases.
                            if (collisionType == CollisionType.Impassable || collisionType == CollisionType.Platform || isOnEnemy)
                            {
                                isOnEnemy = true;
                                //IF HE HITS HIS HEAD HIS Y GOES HIGH
                                this.Position = new Vector2(this.Position.X,
                                       this.Position.Y + depth.Y);
                                // The held enemy is moved by the same depth so it stays attached
                                // to the player.
                                if (carrying)
                                {
                                    carriedEnemy.Position = new Vector2(carriedEnemy.Position.X,
                                        carriedEnemy.Position.Y + depth.Y);
                                }
                                else if (grabbing)
                                {
                                    grabbedEnemy.Position = new Vector2(grabbedEnemy.Position.X,
                                        grabbedEnemy.Position.Y + depth.Y);
                                }

                                bounds = BoundingRectangle;
                                // The first enemy landed on in a frame stays the pickup candidate,
                                // because Update only clears standOnEnemy on frames without enemy
                                // contact.
                                if (standOnEnemy == null)
                                {
                                    standOnEnemy = collidedWith;
                                }
                                //BOUNCY ENEMY
                                if (depth.Y < 0 && grabbedEnemy != null && grabbedEnemy is Enemy && grabbing)
                                {
                                    // A negative depth means the player was pushed up, that is, it
                                    // landed while grabbing. The grabbed enemy hits the enemy
                                    // below, and the player bounces unless that enemy is frozen.
                                    collidedWith.OnCollision((Enemy)grabbedEnemy);

                                    // When the enemy below is enlarged and the grabbed one is a
                                    // Shrinker_Grower, the player is lifted an extra 64 pixels.
                                    if (collidedWith.Scale.X > 1 && ((Enemy)grabbedEnemy).enemyType == EnemyType.Shrinker_Grower)
                                    {
                                        position = new Vector2(position.X, position.Y - 64);
                                    }
                                    if (collidedWith.enemyState != EnemyState.Frozen)
                                    {
                                        bounceUp(gameTime);
                                    }

                                }
                            }

                            // Spikes, fire, fireballs and Jumpy_Spike_Guy hurt on vertical contact
                            // unless they are frozen, frozen in time or stunned, or the stage is
                            // Level4Part7.TXT. They must also touch the player's own body.
                            if (collidedWith.enemyState != EnemyState.Frozen 
                                && collidedWith.enemyState != EnemyState.Frozen_In_Time 
                                && collidedWith.enemyState != EnemyState.Stunned 
                                && level.StageName != "Level4Part7.TXT"
                                && (collidedWith.enemyType == EnemyType.Spike || collidedWith.enemyType == EnemyType.Fire || collidedWith.enemyType == EnemyType.Fireball_Left
                                || collidedWith.enemyType == EnemyType.Fireball_Right || collidedWith.enemyType == EnemyType.Jumpy_Spike_Guy)&& reallyIntersectsPlayer(collidedWith))
                            {
                                processDamage(collidedWith);
                            }
                        }
                        else if (absDepthY > absDepthX)
                        {
                            // The player is pushed out sideways. A Gravity_Womp_Left or Right
                            // enemy is also pushed the opposite way, but only if it is neither
                            // pickupAble nor grabable.
                            Position = new Vector2(Position.X + depth.X, Position.Y);
                            //Does not move spike up1
                            if (!collidedWith.pickupAble && !collidedWith.grabable && collidedWith.enemyType != EnemyType.Gravity_Womp_Down && collidedWith.enemyType != EnemyType.Gravity_Womp_Up)
                            {
                                if (collidedWith.enemyType == EnemyType.Gravity_Womp_Left || collidedWith.enemyType == EnemyType.Gravity_Womp_Right)
                                {
                                    collidedWith.Position = new Vector2(collidedWith.Position.X - depth.X,
                                    collidedWith.Position.Y);
                                }
                            }
                            bounds = BoundingRectangle;
                            // A side hit on the player's body takes damage and is resolved by
                            // resolveCollision. A side hit only on the held enemy reverses the
                            // enemy's movement.
                            if (reallyIntersectsPlayer(collidedWith))
                            {
                                processDamage(collidedWith);
                                BoundingRectangle.resolveCollision(collidedWith);
                            }
                            else
                            {
                                collidedWith.Movement *= -1.0f;
                            }
                            //HERE COLLIDING WITH FIREBALL IF NOT FROZEN REMOVE IT
                            if (collidedWith.enemyState != EnemyState.Frozen && (collidedWith.enemyType == EnemyType.Fireball_Left || collidedWith.enemyType == EnemyType.Fireball_Right))
                            {
                                // An unfrozen fireball is removed after any side contact.
                                level.removeEnemyFromEnemies(collidedWith);
                                
                            }
                        }
                        else if (collisionType == CollisionType.Impassable)
                        {
                            // Reached only when both depths are equal, which can only happen for
                            // Drillable and Spike enemies, whose bias is zero. Impassable ones
                            // push the player sideways.
                            Position = new Vector2(Position.X + depth.X, Position.Y);
                            bounds = BoundingRectangle;
                        }
                    }
                }
            }
            if (isOnEnemy && collidedWith.collisionType != CollisionType.Passable && !carrying && !grabbing && collidedWith.enemyState != EnemyState.Frozen)
            {
                // While standing empty-handed on a solid, unfrozen enemy, the player takes on its
                // horizontal direction.
                direction.X = collidedWith.Direction.X;
            }
            // Stored so the next collision check can tell whether the player was above an enemy's
            // top before overlapping it.
            previousBottom = bounds.Bottom;
        }

        //BOUNCE WHEN ROPED INTO AN ENEMY KNOCK YOU UP
        private void bounceUp(GameTime gameTime)
        {
            // The launch strength is raised by a quarter for a single DoJump call and then
            // restored. For example, -5200 becomes -6500 and returns to -5200. wasJumping false
            // and isJumping true make DoJump treat this as a new jump.
            JumpLaunchDirection *= 1.25f;
            wasJumping = false;
            isJumping = true;
            direction = new Vector2(direction.X, DoJump(JumpLaunchDirection, gameTime));
            JumpLaunchDirection /= 1.25f;
        }

        /// <summary>
        /// Tests whether the held enemy's box touches the given rectangle. The carried enemy is
        /// checked before the grabbed one, and the result is false when nothing is held.
        /// </summary>
        public bool reallyIntersectsGrabbedCarriedEnemy(Rectangle collidedWith)
        {
            bool intersects = false;
            Rectangle firstRect;
            if (carriedEnemy == null && grabbedEnemy == null)
            {
                return false;
            }
            else if (carriedEnemy != null)
            {
                firstRect = carriedEnemy.BoundingRectangle;
                return firstRect.Intersects(collidedWith);
            }
            else if (grabbedEnemy != null)
            {
                return grabbedEnemy.BoundingRectangle.Intersects(collidedWith);
            }
            return intersects;
        }

        /// <summary>
        /// Decides whether an enemy touches the player's own body rather than the enemy being held.
        /// With nothing held it always returns true. Otherwise it removes 64 pixels of the enlarged
        /// box on the held enemy's side and compares only one vertical edge.
        /// </summary>
        public bool reallyIntersectsPlayer(Enemy collidedWith)
        {
            bool intersects = false;
            if (carriedEnemy == null && grabbedEnemy == null)
            {
                return true;
            }
            else
            {
                Rectangle enemyPlayer = Rectangle.Empty;
                if (carriedEnemy != null)
                {
                    // While carrying, the top 64 pixels are removed. For an enemy 64 high, the box
                    // top of -40 becomes 24, which is the bare box's top.
                    enemyPlayer = new Rectangle(BoundingRectangle.X, BoundingRectangle.Y + 64, BoundingRectangle.Width, BoundingRectangle.Height - 64);
                    //Collision with enemy below then top of player must be less than top of enemy
                    if (collidedWith.Position.Y < this.position.Y)
                    {
                        // When the enemy's origin is higher on screen than the player's, the
                        // trimmed top must reach up to the enemy's bottom. Otherwise the trimmed
                        // bottom must reach down to the enemy's top.
                        intersects = enemyPlayer.Top <= collidedWith.BoundingRectangle.Bottom;
                    }
                    else //Collision with enemy abovem bottom of player must be above the top of enemy
                    {
                        intersects = enemyPlayer.Bottom >= collidedWith.BoundingRectangle.Top;
                    }
                }
                else if (grabbedEnemy != null)
                {
                    // While grabbing, the bottom 64 pixels are removed. For an enemy 64 high, the
                    // box from 39 to 192 is trimmed to end at 128, the bare box's bottom.
                    enemyPlayer = new Rectangle(BoundingRectangle.X, BoundingRectangle.Y, BoundingRectangle.Width, BoundingRectangle.Height - 64);
                    if (collidedWith.Position.Y < this.position.Y)
                    {
                        intersects = enemyPlayer.Top <= collidedWith.BoundingRectangle.Bottom;
                    }
                    else //Collision with enemy abovem bottom of player must be above the top of enemy
                    {
                        // In the grabbing case this comparison is strict, so an edge that exactly
                        // meets the enemy's top does not count.
                        intersects = enemyPlayer.Bottom > collidedWith.BoundingRectangle.Top;
                    }
                }
            }
            return intersects;
        }

        private void processDamage(Enemy collidedWith)
        {
            // Hits are ignored while invincible, from enemies with no positive damage, and from
            // enemies frozen in time or stunned. A counted hit reverses the enemy, costs its
            // damage value and starts invincibility.
            if (playerState != PlayerState.Invincible && collidedWith.damage > 0 && collidedWith.enemyState != EnemyState.Frozen_In_Time && collidedWith.enemyState != EnemyState.Stunned)
            {
                collidedWith.Movement *= -1.0f;
                numberOfHearts -= collidedWith.damage;
                playerState = PlayerState.Invincible;
                ScreenManager.audioManager.PlaySound("DamageNew");
            }
        }

        /// <summary>
        /// Positive amounts are damage, negative amounts are healing and zero does nothing. Only
        /// damage is blocked by invincibility.
        /// </summary>
        private void takeDamage(int amount)
        {
            //PLAYER CANNOT TAKE ANY DAMAGE
            if (amount == 0)
            {
                return;
            }
            //HERE THE ARGUMENT ENTERED TO PLAYER ENTITY IS NEGATIVE THUS INCREASING THE NUMBER OF HEARS
            if (amount < 0)
            {
                //IF THE CURRENT NUMBER OF HEARS IS LESS THAN 3 THEN INCREASE BY ONE
                if (numberOfHearts < 3)
                {
                    // Subtracting a negative amount adds it. With 2 hearts, -1 gives 3. The cap is
                    // only checked before adding.
                    numberOfHearts -= amount;
                }
            }
            //OTHERWISE IF THE AMOUNT DETERMINE DAMAGE TO THE PLAYER
            else if (playerState != PlayerState.Invincible)
            {
                // Damage here also starts the 3-second invincibility window and plays the hit
                // sound.
                numberOfHearts -= amount;
                playerState = PlayerState.Invincible;
                ScreenManager.audioManager.PlaySound("DamageNew");
            }
        }

        // This method overrides the MovementEntity's DoJump so we can play our jump  music
        public override float DoJump(float DirectionY, GameTime gameTime)
        {
            // A jump starts only on a fresh request while standing on a tile or an enemy, and
            // continues while jumpTime is above zero. Releasing the button resets jumpTime, so a
            // jump cannot be resumed in mid-air.
            if (isJumping)
            {
                if ((!wasJumping && (IsOnSomething || isOnEnemy)) || jumpTime > 0.0f)
                {
                    // Clearing both ground flags stops Update and GetInput from treating the
                    // player as grounded after launch.
                    isOnEnemy = false;
                    isOnSomething = false;
                    //Play the sound at the beginning of the jump only
                    if (jumpTime == 0.0f)
                    {
                        // jumpTime is 0 only on the first frame of a jump, so the sound plays once
                        // per jump.
                        ScreenManager.audioManager.PlaySound("JumpRemix");
                    }
                    jumpTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }

                // The push is JumpLaunchDirection × (1 − (t / MaxJumpTime)^JumpControlPower). With
                // the values in effect, at t = 0.016 s the ratio is 0.033, which raised to 0.1
                // gives 0.71, so the push is -5200 × 0.29 ≈ -1500. At t = 0.24 s it is about -350.
                // After 0.48 s the caller's DirectionY passes through unchanged.
                if (0.0f < jumpTime && jumpTime <= MaxJumpTime)
                {
                    // Fully override the vertical velocity with full movement power
                    DirectionY = JumpLaunchDirection *
                       (1.0f - (float)Math.Pow(jumpTime / MaxJumpTime, JumpControlPower));
                }
                else
                {
                    //Reset the jump time to end jump
                    jumpTime = 0.0f;
                }
            }
            else
            {
                jumpTime = 0.0f;
            }
            // wasJumping lets GetInput treat a held A as a continued jump on the next frame.
            wasJumping = isJumping;
            return DirectionY;
        }

        /// <summary>
        /// Scans every tile the box overlaps and resets the ground, door, water and ladder flags
        /// before setting them again. Solid tiles are resolved on the shallower axis, with separate
        /// rules when gravity is inverted. Passable door, water and ladder tiles only set flags,
        /// except that water also carries the player along.
        /// </summary>
        public override void HandleCollisions(GameTime gameTime)
        {
            Rectangle bounds = BoundingRectangle;

            //Get the B Rectangle of the Tiles that the player is in
            int leftTile = (int)Math.Floor((float)bounds.Left / Global.TileWidth);
            // Right and Bottom are exclusive edges, hence the ceiling minus one. With a tile width
            // of 64, say, a box whose right edge is exactly 128 covers columns up to 1 and not
            // column 2.
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / Global.TileWidth)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Global.TileHeight);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Global.TileHeight)) - 1;

            isOnSomething = false;
            withinDoor = false; ;
            withinWater = false;
            withinLadder = false;
            //Check for collisions in the tile range
            for (int y = topTile; y <= bottomTile; y++)
            {
                for (int x = leftTile; x <= rightTile; x++)
                {

                    //Get the collision type
                    CollisionType collision = level.GetCollision(x, y, this);

                    // A SwitchLevels tile stops the scan at once. The flags stay cleared and
                    // previousBottom is not updated.
                    if (collision == CollisionType.SwitchLevels)
                    {
                        return;
                    }
                    if (collision != CollisionType.Passable)
                    {
                        //Get the tile's bounding rectangle and calculate the intersection depth
                        Rectangle tileBounds = level.GetBounds(x, y);
                        Vector2 intersectionDepth = bounds.GetIntersectionDepth(tileBounds);

                        //True if there was a collision to resolve
                        if (intersectionDepth != Vector2.Zero)
                        {
                            // Touching any solid tile cancels a path movement.
                            if (pathMove != null)
                            {
                                pathMove = null;
                            }

                            //Get the absolute depth so we can compare individual axis
                            float absDepthX = Math.Abs(intersectionDepth.X);
                            float absDepthY = Math.Abs(intersectionDepth.Y);

                            //Resolve the collision on the smallest axis
                            if (GravityFactor.Y < 0)
                            {
                                // With inverted gravity, the ceiling is the floor. The player
                                // counts as standing when the previous top, taken as
                                // previousBottom minus the box height, was at or below the tile's
                                // bottom edge, and is only pushed vertically when standing or on
                                // an enemy.
                                if (absDepthY < absDepthX && collision == CollisionType.Impassable)
                                {
                                    //Determining if player collided form above

                                    if (previousBottom - BoundingRectangle.Height <= tileBounds.Bottom)
                                    {
                                        isOnSomething = true;
                                    }

                                    if (collision == CollisionType.Impassable && (isOnSomething || isOnEnemy))
                                    {
                                        Position = new Vector2(Position.X, Position.Y + intersectionDepth.Y);
                                        bounds = BoundingRectangle;

                                        Entity breakAbleTest = level.GetEntity(x, y);
                                        // Standing on a tile entity of type "421" applies pressure
                                        // equal to the frame's elapsed milliseconds. While holding
                                        // an enemy with Scale.X above 1, the listed types instead
                                        // take a fixed pressure of 32.
                                        if (breakAbleTest != null && breakAbleTest.Type == "421")
                                        {
                                            breakAbleTest.applyPressure(gameTime.ElapsedGameTime.Milliseconds);
                                        }
                                        //LEVEL 4  FOR BOSS TESTING
                                        else if (breakAbleTest != null && (grabbedEnemy != null && grabbedEnemy.Scale.X > 1 || carriedEnemy != null && carriedEnemy.Scale.X > 1)
                                            && (breakAbleTest.Type == "452" || breakAbleTest.Type == "453" || breakAbleTest.Type == "484" || breakAbleTest.Type == "485"
                                            || breakAbleTest.Type == "467" || breakAbleTest.Type == "468" || breakAbleTest.Type == "469" || breakAbleTest.Type == "470"
                                            || breakAbleTest.Type == "471" || breakAbleTest.Type == "472" || breakAbleTest.Type == "499" || breakAbleTest.Type == "500" 
                                            || breakAbleTest.Type == "501" || breakAbleTest.Type == "502" 
                                            || breakAbleTest.Type == "503" || breakAbleTest.Type == "504"))
                                            {
                                                breakAbleTest.applyPressure(32);
                                            }
                                    }

                                }
                                else if (absDepthY < absDepthX && collision == CollisionType.Platform)
                                {
                                    //Threshold for climbing tops of impassable tiles - for platforms

                                    if ((previousBottom - BoundingRectangle.Height) >= tileBounds.Bottom)
                                    {
                                        isOnSomething = true;
                                        Position = new Vector2(Position.X, Position.Y + intersectionDepth.Y);
                                        bounds = BoundingRectangle;
                                    }
                                }
                                else if (collision == CollisionType.Impassable)
                                {
                                    // Impassable tiles not resolved vertically push the player
                                    // sideways.
                                    Position = new Vector2(Position.X + intersectionDepth.X, Position.Y);
                                    bounds = BoundingRectangle;
                                }
                            }
                            else
                            {
                                if (absDepthY < absDepthX || collision == CollisionType.Platform)
                                {

                                    // With normal gravity, a previous bottom at or above the
                                    // tile's top means the player is landing on it.
                                    if (previousBottom <= tileBounds.Top)
                                    {
                                        isOnSomething = true;
                                    }
                                    //If there is a bump on the top, manipulate bounding rectangle
                                    else if (localBounds.Top < tileBounds.Bottom)
                                    {
                                        //No entering top area if carrying and something
                                        if (carrying && x >= 0 && y >= 0 && level.tiles[x, y] != null && level.tiles[x, y].lockType != LockType.None)
                                        {
                                            if (level.tiles[x, y].lockType != LockType.None)
                                            {
                                                checkUnlockTile(level.tiles[x, y]);
                                            }
                                        }
                                        //special case held here because the setGravity is called after this
                                        if (GravityFactor.Y == -1)
                                        {
                                            isOnSomething = true;
                                        }
                                    }

                                    // A Platform tile only pushes the player when standing on it,
                                    // so platforms can be passed through from below.
                                    if (collision == CollisionType.Impassable || isOnSomething || isOnEnemy)
                                    {
                                        Position = new Vector2(Position.X, Position.Y + intersectionDepth.Y);
                                        bounds = BoundingRectangle;

                                        Entity breakAbleTest = level.GetEntity(x, y);
                                        if (breakAbleTest != null && breakAbleTest.Type == "421")
                                        {
                                            breakAbleTest.applyPressure(gameTime.ElapsedGameTime.Milliseconds);
                                        }
                                        else if (breakAbleTest != null && (grabbedEnemy != null && grabbedEnemy.Scale.X > 1 || carriedEnemy != null && carriedEnemy.Scale.X > 1)
                                            && (breakAbleTest.Type == "452" || breakAbleTest.Type == "453" || breakAbleTest.Type == "484" || breakAbleTest.Type == "485"
                                            || breakAbleTest.Type == "467" || breakAbleTest.Type == "468" || breakAbleTest.Type == "469" || breakAbleTest.Type == "470"
                                            || breakAbleTest.Type == "471" || breakAbleTest.Type == "472" || breakAbleTest.Type == "499" || breakAbleTest.Type == "500"
                                            || breakAbleTest.Type == "501" || breakAbleTest.Type == "502"
                                            || breakAbleTest.Type == "503" || breakAbleTest.Type == "504"))
                                        {
                                            breakAbleTest.applyPressure(32);
                                        }
                                    }
                                }
                                else if (collision == CollisionType.Impassable)
                                {
                                    Position = new Vector2(Position.X + intersectionDepth.X, Position.Y);
                                    bounds = BoundingRectangle;
                                }

                            }

                        }
                    }
                    else if (collision == CollisionType.Passable && x >= 0 && y >= 0 && x < level.Width && y < level.Height &&
                             level.tiles[x, y].IsDoor && !level.tiles[x, y].Locked)
                    {
                        //6-19-14 changed to any touching
                        Rectangle doorPortal = level.GetBounds(x, y);
                        Vector2 intersectionDepth = bounds.GetIntersectionDepth(doorPortal);
                        if (intersectionDepth != Vector2.Zero)
                        {
                            //View Door Prompt
                            withinDoor = true;
                        }
                    }
                    //View Water
                    else if (collision == CollisionType.Passable && x >= 0 && y >= 0 && x < level.Width && y < level.Height && level.tiles[x, y].IsWater)
                    {
                        // Each water tile the player's tile range covers moves the player by that
                        // tile's direction once per scan. The move happens before the overlap
                        // test, and bounds is not refreshed.
                        position = position + level.tiles[x, y].Direction;
                        Rectangle waterBounds = level.GetBounds(x, y);
                        Vector2 intersectionDepth = bounds.GetIntersectionDepth(waterBounds);
                        if (intersectionDepth != Vector2.Zero && reallyIntersectsGrabbedCarriedEnemy(waterBounds))
                        {
                            // When the held enemy is a Freezer and touches the water, the nearby
                            // tiles are frozen and the whole scan runs again against the tiles as
                            // they are now. A carrying player is then moved back to a recent clear
                            // position, and continue skips the damage check for this tile.
                            if (grabbing && grabbedEnemy is Enemy && ((Enemy)grabbedEnemy).enemyType == EnemyType.Freezer
                                  || (carrying && carriedEnemy is Enemy && ((Enemy)carriedEnemy).enemyType == EnemyType.Freezer))
                            {
                                level.freezeSurroundingEntities(x, y);
                                //the collision
                                this.HandleCollisions(gameTime);
                                if (carrying)
                                {
                                    moveToSafeArea();
                                }
                                if (wasCarrying && grabbedEnemy != null)
                                {
                                    wasCarrying = false;
                                }
                                else if (grabbedEnemy != null)
                                {
                                    wasCarrying = false;
                                }
                                continue;
                            }
                        }
                        // Only tiles of these two types set withinWater and cost a heart.
                        // takeDamage ignores the hit while invincibility runs.
                        if (level.tiles[x, y].Type == "45" || level.tiles[x, y].Type == "143")
                        {
                            //Player swims with these tiles
                            withinWater = true;

                            takeDamage(1);
                        }
                    } //View Ladder
                    else if (collision == CollisionType.Passable && x >= 0 && y >= 0 && x < level.Width && y < level.Height &&
                            level.tiles[x, y].IsLadder)
                    {
                        Rectangle ladderTile = level.GetBounds(x, y);
                        // Only a 48 by 64 strip, inset 8 pixels from the tile's left edge, counts
                        // as the ladder.
                        Rectangle ladderTileCollision = new Rectangle(ladderTile.X + 8, ladderTile.Y, 48, 64);
                        Vector2 intersectionDepth = bounds.GetIntersectionDepth(ladderTileCollision);
                        if (intersectionDepth != Vector2.Zero)
                        {
                            //Player climbs this ladder
                            withinLadder = true;
                        }
                    }
                }
            }

            //Save B bottom coordinate for enemy collision comparison across frames
            previousBottom = bounds.Bottom;
        }

        /// <summary>
        /// Keeps the queue from growing without limit by dropping the oldest entry once it holds
        /// more than 100000.
        /// </summary>
        private void logPosition()
        {
            if (lastPositions.Count > 100000)
            {
                lastPositions.Dequeue();
            }
            lastPositions.Enqueue(position);
        }

        public void moveToSafeArea()
        {
            // Walks logged positions from newest to oldest, stopping before index 0. The first
            // position whose tile column and rows from three above to three below all avoid the
            // player's current bounding rectangle becomes the new position. If none qualifies, the
            // player stays put.
            Vector2[] myPositions = lastPositions.ToArray();
            for (int i = myPositions.Length - 1; i > 0; i--)
            {
                int nextX = (int)myPositions[i].X / Global.TileWidth;
                // The row is the ceiling of Y over tile height, so a Y partway into a tile selects
                // the row below it.
                int nextTile = (int)Math.Ceiling(myPositions[i].Y / Global.TileHeight);
                Rectangle nextTileBounds = level.GetBounds(nextX, nextTile);
                if (!nextTileBounds.Intersects(this.BoundingRectangle))
                {
                    Rectangle nextTowerTileBounds = level.GetBounds(nextX, nextTile + 1);
                    if (!nextTowerTileBounds.Intersects(this.BoundingRectangle))
                    {
                        nextTowerTileBounds = level.GetBounds(nextX, nextTile + 2);
                        if (!nextTowerTileBounds.Intersects(this.BoundingRectangle))
                        {
                            nextTowerTileBounds = level.GetBounds(nextX, nextTile + 3);
                            if (!nextTowerTileBounds.Intersects(this.BoundingRectangle))
                            {
                                nextTowerTileBounds = level.GetBounds(nextX, nextTile - 1);
                                if (!nextTowerTileBounds.Intersects(this.BoundingRectangle))
                                {
                                    nextTowerTileBounds = level.GetBounds(nextX, nextTile - 2);
                                    if (!nextTowerTileBounds.Intersects(this.BoundingRectangle))
                                    {
                                        nextTowerTileBounds = level.GetBounds(nextX, nextTile - 3);
                                        if (!nextTowerTileBounds.Intersects(this.BoundingRectangle))
                                        {
                                            position = myPositions[i];
                                            return;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }



        private void checkUnlockTile(Entity entity)
        {
            // The lock and the key are compared by name, since lockType and keyType are separate
            // types. A match removes the key enemy, shrinks the box, plays the door sound,
            // switches the tile to its opened animation and sets its lockType to None so it is not
            // unlocked twice.
            if (entity.lockType.ToString() != "None" && entity.lockType.ToString() == ((Enemy)carriedEnemy).keyType.ToString())
            {
                resetBoundingRectangle();
                FlashOut(carriedEnemy);
                ScreenManager.audioManager.PlaySound("DoorOpeningNew");
                if (entity.lockType == LockType.Chakra)
                {
                    entity.CurrentAnimation = AnimationFactory.getAnimation("146");
                }
                else if (entity.lockType == LockType.Lotus)
                {
                    entity.CurrentAnimation = AnimationFactory.getAnimation("149");
                }
                else if (entity.lockType == LockType.Conch)
                {
                    entity.CurrentAnimation = AnimationFactory.getAnimation("152");
                }
                else if (entity.lockType == LockType.Mace)
                {
                    entity.CurrentAnimation = AnimationFactory.getAnimation("155");
                }
                // The source rectangle is copied from the new animation so the opened tile draws
                // correctly right away.
                entity.SourceRectangle = entity.CurrentAnimation.SourceRectangle;
                entity.lockType = LockType.None;
            }
        }

        private void FlashOut(Entity entity)
        {
            // Removes the entity by nulling its slot in level.enemies, then clears both carry and
            // grab states and the carried reference.
            for (int i = 0; i < level.enemies.Length; i++)
            {

                if (level.enemies[i] == entity)
                {
                    level.enemies[i] = null;
                    entity = null;
                }
            }
            entity = null;
            carrying = false;
            grabbing = false;
            carriedEnemy = null;
        }

        #region Draw

        /// <summary>
        /// Draws the animated Entity.
        /// </summary>
        public new void Draw(SpriteBatch spriteBatch, Vector2 shakeValue)
        {
            //FORCE SPRITE EFFECT
            if (Direction.X > 0.0f)
            {
                // Facing is set here again from Direction.X, so changes made after Update still
                // show in the drawn sprite.
                this.spriteEffects = SpriteEffects.FlipHorizontally;
            }
            else if (Direction.X < 0.0f)
            {
                this.spriteEffects = SpriteEffects.None;
            }
            // The sprite is drawn at its world position shifted by the camera offset and the
            // screen shake.
            spriteBatch.Draw(texture, position + Camera.offSet + shakeValue, sourceRectangle,
                color, rotation, origin, scale, spriteEffects, layer);
            // In debug mode the collision box is drawn in black using a fixed 128 by 128 region of
            // the same texture, on a layer just above the sprite.
            if (debug)
            {
                spriteBatch.Draw(texture, new Rectangle(BoundingRectangle.X + (int)Camera.offSet.X,
                BoundingRectangle.Y + (int)Camera.offSet.Y, BoundingRectangle.Width, BoundingRectangle.Height),
                    new Rectangle(0, 896, 128, 128), Color.Black, 0.0f,
                    Vector2.Zero, spriteEffects, layer + 0.000001f);
            }

        }

        #endregion Draw
    }
}
