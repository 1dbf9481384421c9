/*
 * Drives every level object built on this class, such as walkers, jumpers, flyers, shooters,
 * freezers and talkers, which are told apart by enemyType, enemyMoveType and enemyState. Each
 * frame Update advances the death and freeze timers and then, while the object is near the camera,
 * runs the animation and path, UpdateState's colour and speed settings, HandleNotBeingPickedUp's
 * movement and physics, stun recovery and the shoot-and-reload cycle. The player's grab, pick-up
 * and throw notifications set the grabbed and pickedUp flags and the Thrown state, which the
 * movement code reads to bounce and land the object. OnCollision applies enemy-against-enemy
 * effects, and many reactions work by swapping pathMove among Path objects built once in the
 * constructor. reconstruct reinitialises an existing instance for a new type, position and level.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement.GraphicsProcessing;
using GameStateManagement.LevelStorage;

namespace GameStateManagement.Gameplay
{
    /// <summary>
    /// One class serves every enemy kind; behaviour is chosen at run time by the enemyType,
    /// enemyMoveType and enemyState values rather than by subclasses, so a new kind usually means a
    /// new branch in the update and collision methods.
    /// </summary>
    public class Enemy : Entity
    {

        /// <summary>
        /// Set by reconstruct to the position the enemy was placed at.
        /// </summary>
        protected Vector2 originalPosition;
        /// <summary>
        /// Captured at the top of every Update, before any movement. OnCollision copies it back
        /// into position when a thrown or bouncing enemy hits another enemy, which undoes that
        /// frame's movement.
        /// </summary>
        protected Vector2 lastPosition;

        /// <summary>
        /// Measured in seconds, because the walker logic subtracts ElapsedGameTime.TotalSeconds
        /// from waitTime. A value of 0.05 means a walker pauses for 50 ms at a wall or ledge before
        /// it turns round.
        /// </summary>
        private float MaxWaitTime = 0.05f;
        /// <summary>
        /// These initial values are overwritten by the constructor and by reconstruct. Both set the
        /// angry rate to twice the normal one, so an enemy built with 14000 turns red at 28000.
        /// </summary>
        private float NormalMoveAcceleration = 14000;
        private float AngryMoveAcceleration = 28000f;

        public int damage { get; set; }

        /// <summary>
        /// Cleared to false on every on-screen frame in UpdateFromAnimatedCollisionObject. Any code
        /// that sets it has to set it again each frame for it to stay true.
        /// </summary>
        public bool touchingPlayer = false;

        /// <summary>
        /// Turns on the grow and shrink cycle that UpdatePulsateTimer runs every frame.
        /// </summary>
        public bool Pulsate
        {
            get { return pulsate; }
            set { pulsate = value; }
        }

        //Properties for certain objects like a heart
        public bool pickupAble { get; set; }  
        /// <summary>
        /// grabbed is set by notifyGrabbed and cleared by notifyNotGrabbed. While it is true,
        /// walking, sprite flipping, the Flyer shortcut and shooting are all skipped.
        /// </summary>
        public bool grabable { get; set; }
        public bool grabbed { get; set; }
        public KeyType keyType { get; set; }

        /// <summary>
        /// grow chooses whether the next pulsate step adds to the scale or subtracts from it. It is
        /// flipped each time pulsateTimer finishes.
        /// </summary>
        private bool pulsate;
        private bool grow;

        /// <summary>
        /// Seconds left in a walker's pause at a wall or ledge. Zero means the walker is moving and
        /// checking for obstacles.
        /// </summary>
        private float waitTime = 0f;
        /// <summary>
        /// Read by the movement and shooting code. notifyPickUp sets it, and notifyNotPickedUp,
        /// notifyThrown and reconstruct clear it.
        /// </summary>
        private bool pickedUp = false;
        /// <summary>
        /// Holds the MoveAcceleration saved when the enemy is grabbed or picked up. It is written
        /// back on release or when a thrown enemy lands, because notifyThrown sets the live value
        /// to zero.
        /// </summary>
        private float previousMoveAcceleration;
        /// <summary>
        /// Given to MoveAcceleration by UpdateState for the Frozen_In_Time and Stunned states.
        /// </summary>
        private float FrozenMoveAcceleration;

        //Paths for shooting stuff
        private Path bulletPath;
        /// <summary>
        /// Mirror pair of bullet curves: the reverse path repeats the forward points with X
        /// negated. Neither is reset by ResetPaths.
        /// </summary>
        private Path forwardBulletPath;
        private Path reverseBulletPath;
        private Path reverseReboundPath;
        private Path forwardReboundPath;
        /// <summary>
        /// Mirror pair of bounce curves built in the constructor. ResetPaths resets them, but
        /// nothing in this class assigns them to pathMove.
        /// </summary>
        private Path bounceUpPath;
        private Path reverseBounceUpPath;
        /// <summary>
        /// OnCollision gives these paths to the two pieces that spawn when a drill breaks a
        /// Drillable enemy. The left and right versions differ only in the sign of X.
        /// </summary>
        private Path leftBreak;
        private Path rightBreak;
        private Path moveUpPath;
        /// <summary>
        /// OnCollision swaps Fire and LeftHand enemies between upAndDownPath2 and downAndUpPath
        /// when they touch an Invisible_Flipper.
        /// </summary>
        private Path upAndDownPath;
        private Path upAndDownPath2;
        private Path downAndUpPath;
        /// <summary>
        /// Shoot hands these paths to the fireballs and hand projectiles it spawns, and the public
        /// properties let level code replace them.
        /// </summary>
        private Path leftPath;
        private Path rightPath;
        /// <summary>
        /// Read through the public Throw properties. Rebound and ReboundSecond test pathMove
        /// against the left-hand ones to decide which way to rebound.
        /// </summary>
        private Path throwRight;
        private Path throwLeft;
        private Path throwRightHard;
        private Path throwLeftHard;
        /// <summary>
        /// Chosen by the walker landing code after a throw, with the side picked from the sign of
        /// direction.X.
        /// </summary>
        private Path bounceRight;
        private Path bounceLeft;

        //Enemy state and enemy type
        public bool PickedUp { get { return pickedUp; } }
        /// <summary>
        /// Read by nearly every update and collision branch. Stun, bounce and freeze-in-time
        /// effects return to oldEnemyState when they end.
        /// </summary>
        public EnemyState enemyState { get; set; }


        /// <summary>
        /// Previous enemy state for when the enemy switched to a new enemy state
        /// This allows the enemy to go back to its old enemy state
        /// </summary>
        public EnemyState oldEnemyState { get; set; }
        public EnemyType enemyType { get; set; }

        /// <summary>
        /// The constructor leaves the shooting and reload timers null. Until they are assigned, an
        /// enemy in the Shooting or Reloading state stays in that state and never fires.
        /// </summary>
        public TimerCustom shootingTimer { get; set; }
        public TimerCustom reloadTimer { get; set; }
        public TimerCustom hurtTimer { get; set; }
        /// <summary>
        /// Null unless assigned elsewhere, and reconstruct clears it. Once it is set and finishes,
        /// UpdateDeathTimer removes the enemy from the level.
        /// </summary>
        public TimerCustom deathTimer { get; set; }

        /// <summary>
        /// Its length is drawn at random in the constructor, so enemies that pulsate together fall
        /// out of step.
        /// </summary>
        public TimerCustom pulsateTimer { get; set; }

        public TimerCustom upAndDownTimer { get; set; }


        //timer to wait for the enemy to attack
        public TimerCustom waitToAttackTimer { get; set; }

        /// <summary>
        /// Offset added to position to find the spawn point of each shot in Shoot.
        /// </summary>
        public Vector2 shootingLocation { get; set; }

        /// <summary>
        /// Chooses the movement branch in HandleNotBeingPickedUp: Flyer only runs physics, Walker
        /// patrols, Jumper hops toward the player, and anything else just runs physics. reconstruct
        /// resets it to Walker.
        /// </summary>
        public EnemyMoveType enemyMoveType { get; set; }

        /// <summary>
        /// UpdateState sets it to FlipVertically for the Stunned and UpsideDown states and to None
        /// otherwise. The walker and jumper code ORs it into spriteEffects when facing left or
        /// right.
        /// </summary>
        private SpriteEffects verticalFlip;

        //Properties for different path moves
        public Path RightPath
        {
            get { return rightPath; }
            set { rightPath = value; }
        }

        public Path LeftPath
        {
            get { return leftPath; }
            set { leftPath = value; }
        }

        //Properties for dialogue
        private string[] dialogue;

        /// <summary>
        /// reconstruct replaces the array along with the rest of the enemy's setup.
        /// </summary>
        public string[] Dialogue
        {
            get { return dialogue; }
            set { dialogue = value; }
        }

        /// <summary>
        /// Only notifyTalkedTo sets it, and only for Talker enemies. reconstruct clears it.
        /// </summary>
        private bool talkedTo;

        //Properties for different path moves

        public Path ThrowLeft
        {
            get { return throwLeft; }
        }

        public Path ThrowRight
        {
            get { return throwRight; }
        }

        public Path ThrowLeftHard
        {
            get { return throwLeftHard; }
        }

        public Path ThrowRightHard
        {
            get { return throwRightHard; }
        }
        
        public Path DownAndUpPath
        {
            get { return downAndUpPath; }
        }

        public Path MoveUpPath
        {
            get { return moveUpPath; }
        }

        /// <summary>
        /// Shoot hands this path to each bullet a Shooter fires.
        /// </summary>
        public Path BulletPath
        {
            get { return bulletPath; }
            set { bulletPath = value; }
        }

        public Path UpAndDownPath
        {
            get { return upAndDownPath; }
        }

        public Path UpAndDownPath2
        {
            get { return upAndDownPath2; }
        }

        public Path LeftBreakPath
        {
            get { return leftBreak; }
        }

        public Path RightBreakPath
        {
            get { return rightBreak; }
        }

        public Path ForwardBulletPath
        {
            get { return forwardBulletPath;}
        }

        public Path ReverseBulletPath
        {
            get { return reverseBulletPath; }
        }

        /// <summary>
        /// The movement when a player touches this object
        /// </summary>
        public override void notifyGrabbed()
        {
            // Saves the current acceleration so that notifyNotGrabbed can put it back.
            previousMoveAcceleration = MoveAcceleration;
            grabbed = true;
        }

        /// <summary>
        /// The movement when a player leaves this object
        /// </summary>
        public override void notifyNotGrabbed()
        {
            // Puts back the acceleration saved when the enemy was grabbed.
            MoveAcceleration = previousMoveAcceleration;
            grabbed = false;
        }


        /// <summary>
        /// When the enemy is no longer picked up
        /// </summary>
        public override void notifyNotPickedUp()
        {
            // Only clears the flag. The saved acceleration is written back later, by the landing
            // code, once the enemy is on something.
            pickedUp = false;
        }

        /// <summary>
        /// When the enemy is picked up
        /// </summary>
        public override void notifyPickUp()
        {
            // Saves the acceleration for the landing code to write back after a throw.
            previousMoveAcceleration = MoveAcceleration;
            pickedUp = true;
        }

        /// <summary>
        /// If the enemy is thrown
        /// </summary>
        public override void notifyThrown()
        {
            // Zeroing MoveAcceleration lets the thrown object move under physics and its path
            // alone. oldEnemyState is left as it was, so landing returns the enemy to the state it
            // had before it was picked up.
            MoveAcceleration = 0f;
            pickedUp = false;
            enemyState = EnemyState.Thrown;
        }

        //
        // Constructors and Destructors
        //

        public Enemy(Vector2 position, Vector2 direction, Color color, Texture2D texture, float rotation, Vector2 scale,
                       SpriteEffects spriteEffects, float layer, bool active, bool looped, bool holdLastFrame, bool visible,
                       int currentFrameIndex, float speed, Animation currentAnimation,
                       CollisionType collisionType, Level level, int movement, float moveAcceleration,
                       EnemyType enemyType)
            : base(position, direction, color, texture, rotation, scale, spriteEffects, layer, active, looped, holdLastFrame,
                   visible, currentFrameIndex, speed, currentAnimation, collisionType, level)
        {
            // Normal, angry and saved accelerations all start from the same argument, so at
            // creation the saved value already matches the live one.
            this.movement = movement;
            this.MoveAcceleration = moveAcceleration;
            this.NormalMoveAcceleration = moveAcceleration;
            // Angry enemies move at twice the base rate: 14000 becomes 28000.
            this.AngryMoveAcceleration = moveAcceleration * 2f;
            this.previousMoveAcceleration = moveAcceleration;
            enemyState = EnemyState.Normal;
            oldEnemyState = EnemyState.Normal;
            this.enemyType = enemyType;

            // The collision box takes the size of the first frame of the starting animation. With
            // a 32×32 frame, localX is (32 − 32) / 2 = 0 and localY is 32 − 32 = 0, so the box
            // covers the whole frame.
            int width = currentAnimation.FrameList[0].TextureLocation.Width;

            int height = currentAnimation.FrameList[0].TextureLocation.Height;

            int localWidth = width;
            int localX = (width - localWidth) / 2;
            int localHeight = height;
            int localY = height - localHeight;
            this.localBounds = new Rectangle(localX, localY, localWidth, localHeight);

            shootingTimer = null;
            reloadTimer = null;
            // Timer lengths are in milliseconds, as UpdateStunned and the Foot logic feed them
            // elapsed milliseconds. The wait before a Foot attacks is 3 s, a freeze lasts 7 s and
            // a stun lasts 5 s.
            waitToAttackTimer = new TimerCustom(3000);
            freezeTimer = new TimerCustom(7000);
            hurtTimer = new TimerCustom(5000);
            // Random.Next excludes its upper bound, so each pulsate half-cycle lasts between 500
            // and 999 ms.
            pulsateTimer = new TimerCustom(Global.rnd.Next(500, 1000));

            shootingLocation = Vector2.Zero;

            // Each path is a list of Vector4 points added in order, and the order of the Add calls
            // matters. Every reverse or left variant below repeats its partner's points with X
            // negated.
            forwardBulletPath = new Path(0);
            forwardBulletPath.PointVector.Add(new Vector4(-500, -500, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-600, -400, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-700, -300, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-800, -200, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-900, -100, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-1000, -0, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-900, 100, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-800, 200, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-700, 300, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-600, 400, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-500, 500, 0, 50));
            forwardBulletPath.PointVector.Add(new Vector4(-400, 600, 0, 100000000000000));

            reverseBulletPath = new Path(0);
            reverseBulletPath.PointVector.Add(new Vector4(500, -500, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(600, -400, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(700, -300, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(800, -200, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(900, -100, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(1000, -0, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(900, 100, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(800, 200, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(700, 300, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(600, 400, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(500, 500, 0, 50));
            reverseBulletPath.PointVector.Add(new Vector4(400, 600, 0, 10000000000000000));

            // The rebound curves span a narrower X range (350 to 600) than the bullet curves (500
            // to 1000). Rebound and ReboundSecond pick between them.
            reverseReboundPath = new Path(0);
            reverseReboundPath.PointVector.Add(new Vector4(350, -500, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(400, -400, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(450, -300, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(500, -200, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(550, -100, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(600, -0, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(550, 100, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(500, 200, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(450, 300, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(400, 400, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(350, 500, 0, 50));
            reverseReboundPath.PointVector.Add(new Vector4(300, 600, 0, 100000000));

            forwardReboundPath = new Path(0);
            forwardReboundPath.PointVector.Add(new Vector4(-350, -500, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-400, -400, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-450, -300, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-500, -200, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-550, -100, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-600, -0, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-550, 100, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-500, 200, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-450, 300, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-400, 400, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-350, 500, 0, 50));
            forwardReboundPath.PointVector.Add(new Vector4(-300, 600, 0, 100000000));

            // Six-point curves that mirror each other in X.
            bounceUpPath = new Path(0);
            bounceUpPath.PointVector.Add(new Vector4(500, -500, 0, 250));
            bounceUpPath.PointVector.Add(new Vector4(300, -300, 0, 250));
            bounceUpPath.PointVector.Add(new Vector4(100, -100, 0, 250));
            bounceUpPath.PointVector.Add(new Vector4(100, 100, 0, 250));
            bounceUpPath.PointVector.Add(new Vector4(300, 300, 0, 250));
            bounceUpPath.PointVector.Add(new Vector4(500, 500, 0, 2500000000000000000));

            reverseBounceUpPath = new Path(0);
            reverseBounceUpPath.PointVector.Add(new Vector4(-500, -500, 0, 250));
            reverseBounceUpPath.PointVector.Add(new Vector4(-300, -300, 0, 250));
            reverseBounceUpPath.PointVector.Add(new Vector4(-100, -100, 0, 250));
            reverseBounceUpPath.PointVector.Add(new Vector4(-100, 100, 0, 250));
            reverseBounceUpPath.PointVector.Add(new Vector4(-300, 300, 0, 250));
            reverseBounceUpPath.PointVector.Add(new Vector4(-500, 500, 0, 2500000000000000000));

            // After the first three points these curves turn downward, with Y rising to 1550, so
            // the broken pieces fall away to each side.
            leftBreak = new Path(0);
            leftBreak.PointVector.Add(new Vector4(-250, -125, 0, 250));
            leftBreak.PointVector.Add(new Vector4(-150, -75, 0, 250));
            leftBreak.PointVector.Add(new Vector4(-50, -25, 0, 250));
            leftBreak.PointVector.Add(new Vector4(-50, 450, 0, 250));
            leftBreak.PointVector.Add(new Vector4(-150, 950, 0, 250));
            leftBreak.PointVector.Add(new Vector4(-250, 1550, 0, 2500000000000000000));

            rightBreak = new Path(0);
            rightBreak.PointVector.Add(new Vector4(250, -125, 0, 250));
            rightBreak.PointVector.Add(new Vector4(150, -75, 0, 250));
            rightBreak.PointVector.Add(new Vector4(50, -25, 0, 250));
            rightBreak.PointVector.Add(new Vector4(50, 450, 0, 250));
            rightBreak.PointVector.Add(new Vector4(150, 950, 0, 250));
            rightBreak.PointVector.Add(new Vector4(250, 1550, 0, 2500000000000000000));

            // A single point that moves only in Y.
            moveUpPath = new Path(0);
            moveUpPath.PointVector.Add(new Vector4(0, -200, 0, 2500000000000000000));

            // upAndDownPath and upAndDownPath2 each have one upward point and one downward point.
            // Only upAndDownPath2 takes part in the Invisible_Flipper swap in OnCollision.
            upAndDownPath = new Path(0);
            upAndDownPath.PointVector.Add(new Vector4(0, -5500, 0, 250));
            upAndDownPath.PointVector.Add(new Vector4(0, 250, 0, 250));

            upAndDownPath2 = new Path(0);
            upAndDownPath2.PointVector.Add(new Vector4(0, -250, 0, 10000000000000));
            upAndDownPath2.PointVector.Add(new Vector4(0, 200, 0, 100000000000000));

            // Seven points, and the fifth and sixth are identical. OnCollision swaps Fire and
            // LeftHand enemies between this path and upAndDownPath2.
            downAndUpPath = new Path(0);
            downAndUpPath.PointVector.Add(new Vector4(0, -100, 0, 250));
            downAndUpPath.PointVector.Add(new Vector4(0, -50, 0, 250));
            downAndUpPath.PointVector.Add(new Vector4(0, 50, 0, 250));
            downAndUpPath.PointVector.Add(new Vector4(0, 100, 0, 250));
            downAndUpPath.PointVector.Add(new Vector4(0, 200, 0, 1000000000000000));
            downAndUpPath.PointVector.Add(new Vector4(0, 200, 0, 1000000000000000));
            downAndUpPath.PointVector.Add(new Vector4(0, -200, 0, 10000000000000000));

            // Left and right paths are single points ±500 in X, used for the spawned fireballs and
            // hand projectiles.
            leftPath = new Path(0);
            leftPath.PointVector.Add(new Vector4(-500, 0, 0, 100000000000000000));

            rightPath = new Path(0);
            rightPath.PointVector.Add(new Vector4(500, 0, 0, 100000000000000000));

            // The hard variants have a larger X (1200 against 1000) and a smaller Y (350 against
            // 500).
            throwRight = new Path(0);
            throwRight.PointVector.Add(new Vector4(1000f, 500, 0, 100000000000000000));

            throwLeft = new Path(0);
            throwLeft.PointVector.Add(new Vector4(-1000f, 500, 0, 100000000000000000));

            throwRightHard = new Path(0);
            throwRightHard.PointVector.Add(new Vector4(1200f, 350, 0, 100000000000000000));

            throwLeftHard = new Path(0);
            throwLeftHard.PointVector.Add(new Vector4(-1200f, 350, 0, 100000000000000000));

            // Four-point landing bounce. bounceLeft repeats these points with X negated.
            bounceRight = new Path(0);
            bounceRight.PointVector.Add(new Vector4(500f, -100f, 0, 250));
            bounceRight.PointVector.Add(new Vector4(250f, -50f, 0, 250));
            bounceRight.PointVector.Add(new Vector4(250f, 50f, 0, 250));
            bounceRight.PointVector.Add(new Vector4(500f, 100f, 0, 500000000000000000000f));

            bounceLeft = new Path(0);
            bounceLeft.PointVector.Add(new Vector4(-500f, -100f, 0, 250));
            bounceLeft.PointVector.Add(new Vector4(-250f, -50f, 0, 250));
            bounceLeft.PointVector.Add(new Vector4(-250f, 50f, 0, 250));
            bounceLeft.PointVector.Add(new Vector4(-500f, 100f, 0, 500000000000000000000f));

        }

        //
        //  Update methods
        //

        /// <summary>
        /// Updates the state of the enemy
        /// </summary>
        private void UpdateState()
        {
            // Maps the current state to animation speed, vertical flip, acceleration and tint.
            // States not listed here keep whatever values they had from the last state that set
            // them.
            if (enemyState == EnemyState.Normal || enemyState == EnemyState.Shooting || enemyState == EnemyState.Reloading)
            {
                // BossEye is left out so that its colour, speed and animation multiplier are not
                // forced back to normal here.
                if (enemyType != EnemyType.BossEye)
                {
                    currentAnimation.AnimationMultiplier = 1f;
                    verticalFlip = SpriteEffects.None;
                    MoveAcceleration = NormalMoveAcceleration;
                    this.color = Color.White;
                }
            }
            else if (enemyState == EnemyState.Angry)
            {
                currentAnimation.AnimationMultiplier = 1f;
                verticalFlip = SpriteEffects.None;
                MoveAcceleration = AngryMoveAcceleration;
                this.color = Color.Red;
            }
            else if (enemyState == EnemyState.Frozen_In_Time)
            {
                // Frozen_In_Time enemies are tinted grey and use FrozenMoveAcceleration.
                currentAnimation.AnimationMultiplier = 1f;
                verticalFlip = SpriteEffects.None;
                MoveAcceleration = FrozenMoveAcceleration;
                this.color = Color.Gray;
            }
            else if (enemyState == EnemyState.Stunned)
            {
                // The animation multiplier is not reset here. This lets UpdateStunned speed the
                // animation up while the stun runs, and it returns to 1 once the state goes back
                // to Normal, Shooting or Reloading.
                verticalFlip = SpriteEffects.FlipVertically;
                MoveAcceleration = FrozenMoveAcceleration;
                this.color = Color.White;
            }
            else if (enemyState == EnemyState.UpsideDown)
            {
                // Upside-down enemies are drawn flipped but move at the normal rate. The walker
                // code checks a different set of tiles for them.
                verticalFlip = SpriteEffects.FlipVertically;
                MoveAcceleration = NormalMoveAcceleration;
                this.color = Color.White;
            }

            // A watching Talker turns to face the player. It flips horizontally when the player is
            // to its left.
            if (enemyType == EnemyType.Talker && enemyState == EnemyState.Watching)
            {
                if ((level.Player.Position.X < position.X))
                    SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                else
                    SpriteEffectsRef = SpriteEffects.None;
            }
        }

        /// <summary>
        /// Updates the enemy if the enemy is not being picked up, for example does the enemy use gravity, or roam?
        /// </summary>
        private void HandleNotBeingPickedUp(GameTime gameTime)
        {
            //if its not a walker, then is cant move!!
            if (enemyMoveType == EnemyMoveType.noMove)
                movement = 0;

            //if its a freezer, and its not being picked up by the player, 
            //then check the tiles around for freezing?
            if (enemyType == EnemyType.Freezer)
            {
                // Snapshot of the position taken before the water check. The sideways shift below
                // is applied from this snapshot, not from the live position.
                Vector2 originalPosition = new Vector2(position.X, position.Y);

                //only apply gravity when the player is near
                if (Math.Abs(this.position.X - level.Player.Position.X) < 320)
                {
                    // The freezer's GravityFactor is set only once the player comes within 320 px
                    // horizontally. Nothing in this class changes it back.
                    this.GravityFactor = new Vector2(1f, 1f);
                }


                // Picks the tile the freezer stands in. When the sprite is flipped vertically, the
                // X index is rounded up; otherwise it is rounded down.
                int xTile;
                if (spriteEffects == SpriteEffects.FlipVertically)
                    xTile = (int)Math.Ceiling(this.position.X / Global.TileWidth);
                else
                    xTile = (int)Math.Floor(this.position.X / Global.TileWidth);
                int yTile = (int)Math.Ceiling(this.position.Y / Global.TileHeight);
                // Water that is not yet Impassable is treated as liquid. Touching it freezes the
                // surrounding tiles, unless the player is holding or carrying this freezer.
                Entity thisEntity = level.GetEntity(xTile, yTile);

                //if touching water -> freeze!
                if (thisEntity != null && thisEntity.IsWater && thisEntity.collisionType != CollisionType.Impassable
                    && this.level.Player.grabbedEnemy != this && this.level.Player.carriedEnemy != this)
                {
                    // The freezer is moved 64 px against its direction of travel, away from the
                    // water it just froze. If direction.X is 0, it moves +64.
                    Vector2 direction;
                    if (this.direction.X > 0)
                        direction = new Vector2(-64, 0);
                    else
                        direction = new Vector2(64, 0);
                    position = originalPosition + direction;
                    level.freezeSurroundingEntities(xTile, yTile);
                }

                //if there is water below that has been frozen for at least 3 seconds
                //then refreeze it
                Entity otherEntity = level.GetEntity(xTile, yTile + 1);
                // Water under the freezer that has been Impassable, meaning frozen, for more than
                // 3000 ms on its own freeze timer gets refrozen, so it stays solid while the
                // freezer stands on it.
                if (otherEntity != null && otherEntity.IsWater && otherEntity.collisionType == CollisionType.Impassable
                    && otherEntity.freezeTimer.CurrentMilliseconds > 3000)
                {
                    level.refreezeEntities(xTile, yTile + 1);
                }
            }


            //if its a flyer and not being picked up, then only apply physics
            if (enemyMoveType == EnemyMoveType.Flyer && !pickedUp && !grabbed)
            {
                // Flyers skip all walking, tile checks and sprite flipping and only run physics.
                // This applies only while they are not held.
                ApplyPhysics(gameTime);
                return;
            }


            //if its a gravity womp, then update its gravity slightly...
            if (enemyType == EnemyType.Gravity_Womp_Left)
            {
                // Sideways gravity tracks the player's vertical gravity. The Left womp takes the
                // negated value, so if the player's GravityFactor.Y is 1, this womp is pulled
                // toward negative X.
                this.GravityFactor = new Vector2(-level.Player.GravityFactor.Y, 0f);
                ApplyPhysics(gameTime);
                return;
            }
            if (enemyType == EnemyType.Gravity_Womp_Right)
            {
                // Mirror of the Left womp: the player's vertical gravity is applied along positive
                // X.
                this.GravityFactor = new Vector2(level.Player.GravityFactor.Y, 0f);
                ApplyPhysics(gameTime);
                return;
            }




            //if the enemy is not being picked up then it can walk
            if (!pickedUp && !grabbed && enemyMoveType == EnemyMoveType.Walker)
            {
                int checkHeight = 0;
                if (this.scale.Y > 1f)
                {
                    checkHeight += 1;
                }

                // Finds the tile column just ahead of the walker. For example, with X = 320, a box
                // width of 32, movement = 1 and 32-px tiles, offset is 320 + 32 + 12 = 364, tileX
                // is floor(364 / 32) − 1 = 10, and the checks below look at column 10 + 1 = 11.
                float offset = (Position.X + this.localBounds.Width / 1 * (int)movement);

                int tileX;
                int tileY;

                // Walking left uses ceiling and subtracts 12 px, while walking right uses floor
                // and adds 12 px, so both directions probe a little past the leading edge.
                if (this.movement < 0)
                {
                    offset -= 12;
                    tileX = (int)Math.Ceiling(offset / Global.TileWidth) - (int)this.movement;
                    tileY = (int)Math.Ceiling((Position.Y / Global.TileHeight));
                }
                else
                {
                    offset += 12;
                    // The row index also rounds down when moving right and up when moving left.
                    tileX = (int)Math.Floor(offset / Global.TileWidth) - (int)this.movement;
                    tileY = (int)Math.Floor((Position.Y / Global.TileHeight));
                }


                //If we are waiting, decrement the time
                if (waitTime > 0)
                {
                    // Waiting...
                    waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);

                    // Then we can move
                    if (waitTime <= 0.0f)
                    {
                        // after the timer has passed, the enemy will move the other way
                        movement *= -1;
                    }
                }
                //if not waiting, check for collision
                else
                {
                    // Wider enemies walking right look one more column ahead, since their box
                    // extends past the one-tile probe.
                    int widthDepth = 0;
                    if (movement > 0 && scale.X > 1)
                    {
                        widthDepth = 1;
                    }
                    // A walker on its feet pauses if any of these holds: the tile ahead at foot
                    // height is Impassable, the tile below the one ahead has collision value 0,
                    // or, for wide enemies, the tile a row higher is Impassable. Scale.Y shifts
                    // the rows checked for tall enemies.
                    if (enemyState != EnemyState.UpsideDown)
                    {
                        if ((level.GetCollision((int)tileX + (int)movement+widthDepth, (int)tileY + (int)this.scale.Y - 1) == CollisionType.Impassable)
                        || (level.GetCollision((int)tileX + (int)movement+widthDepth, (int)tileY + (int)this.scale.Y) == 0)
                        || (this.scale.X > 1f && level.GetCollision((int)tileX + (int)movement+widthDepth,
                        (int)tileY + (int)this.scale.Y - 2) == CollisionType.Impassable))
                        {
                            //if its a freezer and has water at the x y coord, then dont stop
                            if (enemyType == EnemyType.Freezer
                                && level.GetEntity((int)tileX + (int)movement+widthDepth,
                        (int)tileY + (int)this.scale.Y) != null
                                && level.GetEntity((int)tileX + (int)movement+widthDepth,
                        (int)tileY + (int)this.scale.Y).IsWater)
                            { }
                            else
                                waitTime = MaxWaitTime;
                        }
                    }
                    // An upside-down walker pauses if the tile ahead at its own row is Impassable,
                    // or if both that tile and the tile scale.Y rows above it have collision value
                    // 0.
                    if (enemyState == EnemyState.UpsideDown)
                    {
                        if ((level.GetCollision((int)tileX + (int)movement, (int)tileY) == CollisionType.Impassable)
                            || (level.GetCollision((int)tileX + (int)movement, (int)tileY) == 0 &&
                            level.GetCollision((int)tileX + (int)movement, (int)tileY - (int)this.scale.Y) == 0))
                            waitTime = MaxWaitTime;
                    }



                }

                //does the following for special enemies...

                switch (enemyType)
                {
                    // Vertical womps follow the player's vertical gravity on every frame. Up takes
                    // the negated value and Down the same value.
                    case EnemyType.Gravity_Womp_Up:
                        //check to see if gravity has been changed, just in case using player
                        this.GravityFactor = new Vector2(0f, -level.Player.GravityFactor.Y);
                        break;

                    case EnemyType.Gravity_Womp_Down:
                        //check to see if gravity has been changed, just in case using player
                        this.GravityFactor = new Vector2(0f, level.Player.GravityFactor.Y);
                        break;

                    case EnemyType.Foot:
                        // A Foot that was bouncing, for example after a throw landing, goes
                        // straight into the attack wind-up.
                        if (enemyState == EnemyState.Bounce)
                        {
                            enemyState = EnemyState.Prepping_For_Attack;
                        }

                        //updates foot so that it follows the player    
                        if (Math.Abs(level.Player.Position.X - this.position.X) > 5 && enemyState == EnemyState.Moving_Left_and_Right)
                        {
                            if (level.Player.Position.X < this.position.X)
                            {
                                position = new Vector2(position.X - 2, position.Y);
                            }
                            else if ((level.Player.Position.X > this.position.X))
                            {
                                position = new Vector2(position.X + 2, position.Y);
                            }
                        }

                        if (Math.Abs(level.Player.Position.X - this.position.X) < 5 && enemyState == EnemyState.Moving_Left_and_Right)
                        {
                            enemyState = EnemyState.Prepping_For_Attack;
                        }

                        // During the wind-up the Foot flashes while waitToAttackTimer counts its
                        // 3000 ms. When the timer is done it resets and the Foot drops.
                        if (enemyState == EnemyState.Prepping_For_Attack)
                        {
                            waitToAttackTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                            Flash();
                            if (waitToAttackTimer.Done)
                            {
                                waitToAttackTimer.Reset();
                                enemyState = EnemyState.Attacking_Down;
                            }
                        }
                        else if (enemyState == EnemyState.Attacking_Down)
                        {
                            // The drop moves 10 px per frame. Once Y passes 5820, the Foot
                            // switches to rising on the next frame, though it still moves down 10
                            // px on this frame.
                            if (this.position.Y > 5820)
                            {
                                this.enemyState = EnemyState.Moving_Up;
                            }

                            color = Color.White;
                            position = new Vector2(position.X, position.Y + 10);
                        }
                        else if (enemyState == EnemyState.Moving_Up)
                        {
                            // The rise moves 5 px per frame until Y reaches 5504. Then Y snaps to
                            // exactly 5504 and the Foot goes back to tracking the player.
                            if (this.position.Y > 5504)
                            {
                                position = new Vector2(position.X, position.Y - 5);
                            }
                            else
                            {
                                position = new Vector2(position.X, 5504);
                                enemyState = EnemyState.Moving_Left_and_Right;
                            }
                        }
                        break;
                }


                //update the physics of the enemy object
                ApplyPhysics(gameTime);

                //if its not being picked up or grabbed then update its sprite
                if (!pickedUp && !grabbed)
                {
                    // Only enemies standing on something, or of the listed types, face their
                    // direction of travel. If direction.X is 0, the current sprite effects are
                    // kept.
                    if (isOnSomething ||
                         (this.enemyType == EnemyType.FloorCeilingClinger) ||
                        this.enemyType == EnemyType.Bits ||
                        this.enemyType == EnemyType.Bullet ||
                        this.enemyType == EnemyType.Fireball_Left ||
                        this.enemyType == EnemyType.Fireball_Right ||
                        this.enemyType == EnemyType.SpikeFallingBreakableBits)
                    {
                        if (this.Direction.X > 0)
                        {
                            // Flipping horizontally faces right, and verticalFlip keeps stunned
                            // and upside-down enemies drawn flipped.
                            this.spriteEffects = SpriteEffects.FlipHorizontally | verticalFlip;
                        }
                        else if (this.Direction.X < 0)
                        {
                            this.spriteEffects = verticalFlip;
                        }
                    }
                    
                }



                // Handles landing after physics has run. A thrown walker that touches ground
                // starts a bounce path on the side it was travelling, and a bouncing walker that
                // lands again returns to oldEnemyState.
                if (isOnSomething)
                {
                    //update the position of the enemy after thrown
                    if (this.enemyState == EnemyState.Thrown)
                    {
                        if (this.direction.X < 0)
                        {
                            // ResetPaths must come before the assignment, because it sets pathMove
                            // to null.
                            ResetPaths();
                            pathMove = bounceLeft;
                        }
                        else if (this.direction.X > 0)
                        {
                            ResetPaths();
                            pathMove = bounceRight;
                        }
                        enemyState = EnemyState.Bounce;
                    }
                    else if (this.enemyState == EnemyState.Bounce)
                    {
                        enemyState = oldEnemyState;
                    }
                    // Every landing writes back the acceleration saved by notifyGrabbed or
                    // notifyPickUp, which undoes the zero set by notifyThrown.
                    MoveAcceleration = this.previousMoveAcceleration;


                }
            }
            //if the enemy is a jumper...
            else if (!pickedUp && !grabbed && enemyMoveType == EnemyMoveType.Jumper)
            {
                // A jumper standing on something always turns to face the player before jumping.
                if (isOnSomething)
                {
                    // Update our position
                    if (level.Player.Position.X < this.position.X)
                    {
                        spriteEffects = verticalFlip;
                        movement = -1;
                    }
                    else
                    {
                        spriteEffects = SpriteEffects.FlipHorizontally | verticalFlip;
                        movement = 1;
                    }

                    // Update clears isJumping at the end of every frame, so this branch calls
                    // DoJump on each frame that the jumper starts on something.
                    if (!isJumping)
                    {
                        MaxJumpTimeI = 3.7f;
                        JumpLaunchDirectionI = -5300f;

                        this.isJumping = true;
                        DoJump(-2000f, gameTime);
                    }
                    // A jumper within 300 px of the player uses the lower acceleration and fall
                    // speed. Between 300 and 700 px it uses the higher ones. Beyond 700 px it
                    // keeps whatever values it had last.
                    if (Math.Abs(level.Player.Position.X - this.position.X) < 300)
                    {
                        MoveAcceleration = 7000;
                        MaxFallSpeed = 600f;
                    }
                    else if (Math.Abs(level.Player.Position.X - this.position.X) < 700)
                    {
                        MoveAcceleration = 12000;
                        MaxFallSpeed = 1500f;
                    }
                }

                // update physics
                ApplyPhysics(gameTime);


            }
            else if (!pickedUp && !grabbed)
            {
                //update the position of the enemy after thrown
                ApplyPhysics(gameTime);

                // For other move types, physics runs first and the landing test follows. A thrown
                // object returns to its old state and is drawn unflipped.
                if (isOnSomething == true)
                {
                    if (this.enemyState == EnemyState.Thrown)
                    {
                        enemyState = oldEnemyState;
                        this.SpriteEffectsRef = SpriteEffects.None;
                    }

                    MoveAcceleration = this.previousMoveAcceleration;
                }

                // A stunned Shooter is drawn upside down and skips the facing rule below.
                if (enemyType == EnemyType.Shooter && enemyState == EnemyState.Stunned)
                {
                    spriteEffects = spriteEffects | verticalFlip;
                    return;
                }
                else if (enemyType == EnemyType.Shooter)
                {
                    if (enemyState == EnemyState.Shooting || enemyState == EnemyState.Reloading)
                    {
                        // While firing, a Shooter's facing is fixed by its Type string: a value of
                        // "81" faces FlipHorizontally and any other faces None. Shoot reads this
                        // to choose the bullet's direction.
                        if (Type == "81")
                        {
                            SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                        }
                        else
                        {
                            SpriteEffectsRef = SpriteEffects.None;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Updates the enemy based on its collision entity
        /// </summary>
        private void UpdateFromAnimatedCollisionObject(Int32 milliseconds)
        {
            // The source rectangle follows the current animation frame before the shrink, rotation
            // and pulsate steps change how it is drawn.
            sourceRectangle = currentAnimation.FrameList[
                      currentAnimation.CurrentFrameIndex].TextureLocation;
            //check to see if enemy shrinks or grows
            UpdateShrinkAmount(milliseconds);

            //check to see if enemy rotates
            UpdateRotation();

            // Pulsating runs even when the enemy is off screen, so the scale keeps changing there.
            UpdatePulsateTimer(milliseconds);

            //before updating, check to see if the object is on screen... 
            //if it is -> update it, otherwise -> dont
            if (this.okayToUpdatePath || (this.Visible
                && this.position.X + GameStateManagement.GraphicsProcessing.Camera.offSet.X < Global.updateMaxX
                && this.position.X + GameStateManagement.GraphicsProcessing.Camera.offSet.X > Global.updateMinX
                && this.position.Y + GameStateManagement.GraphicsProcessing.Camera.offSet.Y < Global.updateMaxY
                && this.position.Y + GameStateManagement.GraphicsProcessing.Camera.offSet.Y > Global.updateMinY))
            {
                // Frozen enemies keep their current animation frame, but their homing and path
                // movement still update.
                if (enemyState != EnemyState.Frozen_In_Time && enemyState != EnemyState.Frozen)
                {
                    currentAnimation.Update(milliseconds);
                }
                UpdateHoming(milliseconds);
                UpdatePathLoc(milliseconds);
                touchingPlayer = false;
            }
        }

        /// <summary>
        /// The scale changes by 0.01 on both axes every frame, in the direction given by grow. grow
        /// is flipped each time pulsateTimer finishes. At 60 frames per second over a 500 ms
        /// half-cycle, that is about 30 steps, or 0.3 of scale.
        /// </summary>
        public void UpdatePulsateTimer(int milliseconds)
        {
            if (this.Pulsate)
            {
                if (grow)
                {
                    scale = new Vector2(scale.X + 0.01f, scale.Y + 0.01f);
                }
                else
                {
                    scale = new Vector2(scale.X - 0.01f, scale.Y - 0.01f);
                }

                // Without a timer, the scale keeps changing in one direction for as long as
                // Pulsate stays on.
                if (pulsateTimer != null)
                {
                    this.pulsateTimer.Update(milliseconds);

                    if (this.pulsateTimer.Done)
                    {
                        this.grow = !grow;
                        this.pulsateTimer.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Counts down only while the enemy is Frozen. It runs before Update's off-screen check, so
        /// frozen enemies thaw even when off camera.
        /// </summary>
        public override void UpdateFreezeTimer(int milliseconds)
        {

            if (freezeTimer != null && enemyState == EnemyState.Frozen)
            {
                freezeTimer.Update(milliseconds);
                // After 70 % of the 7000 ms freeze, that is after 4900 ms, the enemy flashes
                // yellow and blue as a warning.
                if (freezeTimer.PercentDone() > 0.7f)
                {
                    this.Flash(Color.Yellow, Color.Blue);
                }

                // The level unfreezes the enemy once the timer is done. The timer is reset first,
                // so the next freeze starts a full 7000 ms again.
                if (freezeTimer.Done)
                {
                    color = Color.White;
                    this.freezeTimer.Reset();
                    level.unfreezeEnemy(this);
                }
            }
        }

        /// <summary>
        /// The order matters here. lastPosition is saved before anything moves, and the death and
        /// freeze timers run before the Frozen check, so frozen or off-screen enemies can still
        /// thaw and die.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //keep track of the last position for the previous position thing...
            lastPosition = position;

            //timers!!
            UpdateDeathTimer((int)gameTime.ElapsedGameTime.TotalMilliseconds);
            UpdateFreezeTimer((int)gameTime.ElapsedGameTime.TotalMilliseconds);

            // A frozen enemy does nothing else this frame: no animation, physics, stun or
            // shooting.
            if (enemyState == EnemyState.Frozen)
                return;

            //before updating, check to see if the object is on screen... 
            //if it is -> update it, otherwise -> dont
            if (this.okayToUpdatePath || (this.Visible
                && this.position.X + GameStateManagement.GraphicsProcessing.Camera.offSet.X < Global.updateMaxX
                && this.position.X + GameStateManagement.GraphicsProcessing.Camera.offSet.X > Global.updateMinX
                && this.position.Y + GameStateManagement.GraphicsProcessing.Camera.offSet.Y < Global.updateMaxY
                && this.position.Y + GameStateManagement.GraphicsProcessing.Camera.offSet.Y > Global.updateMinY))
            {
                //update animation object and homing stuff!!
                UpdateFromAnimatedCollisionObject((int)gameTime.ElapsedGameTime.TotalMilliseconds);

                // UpdateState runs before movement so that the acceleration and flip it sets are
                // used by this frame's physics and sprite facing.
                UpdateState();

                HandleNotBeingPickedUp(gameTime);

                UpdateStunned(gameTime);

                UpdateShooting((int)gameTime.ElapsedGameTime.TotalMilliseconds);

                // Cleared at the end of every frame. The jumper branch tests it on the next frame.
                isJumping = false;

            }
        }

        /// <summary>
        /// Counts down the 5000 ms stun. Once 40 % of it has passed, that is after 2000 ms, the
        /// animation multiplier grows by 0.05 every frame until the stun ends.
        /// </summary>
        public virtual void UpdateStunned(GameTime gameTime)
        {
            int ms = gameTime.ElapsedGameTime.Milliseconds;
            if (enemyState == EnemyState.Stunned && hurtTimer != null)
            {
                hurtTimer.Update(ms);
                // The result is a fraction between 0 and 1. For example, 3000 / 5000 gives 0.6.
                float percentDone = ((float)hurtTimer.CurrentMilliseconds / (float)hurtTimer.MaxMilliseconds);

                if (percentDone > .8)
                {
                    currentAnimation.AnimationMultiplier += 0.05f;
                }
                else if (percentDone > .6)
                {
                    currentAnimation.AnimationMultiplier += 0.05f;
                }
                else if (percentDone > .4)
                {
                    currentAnimation.AnimationMultiplier += 0.05f;
                }

                // When the stun ends, the enemy returns to the state saved in oldEnemyState and
                // the timer is ready for the next stun.
                if (hurtTimer.Done)
                {
                    hurtTimer.Reset();
                    enemyState = oldEnemyState;
                }
            }
        }

        /// <summary>
        /// Runs every frame, before any other update and even for frozen or off-screen enemies,
        /// once a deathTimer has been assigned.
        /// </summary>
        public virtual void UpdateDeathTimer(int milliseconds)
        {
            if (deathTimer != null)
            {
                deathTimer.Update(milliseconds);

                if (deathTimer.Done)
                {
                    deathTimer.Reset();
                    this.level.removeEnemyFromEnemies(this);
                }
            }
        }

        /// <summary>
        /// Alternates between Shooting and Reloading. Each finished shooting timer fires one shot
        /// and switches to Reloading, and each finished reload switches back. A held enemy does not
        /// advance either timer.
        /// </summary>
        public virtual void UpdateShooting(int milliseconds)
        {
            if (pickedUp || grabbed)
                return;

            if (enemyState == EnemyState.Shooting )
            {
                if (shootingTimer != null)
                {
                    shootingTimer.Update(milliseconds);
                    if (shootingTimer.Done)
                    { 
                        Shoot();
                        shootingTimer.Reset();
                        enemyState = EnemyState.Reloading;
                    }
                }
            }
            else if (enemyState == EnemyState.Reloading)
            {
                if (reloadTimer != null)
                {
                    reloadTimer.Update(milliseconds);
                    if (reloadTimer.Done)
                    {
                        reloadTimer.Reset();
                        enemyState = EnemyState.Shooting;
                    }
                }
            }
        }

        /// <summary>
        /// Spawns projectiles through the level's entityFactory. The type of projectile, its start
        /// offset and its path depend on enemyType. Other enemy types fire nothing.
        /// </summary>
        public void Shoot()
        {
            if (this.enemyType == EnemyType.Shooter)
            {
                Enemy bullet = level.entityFactory.getAvailableEnemy(position + shootingLocation,
                    "Bullet", level);

                int direction;
                // The bullet goes right only when the sprite effects are exactly FlipHorizontally.
                // Any other value, including a combination with a vertical flip, sends it left.
                if (spriteEffects == SpriteEffects.FlipHorizontally)
                {
                    direction = 1;
                }
                else
                {
                    direction = -1;
                }

                // The bullet's direction is (±5000, −500). notifyThrown then puts it in the Thrown
                // state with zero acceleration.
                bullet.Direction = new Vector2(direction * 5000, -500f);
                bullet.notifyThrown();
                if (bulletPath != null)
                {
                    bulletPath.Reset();
                }
                bullet.pathMove = bulletPath;
                bullet.pathMove.Reset();
                ScreenManager.audioManager.PlaySound("EnemySpittingNew", 0.5f, 0f, 0f, false);
            }
            else if(this.enemyType == EnemyType.Fireball_Shooter_Left)
            {
                // Fireballs spawn one tile to the side of the shooting location, on the side they
                // will travel, and follow this enemy's left or right path.
                Enemy bullet = level.entityFactory.getAvailableEnemy(position + shootingLocation-new Vector2(Global.TileWidth, 0),
                    "460", level);
                bullet.pathMove = this.leftPath;
                bullet.pathMove.Reset();
                ScreenManager.audioManager.PlaySound("Fireball", 0.5f);
            }
            else if(this.enemyType == EnemyType.Fireball_Shooter_Right)
            {
                Enemy bullet = level.entityFactory.getAvailableEnemy(position + shootingLocation+new Vector2(Global.TileWidth, 0),
                    "460", level);
                bullet.pathMove = this.rightPath;
                bullet.pathMove.Reset();
                ScreenManager.audioManager.PlaySound("Fireball", 0.5f);
            }
            else if (enemyType == EnemyType.LeftHand)
            {
                // A LeftHand enemy whose Type string is "LeftHand" fires to the left. Any other
                // Type fires to the right.
                if (Type == "LeftHand")
                {
                    Enemy b = level.entityFactory.getAvailableEnemy(position + shootingLocation - new Vector2(Global.TileWidth, 0),
                        "528", level);
                    b.pathMove = leftPath;
                    b.pathMove.Reset();
                    ScreenManager.audioManager.PlaySound("Fireball", 0.5f);
                }
                else
                {
                    Enemy b = level.entityFactory.getAvailableEnemy(position + shootingLocation + new Vector2(Global.TileWidth, 0),
                        "528", level);
                    b.pathMove = rightPath;
                    b.pathMove.Reset();
                    ScreenManager.audioManager.PlaySound("Fireball", 0.5f);
                }
            }
        }
          
        /// <summary>
        /// What to do when two enemies collide!
        /// </summary>
        public virtual void OnCollision(Enemy collidedWith)
        {
            // Applies effects on this enemy when it touches another enemy. Bullets and Bits on
            // either side are ignored. Heart, Invisible_Flipper and Smoke are ignored only when
            // they are this enemy.
            if (collidedWith == null)
            {
                return;
            }

            if (this.enemyType == EnemyType.Bullet || collidedWith.enemyType == EnemyType.Bullet ||
                this.enemyType == EnemyType.Bits || collidedWith.enemyType == EnemyType.Bits
                || enemyType == EnemyType.Heart || enemyType == EnemyType.Invisible_Flipper
                || enemyType == EnemyType.Smoke)
            {
                return;
            }

            // Touching an Invisible_Flipper only swaps the vertical path of Fire and LeftHand
            // enemies, and only after more than 500 ms on the current path, so a single touch does
            // not flip them back and forth.
            if (collidedWith.enemyType == EnemyType.Invisible_Flipper)
            {
                if (enemyType == EnemyType.Fire)
                {
                    if (pathMove.PassedMilliseconds > 500)
                    {
                        if (this.pathMove == UpAndDownPath2)
                        {
                            ResetPaths();
                            this.pathMove = this.downAndUpPath;
                            
                            // A Fire enemy is drawn flipped on the downward path and unflipped on
                            // the upward one. A LeftHand enemy is always set unflipped.
                            this.spriteEffects = SpriteEffects.FlipVertically;
                        }
                        else if (this.pathMove == DownAndUpPath)
                        {
                            ResetPaths();
                            this.pathMove = this.upAndDownPath2;
                            this.spriteEffects = SpriteEffects.None;
                        }
                    }
                }
                else if (enemyType == EnemyType.LeftHand)
                {
                    if (pathMove.PassedMilliseconds > 500)
                    {
                        if (this.pathMove == UpAndDownPath2)
                        {
                            ResetPaths();
                            this.pathMove = this.downAndUpPath;
                        }
                        else if (this.pathMove == DownAndUpPath)
                        {
                            ResetPaths();
                            this.pathMove = this.upAndDownPath2;
                        }
                        this.spriteEffects = SpriteEffects.None;
                    }
                }
                return;
            }

            //set the local width and height for the bounding rectangle of this enemy
            Rectangle boundingBox = this.BoundingRectangle;
            // An other enemy with collision type Empty causes no reaction at all. Only
            // previousBottom is updated.
            if (collidedWith.collisionType != CollisionType.Empty)
            {
                Rectangle otherBounds = collidedWith.BoundingRectangle;
                // Calculate the depth of the intersection between the entity and this enemy
                Vector2 depth = RectangleExtensions.GetIntersectionDepth(boundingBox, otherBounds);

                // A thrown enemy that hits something moves back to where it was before this frame
                // and bounces off. One that hits while already bouncing rebounds again but goes
                // back to its old state.
                if (enemyState == EnemyState.Thrown)
                {
                    //if this object is being thrown
                    this.position = lastPosition;
                    Rebound();
                }
                else if (enemyState == EnemyState.Bounce)
                {
                    //if this object is being thrown and touches another object
                    this.position = lastPosition;
                    ReboundSecond();
                }

                //if the enemy collides with another enemy while being thrown
                if (collidedWith.enemyState == EnemyState.Thrown || collidedWith.enemyState == EnemyState.Bounce
                    || collidedWith.grabbed == true)
                {
                    // Everything from here on runs only when the other enemy is thrown, bouncing
                    // or grabbed, meaning it is being used as a weapon. A Time_Freezer toggles
                    // this enemy in and out of Frozen_In_Time.
                    if (collidedWith.enemyType == EnemyType.Time_Freezer)
                    {
                        ScreenManager.audioManager.PlaySound("EnemiesCollidingNew");
                        if (this.enemyState == EnemyState.Frozen_In_Time)
                        {
                            enemyState = this.oldEnemyState;
                        }
                        else
                        {
                            this.enemyState = EnemyState.Frozen_In_Time;
                        }
                    }
                    else if (collidedWith.enemyType == EnemyType.Drill)
                    {
                        // A drill breaks a Drillable enemy when the drill's X scale is at least as
                        // large as the target's. It also hurts BossEye and Boss3Eye.
                        ScreenManager.audioManager.PlaySound("EnemiesCollidingNew");
                        if (this.enemyType == EnemyType.Drillable)
                        {
                            if (collidedWith.scale.X >= this.scale.X)
                            {
                                ScreenManager.audioManager.PlaySound("RockBreak", 0.3f);
                                // Two pieces are spawned at this enemy's position divided by the
                                // tile width. One takes the left break path and the other the
                                // right.
                                Enemy enemy1 = level.entityFactory.getAvailableEnemy(
                                    this.Position / Global.TileWidth, "180", level);

                                Enemy enemy2 = level.entityFactory.getAvailableEnemy(
                                    this.Position / Global.TileWidth, "180", level);

                                enemy1.PathMove = enemy1.LeftBreakPath;
                                enemy2.PathMove = enemy2.RightBreakPath;

                                // Pieces of a large Drillable enemy are drawn at double scale.
                                if (this.scale.X > 1)
                                {
                                    enemy1.scale = Vector2.One * 2f;
                                    enemy2.scale = Vector2.One * 2f;
                                }

                                // The broken enemy is removed by nulling its slot in
                                // level.enemies. The loop stops at the first match.
                                for (int i = 0; i < level.enemies.Length; i++)
                                {
                                    if (level.enemies[i] == this)
                                    {
                                        level.enemies[i] = null;
                                        break;
                                    }
                                }
                            }

                            // Unless the drill is being held, it bounces off the wall it hit, and
                            // the method returns early, so previousBottom is not updated.
                            if (!collidedWith.grabbed && collidedWith.direction.X >= 0)
                            {
                                collidedWith.Rebound();
                                return;
                            }
                            else if (!collidedWith.grabbed)
                            {
                                collidedWith.Rebound();
                                return;
                            }
                        }
                        else if (this.enemyType == EnemyType.BossEye)
                        {
                            enemyState = EnemyState.EyeHurt;
                        }
                        else if (this.enemyType == EnemyType.Boss3Eye)
                        {
                            enemyState = EnemyState.EyeHurt;
                        }
                    }
                    else if (collidedWith.enemyType == EnemyType.Freezer)
                    {
                        // A Freezer freezes anything it hits except Drillable enemies and enemies
                        // that are already frozen.
                        if (this.enemyState != EnemyState.Frozen && this.enemyType !=
                            EnemyType.Drillable)
                        {
                            level.freezeEnemy(this);
                        }
                    }

                    else if (collidedWith.enemyType == EnemyType.Shrinker_Grower &&
                        this.enemyType != EnemyType.Drillable)
                    {
                        ScreenManager.audioManager.PlaySound("EnemiesCollidingNew");
                        // A Shrinker_Grower toggles the target's size. At double scale the target
                        // shrinks to 1 and moves down one tile so its base stays in place.
                        if (scale == Vector2.One * 2f)
                        {
                            this.scale = Vector2.One;
                            position = new Vector2(position.X, position.Y + Global.TileHeight);
                        }
                        else
                        {
                            // The target only grows if its own tile and the tiles to its left,
                            // above it and diagonally up-left are all free, so the doubled box
                            // does not end up inside a wall.
                            int tileX = (int)position.X / Global.TileWidth;
                            int tileY = (int)position.Y / Global.TileHeight;
                            if (level.GetCollision(tileX, tileY) != CollisionType.Impassable &&
                                level.GetCollision(tileX - 1, tileY) != CollisionType.Impassable &&
                                level.GetCollision(tileX, tileY - 1) != CollisionType.Impassable &&
                                level.GetCollision(tileX - 1, tileY - 1) != CollisionType.Impassable)
                            {
                                this.scale = Vector2.One * 2f;
                                // Growing moves the enemy up one tile to make room. The doubled
                                // rectangle pushes the grower out, and then the grower rebounds.
                                position = new Vector2(position.X, position.Y - Global.TileHeight);
                                Rectangle rectangle = new Rectangle((int)position.X, (int)position.Y,
                                    BoundingRectangle.Width * 2, BoundingRectangle.Height * 2);
                                rectangle.resolveCollision(collidedWith);

                                collidedWith.Rebound();
                            }
                        }

                        BoundingRectangle.resolveCollision(collidedWith);
                    }
                    else if (this.enemyState == EnemyState.Stunned)
                    {
                        // Being hit while stunned wakes the enemy, returning it to oldEnemyState.
                        ScreenManager.audioManager.PlaySound("EnemiesCollidingNew");
                        this.enemyState = oldEnemyState;
                    }
                    else if (this.enemyState == EnemyState.Normal || this.enemyState == EnemyState.Shooting ||
                        this.enemyState == EnemyState.Reloading)
                    {
                        // Being hit while Normal, Shooting or Reloading stuns the enemy.
                        // UpdateStunned later returns it to oldEnemyState.
                        ScreenManager.audioManager.PlaySound("EnemiesCollidingNew");
                        this.enemyState = EnemyState.Stunned;
                    }
                }
            }

            //update the previous bottom of this enemy
            previousBottom = boundingBox.Bottom;
        }

        /// <summary>
        /// Sends a thrown enemy back the way it came. If its current path is a leftward throw or
        /// bounce, it gets reverseReboundPath, which has positive X; any other path, including
        /// none, gets forwardReboundPath.
        /// </summary>
        public void Rebound()
        {
            // pathMove has to be compared before ResetPaths is called, because that call sets
            // pathMove to null.
            if (this.pathMove == throwLeft || this.pathMove == throwLeftHard || this.pathMove == bounceLeft)
            {
                ResetPaths();
                this.pathMove = reverseReboundPath;
            }
            else
            {
                ResetPaths();
                this.pathMove = forwardReboundPath;
            }

            // Entering Bounce means that the next landing in the walker code returns the enemy to
            // oldEnemyState.
            this.enemyState = EnemyState.Bounce;
        }

        /// <summary>
        /// Chooses the same rebound path as Rebound but returns the enemy to oldEnemyState at once
        /// instead of staying in Bounce.
        /// </summary>
        public void ReboundSecond()
        {
            if (this.pathMove == throwLeft || this.pathMove == throwLeftHard || this.pathMove == bounceLeft)
            {
                ResetPaths();
                this.pathMove = reverseReboundPath;
            }
            else
            {
                ResetPaths();
                this.pathMove = forwardReboundPath;
            }

            this.enemyState = oldEnemyState;

        }

        /// <summary>
        /// Clears pathMove and sets each reusable movement path back to its start, so a path taken
        /// again does not resume halfway. The three bullet paths are left as they are.
        /// </summary>
        public void ResetPaths()
        {
            pathMove = null;
            reverseReboundPath.Reset();
            forwardReboundPath.Reset();
            bounceUpPath.Reset();
            reverseBounceUpPath.Reset();
            rightBreak.Reset();
            leftBreak.Reset();
            moveUpPath.Reset();
            upAndDownPath.Reset();
            upAndDownPath2.Reset();
            downAndUpPath.Reset();
            leftPath.Reset();
            rightPath.Reset();
            throwRight.Reset();
            throwLeft.Reset();
            bounceRight.Reset();
            bounceLeft.Reset();
            throwRightHard.Reset();
            throwLeftHard.Reset();
        }

        /// <summary>
        /// Draws the enemy only inside a screen-space window from −300 to 1300 in X and from −100
        /// to 800 in Y after the camera offset is added. shakeValue shifts the drawing without
        /// moving the enemy.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Vector2 shakeValue)
        {
            if (visible && this.position.X + GameStateManagement.GraphicsProcessing.Camera.offSet.X < 1300
                && this.position.X + GameStateManagement.GraphicsProcessing.Camera.offSet.X > -300
                && this.position.Y + GameStateManagement.GraphicsProcessing.Camera.offSet.Y < 800
                && this.position.Y + GameStateManagement.GraphicsProcessing.Camera.offSet.Y > -100)
            {
                spriteBatch.Draw(texture, position + GameStateManagement.GraphicsProcessing.Camera.offSet + shakeValue, sourceRectangle, color,
                     rotation, origin, scale, spriteEffects, layer);

            }

            // Debug drawing adds a copy at the raw world position with no camera offset, a black
            // marker tile at the draw position, and a pink rectangle over the collision box.
            if (debug == true)
            {
                //draw enemy
                spriteBatch.Draw(texture, new Vector2(position.X, position.Y), sourceRectangle, color, rotation,
                    origin, scale, spriteEffects, layer);

                //draw origin bullet
                spriteBatch.Draw(texture, position + GameStateManagement.GraphicsProcessing.Camera.offSet + shakeValue, new Rectangle(15 * Global.TileWidth, 4 * Global.TileHeight, Global.TileWidth, Global.TileHeight), Color.Black,
                    0f, Vector2.Zero, Vector2.One, spriteEffects, layer + 0.000001f);

                //draw the predicted hit box of the collision object
                spriteBatch.Draw(texture, new Rectangle(BoundingRectangle.X + (int)GameStateManagement.GraphicsProcessing.Camera.offSet.X, BoundingRectangle.Y + (int)GameStateManagement.GraphicsProcessing.Camera.offSet.Y, this.BoundingRectangle.Width,
                    BoundingRectangle.Height), new Rectangle(15 * Global.TileWidth, 4 * Global.TileHeight, Global.TileWidth, Global.TileHeight), Color.Pink,
                     0f, Vector2.Zero, this.spriteEffects, layer + 0.000001f);

            }

        }

        /// <summary>
        /// Set by notifyTalkedTo and cleared by reconstruct.
        /// </summary>
        public bool TalkedTo
        {
            get { return talkedTo; }
            set { talkedTo = value; }
        }

        /// <summary>
        /// Tell this enemy it was talked to
        /// </summary>
        public void notifyTalkedTo()
        {
            // Enemies of any type other than Talker ignore the call.
            if (enemyType == EnemyType.Talker)
            {
                talkedTo = true;
            }
        }

        /// <summary>
        /// Spawns a size.X by size.Y grid of smoke enemies, spaced 32 px apart from the given
        /// position. For example, size (2, 1) spawns two, at position and at position + (32, 0).
        /// The sound plays once, even for an empty grid.
        /// </summary>
        public void spawnSmoke(Vector2 position, Vector2 size) 
        {
            for (int i = 0; i < size.X; i++)
            {
                for (int j = 0; j < size.Y; j++)
                {
                    Vector2 enemyPosition = new Vector2(position.X + (i * 32), position.Y + (j * 32));
                    Enemy enemy1 = level.entityFactory.getAvailableEnemy(
                        enemyPosition,
                        "SmokeLeft",
                        level);
                }
            }
            ScreenManager.audioManager.PlaySound("SmokeSpawn");
        }

        /// <summary>
        /// Reinitialises this instance for a new type, position and level. It clears the held,
        /// pulsate, talk and path flags, resets the stun, freeze and attack timers, and resets the
        /// move type and states to their defaults.
        /// </summary>
        public virtual void reconstruct(Vector2 position, Texture2D texture, String type, CollisionType collisionType, Level level, EnemyType enemyType,
            int movement, float moveAcceleration, String[] dialogue)
        {
            this.originalPosition = position;

            //jump things
            this.MaxJumpTime = .35f;
            // reconstruct uses a jump time of 0.35 s. The jumper branch later sets its own values
            // through MaxJumpTimeI and JumpLaunchDirectionI.
            this.JumpLaunchDirection = -5300;

            // The freeze timer is restarted so that a reused enemy does not carry time from an
            // earlier freeze.
            this.freezeTimer.Reset();
            // So are the wall pause, the stun and the wait before an attack.
            this.waitTime = 0f;
            this.hurtTimer.Reset();
            this.waitToAttackTimer.Reset();

            this.talkedTo = false;

            //puslate
            this.grow = false;
            this.Pulsate = false;

            //paTH
            this.OkayToUpdatePath = false;

            // Clearing both flags means the movement code treats the reused enemy as free. No
            // saved acceleration from an earlier grab is carried over, since
            // previousMoveAcceleration is reset below.
            this.grabbed = false;
            this.pickedUp = false;


            // The appearance is reset to defaults: no direction, white tint, no rotation, unit
            // scale, no flip, and the enemy layer.
            Position = position;
            Direction = Vector2.Zero;
            Color = Color.White;
            Texture = texture;
            Rotation = 0;
            Scale = Vector2.One;
            SpriteEffectsRef = SpriteEffects.None;
            Layer = Global.enemyLayer;
            Active = true;
            // The animation is looked up from the type string. It must be set before
            // SourceRectangle and the local bounds below, because both read from it.
            this.CurrentAnimation = AnimationFactory.getAnimation(type);
            this.currentAnimation.HoldLastFrame = false;
            this.currentAnimation.Looped = true;
            this.currentAnimation.Visible = true;

            this.SourceRectangle = currentAnimation.SourceRectangle;
            this.Visible = true;
            this.Origin = Vector2.Zero;
            this.CurrentAnimation.CurrentFrameIndex = 0;
            this.Speed = 0;
            this.collisionType = collisionType;
            this.level = level;
            Type = type;

            // As in the constructor, angry acceleration is set to twice the normal rate, and the
            // saved acceleration starts equal to the live one.
            this.movement = movement;
            this.MoveAcceleration = moveAcceleration;
            this.NormalMoveAcceleration = moveAcceleration;
            this.AngryMoveAcceleration = moveAcceleration * 2f;
            this.previousMoveAcceleration = moveAcceleration;

            // The death countdown is cleared so that the reused enemy is not removed by an earlier
            // countdown.
            deathTimer = null;

            this.enemyState = EnemyState.Normal;
            this.oldEnemyState = EnemyState.Normal;
            // Every reconstructed enemy starts as a Walker. Code that needs another move type has
            // to set it after this call.
            enemyMoveType = EnemyMoveType.Walker;
            this.enemyType = enemyType;

            this.pathMove = null;

            // The enemy starts as standing on something, so the first-frame landing logic runs as
            // if it were on the ground.
            isOnSomething = true;

            this.previousBottom = 0;

            this.dialogue = dialogue;
            obeyGravity = true;

            verticalFlip = SpriteEffects.None;

            int width = currentAnimation.FrameList[0].TextureLocation.Width;

            int height = currentAnimation.FrameList[0].TextureLocation.Height;

            // Unlike the constructor, the box here is inset 4 px on each side. A 32-px-wide frame
            // gives localX 4 and width 24, with the full frame height.
            int localWidth = width - 8;
            int localX = 4;
            int localHeight = height;
            int localY = height - localHeight;
            this.localBounds = new Rectangle(localX, localY, localWidth, localHeight);
        }

    }
}
