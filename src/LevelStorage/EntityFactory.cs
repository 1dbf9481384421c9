/*
 * Keeps two fixed-size object pools, one of Entity and one of Enemy, which the constructor fills
 * completely so that objects are reused during play instead of being created. Callers ask for an
 * object by a type string and a location. The typed getAvailableEntity and getAvailableEnemy claim
 * a free slot through the untyped search, reset it, and branch on the string to LoadTile or
 * LoadEnemyTile. Those two turn tile coordinates into pixels, call the object's reconstruct, and
 * let the case set per-type fields afterwards. A slot is free while its Visible flag is false, and
 * makeInvisible clears that flag to give an enemy back. Talker cases read dialogue through the
 * stored player's level, so that level must exist before such types are requested.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.Gameplay;
using GameStateManagement.GraphicsProcessing;

namespace GameStateManagement.LevelStorage
{
    public class EntityFactory
    {
        /// <summary>
        /// Pool of plain tile entities. After construction it holds MAX_ENTITIES objects.
        /// EntityArray hands out this same list, so changes a caller makes to it are changes to the
        /// pool that the searches walk.
        /// </summary>
        private List<Entity> entityArray = new List<Entity>();
        /// <summary>
        /// Pool of enemies, holding MAX_ENEMIES objects after construction. It is also the list
        /// that makeInvisible scans and that EnemyArray exposes.
        /// </summary>
        private List<Enemy> enemyArray = new List<Enemy>();
        /// <summary>
        /// Start point for the next enemy search. getAvailableEnemy brings it back into 0..Count-1
        /// with a modulo on every hit, so, unlike the entity cursor, it stays in range unless the
        /// NextEnemySlot setter moves it out.
        /// </summary>
        int nextEnemySlot = 0;
        /// <summary>
        /// Cursor for where the next entity search starts. It goes up by one on each hit and is
        /// never wrapped here. It only goes back down through the NextEntitySlot setter.
        /// </summary>
        int nextEntitySlot = 0;
        /// <summary>
        /// Copied from Global by the field initializer, which runs before the constructor body.
        /// Changing the global value later does not resize an existing pool.
        /// </summary>
        int MAX_ENTITIES = Global.entityPoolSize;
        /// <summary>
        /// Also used to wrap the enemy cursor after a hit. It equals enemyArray.Count only while
        /// the list keeps the length the constructor gave it.
        /// </summary>
        int MAX_ENEMIES = Global.enemyCount;
        /// <summary>
        /// Read only as player.level.StageName, when a talker case looks up its dialogue. The
        /// write-only Player property can replace it.
        /// </summary>
        private Player player;
        /// <summary>
        /// Texture passed to every pooled object at construction and to every reconstruct call. The
        /// Texture property reads and writes this same field, so setting it changes what later
        /// LoadTile and LoadEnemyTile calls pass.
        /// </summary>
        public Texture2D texture;
        private List<Path> paths = new List<Path>();

        // Constructor that takes in an entity texture
        public EntityFactory(Texture2D entityTexture, Player player)
        {
            // The player may still be replaced through the Player property. Its level must be set
            // before any talker enemy is requested, because those cases read
            // player.level.StageName.
            this.player = player;
            this.texture = entityTexture;
            // Allocates every entity slot up front. Each slot gets the same placeholder arguments
            // (zero position, white, animation "0", impassable collision) and waits until LoadTile
            // reconstructs it for a real tile type.
            for (int i = 0; i < MAX_ENTITIES; i++)
            {
                Entity entity = new Entity(Vector2.Zero, Vector2.Zero, Color.White, entityTexture, 0f,
                    Vector2.One, SpriteEffects.None, 0f, false, false, false, false, 0, 0f, AnimationFactory.getAnimation("0"), CollisionType.Impassable, null);
                // Each pooled object keeps a reference to the factory that owns its slot.
                entity.entityFactory = this;
                entityArray.Add(entity);
            }

            // The enemy pool is filled the same way with MAX_ENEMIES placeholders, each also
            // pointing back at this factory.
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                Enemy enemy = new Enemy(Vector2.Zero, Vector2.Zero, Color.White, entityTexture, 0f,
                    Vector2.One, SpriteEffects.None, 0f, false, false, false, false, 0, 0f, AnimationFactory.getAnimation("0"), CollisionType.Impassable, null, 0, 0f, EnemyType.Normal);
                enemy.entityFactory = this;
                enemyArray.Add(enemy);
            }
        }

        // Returns the list of Entities.
        public List<Entity> EntityArray()
        {
            // Returns the live pool, not a copy. Adding or removing items changes the Count that
            // the wrapping searches divide by.
            return entityArray;
        }

        // Returns the list of Enemies.
        public List<Enemy> EnemyArray()
        {
            // Returns the live enemy pool, not a copy. It is the same list that getAvailableEnemy
            // and makeInvisible walk.
            return enemyArray;
        }

        // Gets an enemy from the list that is not being used, searching from the cursor and
        // wrapping past the pool's end.
        public Enemy getAvailableEnemy()
        {
            // n limits the search to Count probes, so each slot is tried at most once. i starts at
            // the cursor reduced into range and wraps with % Count. Example with 4 slots and
            // cursor 3: the probes go 3, 0, 1, 2. If no slot is free the loop ends and null is
            // returned. A pool with zero slots makes the modulo in this header throw
            // DivideByZeroException.
            for (int n = 0, i = nextEnemySlot % enemyArray.Count; n < enemyArray.Count; n++, i = (i + 1) % enemyArray.Count)
            {
                // Keeps the cursor in 0..Count-1 before the increment and wrap below, so a value
                // left at or above Count by the setter is brought back first.
                nextEnemySlot = nextEnemySlot % enemyArray.Count;
                // A slot is free while Visible is false. Setting Visible to true just below is
                // what claims it, so the next search passes over it.
                if (!(enemyArray[i].Visible))
                {
                    // The cursor moves one step from its own old value, not to the slot that was
                    // found. Example with 4 slots: cursor 3, slot 3 busy, slot 0 free. Slot 0 is
                    // returned and the cursor becomes 4 % 4 = 0, so the next search starts at the
                    // slot just claimed and steps past it.
                    nextEnemySlot++;
                    nextEnemySlot = nextEnemySlot % MAX_ENEMIES;
                    enemyArray[i].Visible = true;
                    // Resets every per-use field a previous occupant could have changed: scale,
                    // rotation, layer, timers, attachments, flags, bullet paths and states. A
                    // recycled enemy therefore inherits nothing, and the typed overload only has
                    // to set what its case needs.
                    enemyArray[i].Scale = Vector2.One;
                    enemyArray[i].RotateAmount = 0;
                    enemyArray[i].Rotation = 0;
                    enemyArray[i].ShrinkAmount = new Vector2(0f, 0f);
                    enemyArray[i].Layer = 0f;
                    enemyArray[i].HomingTimer = null;
                    // A new list is assigned rather than the old one cleared, so anything still
                    // holding the previous list keeps its contents.
                    enemyArray[i].Attachments = new List<AnimatedCollisionObject>();
                    enemyArray[i].OkayToUpdatePath = false;
                    enemyArray[i].CollisionEnabled = true;
                    enemyArray[i].IsDoor = false;
                    enemyArray[i].IsWater = false;
                    enemyArray[i].IsLadder = false;
                    enemyArray[i].shootingTimer = null;
                    enemyArray[i].reloadTimer = null;
                    enemyArray[i].shootingLocation = Vector2.Zero;
                    enemyArray[i].Direction = Vector2.Zero;
                    // The two bullet paths are reset in place and BulletPath is cleared. The
                    // shooter cases of the typed overload point BulletPath back at one of these
                    // two after reconstruction.
                    enemyArray[i].ReverseBulletPath.Reset();
                    enemyArray[i].ForwardBulletPath.Reset();
                    enemyArray[i].BulletPath = null;
                    enemyArray[i].enemyState = EnemyState.Normal;
                    enemyArray[i].enemyMoveType = EnemyMoveType.Stationary;
                    enemyArray[i].lockType = LockType.None;
                    enemyArray[i].Locked = false;
                    enemyArray[i].keyType = KeyType.None;
                    enemyArray[i].pickupAble = true;
                    enemyArray[i].damage = 1;
                    enemyArray[i].grabable = true;
                    enemyArray[i].GravityFactor = Vector2.One;
                    // Path state is reset last, after all the plain fields, just before the
                    // claimed enemy is returned.
                    enemyArray[i].ResetPaths();
                    return enemyArray[i];
                }
            }

            // Reached only when every slot has Visible set, that is, when the whole pool is in
            // use.
            return null;
        }

        // Gets an entity from the list that is not being used, searching from the cursor and
        // wrapping past the pool's end.
        public Entity getAvailableEntity()
        {
            // Same bounded, wrapping search as for enemies. Here the cursor is reduced only inside
            // this header, so the stored value keeps growing. Example with 3 slots and cursor 7:
            // the probes start at 7 % 3 = 1, then go to 2 and 0.
            for (int n = 0, i = nextEntitySlot % entityArray.Count; n < entityArray.Count; n++, i = (i + 1) % entityArray.Count)
            {
                // Free means Visible is false. Unlike the enemy search, this method does not set
                // Visible, so the slot stays free to later searches until something else sets that
                // flag.
                if (!(entityArray[i].Visible))
                {
                    // The cursor advances by one per hit no matter which slot matched; the search
                    // above wraps it into the pool.
                    nextEntitySlot++;
                    // Clears only the fields plain entities use: transform, layer, homing timer,
                    // attachments, door/water/ladder flags, lock and gravity factor. Timers,
                    // bullet paths and enemy states belong to the enemy reset.
                    entityArray[i].Scale = Vector2.One;
                    entityArray[i].RotateAmount = 0;
                    entityArray[i].Rotation = 0;
                    entityArray[i].ShrinkAmount = new Vector2(0f, 0f);
                    entityArray[i].Layer = 0f;
                    entityArray[i].HomingTimer = null;
                    entityArray[i].Attachments = new List<AnimatedCollisionObject>();
                    entityArray[i].OkayToUpdatePath = false;
                    entityArray[i].CollisionEnabled = true;
                    entityArray[i].IsDoor = false;
                    entityArray[i].IsWater = false;
                    entityArray[i].IsLadder = false;
                    entityArray[i].lockType = LockType.None;
                    entityArray[i].Locked = false;
                    entityArray[i].GravityFactor = Vector2.One;
                    return entityArray[i];
                }
            }

            // Null when every slot in the entity pool has Visible set.
            return null;
        }

        /// <summary>
        /// Builds an enemy of the given type string. It claims and resets a pooled enemy, hands it
        /// to the level, then either reconstructs it through LoadEnemyTile with per-type arguments
        /// and adjusts fields afterwards, or, for an unmatched string, returns it with only its
        /// level and raw Position set.
        /// </summary>
        public Enemy getAvailableEnemy(Vector2 location, string type, Level level)
        {
            // The claimed enemy is passed to level.addEnemyToEnemies before the switch, so that
            // call happens for every type string, whether or not a case matches it.
            Enemy enemy = getAvailableEnemy();
            level.addEnemyToEnemies(enemy);
            enemy.level = level;
            // Position first takes the raw location. Each matched case then passes LoadEnemyTile a
            // location that it scales to pixels for reconstruct, while an unmatched type keeps
            // this raw value.
            enemy.Position = location;
            // Each case chooses the collision type, the EnemyType, and the movement and
            // acceleration values passed to reconstruct, then sets fields. Those settings must
            // come after LoadEnemyTile, because it sets enemyMoveType to Walker, and a move type
            // set earlier would be lost. A string here can mean something else in the entity
            // overload, since the caller decides which overload to use.
            switch (type)
            {
                // The first three cases differ only in scale. Each is passable, has
                // OkayToUpdatePath on and a zero gravity factor, and the third is also drawn at
                // half size.
                case "663":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Normal, 0, 0f, enemy, null);
                    enemy.OkayToUpdatePath = true;
                    enemy.GravityFactor = new Vector2(0f, 0f);
                    return enemy;
                case "718":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Normal, 0, 0f, enemy, null);
                    enemy.OkayToUpdatePath = true;
                    enemy.GravityFactor = new Vector2(0f, 0f);
                    return enemy;
                case "782":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Normal, 0, 0f, enemy, null);
                    enemy.OkayToUpdatePath = true;
                    enemy.GravityFactor = new Vector2(0f, 0f);
                    enemy.Scale = new Vector2(.5f, .5f);
                    return enemy;
                case "4":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Freezer, -1, 5000f, enemy, null);
                    enemy.GravityFactor = new Vector2(0f, 0f);
                    enemy.enemyMoveType = EnemyMoveType.Walker;
                    enemy.OkayToUpdatePath = true;
                    return enemy;
                // These two share one EnemyType. Both can be neither grabbed nor picked up, and
                // both become Jumpers, which replaces the Walker that LoadEnemyTile set. The
                // second is also doubled in scale.
                case "8":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Jumpy_Spike_Guy, -1, 5000f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.enemyMoveType = EnemyMoveType.Jumper;
                    return enemy;
                case "9":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Shrinker_Grower, -1, 5000f, enemy, null);
                    enemy.enemyMoveType = EnemyMoveType.Walker;
                    return enemy;
                case "11":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Jumpy_Spike_Guy, -1, 5000f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.enemyMoveType = EnemyMoveType.Jumper;
                    enemy.Scale = new Vector2(2, 2);
                    return enemy;
                // The four cases from 14 to 17 are doubled in scale, can be neither grabbed nor
                // picked up, and set GravityFactor to a unit vector on one axis: (0,-1), (0,1),
                // (1,0) and (-1,0) in that order. The first two pass 0 acceleration; the last two
                // pass 5000.
                case "14":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Gravity_Womp_Up, -1, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.enemyMoveType = EnemyMoveType.Walker;
                    enemy.Scale = new Vector2(2, 2);
                    enemy.GravityFactor = new Vector2(0, -1);
                    return enemy;
                case "15":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Gravity_Womp_Down, -1, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.enemyMoveType = EnemyMoveType.Walker;
                    enemy.Scale = new Vector2(2, 2);
                    enemy.GravityFactor = new Vector2(0, 1);
                    return enemy;
                case "16":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Gravity_Womp_Left, -1, 5000f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.enemyMoveType = EnemyMoveType.Walker;
                    enemy.Scale = new Vector2(2, 2);
                    enemy.GravityFactor = new Vector2(1, 0);
                    return enemy;
                case "17":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Gravity_Womp_Right, -1, 5000f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.enemyMoveType = EnemyMoveType.Walker;
                    enemy.Scale = new Vector2(2, 2);
                    enemy.GravityFactor = new Vector2(-1, 0);
                    return enemy;
                // These three need nothing beyond reconstruct, so the LoadEnemyTile result is
                // returned directly.
                case "48":
                    return LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Normal, -1, 5000f, enemy, null);
                case "64":
                    return LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Normal, -1, 5000f, enemy, null);
                case "67":
                    return LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Time_Freezer, -1, 5000f, enemy, null);

                // Shooter that starts in the Shooting state, with oldEnemyState set to the same
                // value, and is made Stationary after LoadEnemyTile made it a Walker. Its shots
                // use ForwardBulletPath. Case 81 is its mirror: the sprite is flipped horizontally
                // and the shots use ReverseBulletPath.
                case "80":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Shooter, 0, 0f, enemy, null);
                    enemy.enemyState = EnemyState.Shooting;
                    enemy.oldEnemyState = EnemyState.Shooting;
                    enemy.enemyMoveType = EnemyMoveType.Stationary;
                    enemy.shootingLocation = new Vector2(0, 0);
                    enemy.shootingTimer = new TimerCustom(1000);
                    enemy.reloadTimer = new TimerCustom(1000);
                    enemy.BulletPath = enemy.ForwardBulletPath;
                    return enemy;

                case "81":
                    // enemy2 refers to the same pooled object as enemy, because LoadEnemyTile
                    // returns the availableEnemy it is given.
                    Enemy enemy2 = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Shooter, 0, 0f, enemy, null);
                    enemy2.enemyState = EnemyState.Shooting;
                    enemy2.oldEnemyState = EnemyState.Shooting;
                    enemy2.enemyMoveType = EnemyMoveType.Stationary;
                    enemy2.shootingLocation = new Vector2(0, 0);
                    enemy2.shootingTimer = new TimerCustom(1000);
                    enemy2.reloadTimer = new TimerCustom(1000);
                    enemy2.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                    enemy2.BulletPath = enemy2.ReverseBulletPath;
                    return enemy2;

                case "88":
                    // A passable type with no gravity and zero damage.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Heart, 0, 0f, enemy, null);
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.damage = 0;
                    return enemy;

                case "139":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Dropper, -1, 0f, enemy, null);
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.damage = 0;
                    return enemy;

                case "140":
                    // Drillable block fixed in place: no direction, no gravity, no damage, and no
                    // grabbing or pickup.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Drillable, 0, 0f, enemy, null);
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    return enemy;

                // The four block types 145, 148, 151 and 154 differ only in keyType. In the entity
                // overload, the tiles 144, 147, 150 and 153 get the matching lockType.
                case "145":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Block, -1, 0f, enemy, null);
                    enemy.keyType = KeyType.Chakra;
                    enemy.damage = 0;
                    return enemy;

                case "148":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Block, -1, 0f, enemy, null);
                    enemy.keyType = KeyType.Lotus;
                    enemy.damage = 0;
                    return enemy;

                case "151":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Block, -1, 0f, enemy, null);
                    enemy.keyType = KeyType.Conch;
                    enemy.damage = 0;
                    return enemy;

                case "154":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Block, -1, 0f, enemy, null);
                    enemy.keyType = KeyType.Mace;
                    enemy.damage = 0;
                    return enemy;

                case "160":
                    return LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Drill, -1, 5000f, enemy, null);

                case "164":
                    return LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.FloorCeilingClinger, -1, 5000f, enemy, null);
                // 165 and 166 are reconstructed as type 164 and so share its setup. 165 is then
                // turned UpsideDown, in both state fields, with GravityFactor (1,-1), and 166 is
                // doubled in scale.
                case "165":
                    enemy = LoadEnemyTile(location, "164", CollisionType.Impassable, level, EnemyType.FloorCeilingClinger, -1, 5000f, enemy, null);
                    enemy.GravityFactor = new Vector2(1,-1);
                    enemy.enemyState = EnemyState.UpsideDown;
                    enemy.oldEnemyState = EnemyState.UpsideDown;
                    return enemy;
                case "166":
                    enemy = LoadEnemyTile(location, "164", CollisionType.Impassable, level, EnemyType.FloorCeilingClinger, -1, 5000f, enemy, null);
                    enemy.Scale = new Vector2(2f, 2f);
                    return enemy;
                case "Bullet":
                    // Unlike the tile-based cases, this location is in pixels: dividing by the
                    // tile size here undoes the multiply in LoadEnemyTile. Example with 16-pixel
                    // tiles: (320, 72) becomes (20, 4.5) and comes back as (320, 72), so a bullet
                    // can start between tile boundaries.
                    Enemy enemy3 = LoadEnemyTile(new Vector2(location.X / Global.TileWidth, location.Y / Global.TileHeight), type, CollisionType.Impassable, level, EnemyType.Bullet, -1, 0f, enemy, null);
                    enemy3.enemyState = EnemyState.Normal;
                    enemy3.enemyMoveType = EnemyMoveType.Stationary;
                    enemy3.Layer = 0f;
                    enemy3.deathTimer = new TimerCustom(10000);
                    return enemy3;

                // Six spike type strings share one setup: damage 1, no gravity, and no pickup or
                // grabbing.
                case "169":
                case "170":
                case "171":
                case "172":
                case "173":
                case "174":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Spike, 0, 0f, enemy, null);
                    enemy.damage = 1;
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    return enemy;

                case "180":
                    // Passable, harmless type with a deathTimer set on it.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Bits, 0, 0f, enemy, null);
                    enemy.damage = 0;
                    enemy.deathTimer = new TimerCustom(10000);
                    return enemy;

                // Same setup as the Drillable block of type 140, but under its own type string, so
                // reconstruct receives "Tooth".
                case "Tooth":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Drillable, 0, 0f, enemy, null);
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.damage = 0;
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    return enemy;
                case "Boss1Eye":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.BossEye, 0, 0f, enemy, null);
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    // The animation is replaced after reconstruct, so the eye starts on the
                    // "Boss1EyeClosed" animation instead of whatever reconstruct chose for this
                    // type string.
                    enemy.CurrentAnimation = AnimationFactory.getAnimation("Boss1EyeClosed");
                    return enemy;
                case "Boss1Chin":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Block, 0, 0f, enemy, null);
                    // Block that keeps a downward gravity factor of (0,1) and does no damage.
                    enemy.GravityFactor = new Vector2(0, 1);
                    enemy.damage = 0;
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    return enemy;

                case "FallingSpike":
                    // Reconstructed with type string "174", shared with one of the plain spike
                    // cases, but given its own EnemyType. It has downward gravity, path updates on
                    // and damage 1.
                    enemy = LoadEnemyTile(location, "174", CollisionType.Impassable, level, EnemyType.SpikeFallingBreakable, 0, 0f, enemy, null);
                    enemy.damage = 1;
                    enemy.GravityFactor = new Vector2(0, 1);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.OkayToUpdatePath = true;
                    return enemy;

                // The two broken-spike pieces mirror each other. The first follows LeftBreakPath;
                // the second follows RightBreakPath and is flipped vertically. Both keep
                // GravityFactor (1,1) and damage 1.
                case "BrokenSpike1":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.SpikeFallingBreakableBits, 0, 0f, enemy, null);
                    enemy.damage = 1;
                    enemy.GravityFactor = new Vector2(1, 1);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.OkayToUpdatePath = true;
                    enemy.PathMove = enemy.LeftBreakPath;
                    return enemy;

                case "BrokenSpike2":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.SpikeFallingBreakableBits, 0, 0f, enemy, null);
                    enemy.damage = 1;
                    enemy.GravityFactor = new Vector2(1, 1);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.OkayToUpdatePath = true;
                    enemy.PathMove = enemy.RightBreakPath;
                    enemy.SpriteEffectsRef = SpriteEffects.FlipVertically;
                    return enemy;

                // Talker groups all load the same passable, harmless, immovable setup. They differ
                // only in the dialogue key and in whether they start Watching or Not_Watching. The
                // dialogue is looked up by key and by the player's current StageName, not by the
                // level argument, so player and player.level must both be set.
                case "186":
                case "187":
                case "202":
                case "203":
                case "218":
                case "219":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("VishnuKurma", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    return enemy;
                case "286":
                case "287":
                case "318":
                case "319":
                case "350":
                case "351":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("VishnuVaraha", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    return enemy;
                // From here the talker groups start in the Watching state. The groups above start
                // Not_Watching.
                case "188":
                case "204":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Woman", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "189":
                case "205":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Parish", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "190":
                case "206":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Adam", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "574":
                case "606":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Konrad", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "575":
                case "607":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Lincoln", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "220":
                case "252":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Matchstick", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "221":
                case "253":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Hermit", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "222":
                case "254":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("GreenChick", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "223":
                case "255":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Stephanie", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                // 230 and 246 use the same dialogue key and identical settings.
                case "230":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("BanjoMike", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "246":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("BanjoMike", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "233":
                case "249":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Maiden", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "256":
                    // The three Fire types (256, 264, 296) ignore gravity and sit at layer .011.
                    // 256 follows UpAndDownPath2; 264 and 296 follow DownAndUpPath.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Fire, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.PathMove = enemy.UpAndDownPath2;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    return enemy;
                case "264":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Fire, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.PathMove = enemy.DownAndUpPath;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    return enemy;
                case "270":
                    // Rock_Walker keeps the Walker move type from LoadEnemyTile and is put on
                    // layer 0.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Rock_Walker, -1, 5000f, enemy, null);
                    enemy.Layer = 0f;
                    return enemy;
                case "284":
                case "316":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("GreenDude", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "285":
                case "317":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Chancellor", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "296":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Fire, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.PathMove = enemy.DownAndUpPath;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    return enemy;
                case "304":
                    // 304 and 305 are passable spawn points with no gravity at layer .011. They
                    // differ only in EnemyType, right or left.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Right_Water_Spawn, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = Vector2.Zero;
                    return enemy;
                case "305":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Left_Water_Spawn, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = Vector2.Zero;
                    return enemy;
                case "428":
                    // Fireball shooter. Like the shooters above, it starts with both state fields
                    // set to Shooting and two TimerCustom(1000) timers. The left-facing version
                    // (429) is the same except that its damage is 0.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Fireball_Shooter_Right, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.shootingTimer = new TimerCustom(1000);
                    enemy.reloadTimer = new TimerCustom(1000);
                    enemy.enemyState = EnemyState.Shooting;
                    enemy.oldEnemyState = EnemyState.Shooting;
                    return enemy;
                case "LeftHand":
                case "RightHand":
                    // LeftHand and RightHand both get EnemyType.LeftHand and identical settings,
                    // including the 350 and 500 timer lengths and a shootingLocation of (20, 50).
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.LeftHand, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.PathMove = enemy.UpAndDownPath2;
                    enemy.shootingTimer = new TimerCustom(350);
                    enemy.reloadTimer = new TimerCustom(500);
                    enemy.enemyState = EnemyState.Shooting;
                    enemy.oldEnemyState = EnemyState.Shooting;
                    enemy.damage = 0;
                    enemy.shootingLocation = new Vector2(20, 50);
                    return enemy;
                case "Foot":
                    // Starts in Moving_Left_and_Right, set in both state fields, with no gravity
                    // and no damage.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Foot, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.damage = 0;
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.enemyState = EnemyState.Moving_Left_and_Right;
                    enemy.oldEnemyState = EnemyState.Moving_Left_and_Right;
                    return enemy;
                case "429":
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Fireball_Shooter_Left, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.shootingTimer = new TimerCustom(1000);
                    enemy.reloadTimer = new TimerCustom(1000);
                    enemy.enemyState = EnemyState.Shooting;
                    enemy.oldEnemyState = EnemyState.Shooting;
                    enemy.damage = 0;
                    return enemy;
                case "460":
                case "528":
                    // Like Bullet, these take pixel coordinates, which are divided down before
                    // LoadEnemyTile scales them back. They start with Direction (-200, 0) and
                    // GravityFactor (1, 0), and the second Layer assignment, 0, is the value that
                    // stays.
                    enemy = LoadEnemyTile(new Vector2(location.X / Global.TileWidth,
                        location.Y / Global.TileHeight), type, CollisionType.Impassable, level, EnemyType.Fireball_Left, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Direction = new Vector2(-200f, 0);
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = new Vector2(1f, 0);
                    enemy.Layer = 0.000f;
                    enemy.OkayToUpdatePath = true;
                    return enemy;
                case "461":
                    // Passable, with no gravity, and neither grabbable nor pickable.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Invisible_Flipper, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = Vector2.Zero;
                    return enemy;
                case "492":
                    // Passable type that starts Frozen in both state fields, with no gravity and
                    // zero damage.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Ice, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = 0f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.enemyState = EnemyState.Frozen;
                    enemy.oldEnemyState = EnemyState.Frozen;
                    enemy.damage = 0;
                    return enemy;
                case "AttackMode2Left":
                    // The two AttackMode2 cases take pixel coordinates, become Flyers after
                    // LoadEnemyTile set Walker, and use GravityFactor (1,1). They differ only in
                    // EnemyType.
                    enemy = LoadEnemyTile(new Vector2(location.X / Global.TileWidth,
                        location.Y / Global.TileHeight), type, CollisionType.Impassable, level, EnemyType.BossFireBallLeft, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = new Vector2(1f, 1f);
                    enemy.Layer = 0f;
                    enemy.OkayToUpdatePath = true;
                    enemy.enemyMoveType = EnemyMoveType.Flyer;
                    return enemy;
                case "AttackMode2Right":
                    enemy = LoadEnemyTile(new Vector2(location.X / Global.TileWidth,
                        location.Y / Global.TileHeight), type, CollisionType.Impassable, level, EnemyType.BossFireBallRight, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = new Vector2(1f, 1f);
                    enemy.Layer = 0f;
                    enemy.OkayToUpdatePath = true;
                    enemy.enemyMoveType = EnemyMoveType.Flyer;
                    return enemy;
                case "Boss2Shooting":
                    // Reuses EnemyType.Fireball_Left but moves along Y: Direction (0, 200) with
                    // GravityFactor (0, 1). Its location is in pixels, as in the cases above.
                    enemy = LoadEnemyTile(new Vector2(location.X / Global.TileWidth,
                        location.Y / Global.TileHeight), type, CollisionType.Impassable, level, EnemyType.Fireball_Left, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Direction = new Vector2(0f, 200);
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = new Vector2(0f, 1f);
                    enemy.Layer = 0.000f;
                    enemy.OkayToUpdatePath = true;
                    return enemy;
                case "SmokeLeft":
                    // Both smoke cases reconstruct with the shared type string "Smoke" from pixel
                    // coordinates. The right-hand one is flipped horizontally.
                    enemy = LoadEnemyTile(new Vector2(location.X / Global.TileWidth,
                        location.Y / Global.TileHeight), "Smoke", CollisionType.Passable, level, EnemyType.Smoke, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Direction = new Vector2(0f, 0);
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = new Vector2(0f, 0f);
                    enemy.Layer = 0.000f;
                    enemy.OkayToUpdatePath = true;
                    return enemy;
                case "SmokeRight":
                    enemy = LoadEnemyTile(new Vector2(location.X / Global.TileWidth,
                        location.Y / Global.TileHeight), "Smoke", CollisionType.Passable, level, EnemyType.Smoke, 0, 0f, enemy, null);
                    enemy.grabable = false;
                    enemy.pickupAble = false;
                    enemy.Direction = new Vector2(0f, 0);
                    enemy.Layer = .011f;
                    enemy.ObeyGravity = false;
                    enemy.GravityFactor = new Vector2(0f, 0f);
                    enemy.Layer = 0.000f;
                    enemy.OkayToUpdatePath = true;
                    enemy.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                    return enemy;
                case "474":
                    // Drillable block like type 140, but drawn at double scale.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Drillable, 0, 0f, enemy, null);
                    enemy.Direction = Vector2.Zero;
                    enemy.Scale = new Vector2(2, 2);
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    return enemy;
                case "520":
                    // Pulsating passable block at scale 2, with Origin (8, 8) and layer
                    // Global.enemyLayer. The next two block groups repeat this setup at scales
                    // 1.25 and 1.5.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Block, 0, 0f, enemy, null);
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    enemy.Origin = new Vector2(8, 8);
                    enemy.Scale = new Vector2(2, 2);
                    enemy.Layer = Global.enemyLayer;
                    enemy.Pulsate = true;
                    return enemy;
                case "518":
                case "553":
                case "582":
                case "584":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Block, 0, 0f, enemy, null);
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    enemy.Origin = new Vector2(8, 8);
                    enemy.Scale = new Vector2(1.25f, 1.25f);
                    enemy.Layer = Global.enemyLayer + .000000001f;
                    enemy.Pulsate = true;
                    return enemy;
                case "524":
                case "525":
                case "556":
                case "557":
                case "588":
                case "589":
                    // These talker groups return to the Not_Watching starting state.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("VishnuNarasimha", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    return enemy;
                case "526":
                case "527":
                case "558":
                case "559":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Warlock", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    return enemy;
                case "551":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Block, 0, 0f, enemy, null);
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    enemy.Origin = new Vector2(8, 8);
                    enemy.Scale = new Vector2(1.5f, 1.5f);
                    enemy.Layer = Global.enemyLayer + .00000000001f;
                    enemy.Pulsate = true;
                    return enemy;
                case "Boss3Eye":
                    // Fixed in place, with no gravity, and neither grabbable nor pickable.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Boss3Eye, 0, 0f, enemy, null);
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    return enemy;
                case "736":
                    // Reconstructed with the type string "Rain" instead of the incoming number. It
                    // has no gravity and does no damage.
                    enemy = LoadEnemyTile(location, "Rain", CollisionType.Passable, level, EnemyType.Bits, 0, 0f, enemy, null);
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.damage = 0;
                    return enemy;
                case "WarlockDying":
                    enemy = LoadEnemyTile(location, "WarlockDying", CollisionType.Passable, level, EnemyType.Normal, 0, 0f, enemy, null);
                    enemy.GravityFactor = Vector2.Zero;
                    enemy.damage = 0;
                    // These two flags are set on the CurrentAnimation object present after
                    // reconstruct. The egg and queen group below sets them the same way.
                    enemy.CurrentAnimation.HoldLastFrame = true;
                    enemy.CurrentAnimation.Looped = false;
                    return enemy;
                case "280":
                case "281":
                case "282":
                case "312":
                case "314":
                case "344":
                case "346":
                case "376":
                case "377":
                case "378":
                case "347":
                case "379":
                    // Impassable, harmless, immovable blocks that start Not_Watching. The group
                    // that follows is the passable counterpart, with the same animation flags as
                    // the type above.
                    enemy = LoadEnemyTile(location, type, CollisionType.Impassable, level, EnemyType.Block, 0, 0f, enemy, null);
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    enemy.Layer = Global.enemyLayer + .00000000001f;
                    return enemy;
                case "UpperLeftEgg":
                case "UpperRightEgg":
                case "UpperMiddle":
                case "LowerMiddle":
                case "MiddleUpperLeftEgg":
                case "MiddleUpperRightEgg":
                case "MiddleLowerLeftEgg":
                case "MiddleLowerRightEgg":
                case "LowerLeftEgg":
                case "LowerRightEgg":
                case "QueenTopMutating":
                case "QueenBottomMutating":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Block, 0, 0f, enemy, null);
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    enemy.Layer = Global.enemyLayer + .00000000001f;
                    enemy.CurrentAnimation.HoldLastFrame = true;
                    enemy.CurrentAnimation.Looped = false;
                    return enemy;
                case "283":
                case "315":
                    // Talker that starts Watching. The final group below starts Not_Watching.
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("Queen1", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Watching;
                    return enemy;
                case "529":
                case "530":
                case "531":
                case "561":
                case "562":
                case "563":
                case "593":
                case "594":
                case "595":
                case "625":
                case "626":
                case "627":
                case "657":
                case "658":
                case "659":
                case "754":
                case "755":
                case "786":
                case "787":
                    enemy = LoadEnemyTile(location, type, CollisionType.Passable, level, EnemyType.Talker, 0, 0f, enemy, ScreenManager.getDialogue("BuffaloDemon", player.level.StageName));
                    enemy.Direction = Vector2.Zero;
                    enemy.GravityFactor = new Vector2(0, 0);
                    enemy.pickupAble = false;
                    enemy.grabable = false;
                    enemy.damage = 0;
                    enemy.enemyState = EnemyState.Not_Watching;
                    return enemy;
            }

            // Reached only for type strings with no case. The enemy has been claimed, made visible
            // and handed to the level, and its Position holds the raw location, but it was never
            // reconstructed.
            return enemy;
        }

        // Gets an entity from the list that is not being used.
        // When called marks it as being used.
        public Entity getAvailableEntity(Vector2 location, string type, Level level)
        {
            // Claims and resets a pooled entity and gives it the raw location. Each case then
            // rebuilds it at the tile's pixel position through LoadTile and returns the same
            // object.
            Entity e = getAvailableEntity();
            e.Position = location;

            // Type strings are grouped by the collision type passed to LoadTile. A few groups also
            // set a flag or a Direction once LoadTile has returned.
            switch (type)
            {
                // Solid tiles: reconstructed with Impassable collision and no further changes.
                case "11":
                case "4":
                case "6":
                case "17":
                case "20":
                case "26":
                case "27":
                case "28":
                case "29":
                case "30":
                case "31":
                case "32":
                case "33":
                case "34":
                case "35":
                case "36":
                case "37":
                case "38":
                case "41":
                case "43":
                case "57":
                case "58":
                case "59":
                case "60":
                case "61":
                case "62":
                case "63":
                case "77":
                case "78":
                case "79":
                case "90":
                case "91":
                case "92":
                case "94":
                case "95":
                case "104":
                case "105":
                case "106":
                case "107":
                case "114":
                case "128":
                case "129":
                case "130":
                case "131":
                case "132":
                case "133":
                case "134":
                case "135":
                case "136":
                case "137":
                case "138":
                case "141":
                case "142":
                case "156":
                case "157":
                case "158":
                case "159":
                case "181":
                case "182":
                case "183":
                case "197":
                case "198":
                case "199":
                case "213":
                case "214":
                case "215":
                case "226":
                case "227":
                case "228":
                case "229":
                case "242":
                case "243":
                case "244":
                case "245":
                case "260":
                case "261":
                case "262":
                case "263":
                case "268":
                case "269":
                case "292":
                case "293":
                case "294":
                case "295":
                case "300":
                case "301":
                case "322":
                case "323":
                case "324":
                case "325":
                case "332":
                case "333":
                case "364":
                case "384":
                case "398":
                case "399":
                case "400":
                case "401":
                case "402":
                case "403":
                case "404":
                case "409":
                case "410":
                case "411":
                case "414":
                case "416":
                case "417":
                case "418":
                case "419":
                case "420":
                case "421":
                case "430":
                case "431":
                case "432":
                case "433":
                case "434":
                case "435":
                case "436":
                case "441":
                case "442":
                case "443":
                case "444":
                case "445":
                case "446":
                case "447":
                case "452":
                case "453":
                case "462":
                case "463":
                case "465":
                case "466":
                case "467":
                case "468":
                case "469":
                case "470":
                case "471":
                case "472":
                case "473":
                case "475":
                case "481":
                case "484":
                case "485":
                case "494":
                case "495":
                case "499":
                case "500":
                case "501":
                case "502":
                case "503":
                case "504":
                case "505":
                case "506":
                case "507":
                case "570":
                case "636":
                case "664":
                case "665":
                case "668":
                case "699":
                case "700":
                case "701":
                case "599":
                case "631":
                    return LoadTile(location, type, CollisionType.Impassable, level, e);

                // Passable tiles with no extra flags.
                case "637":
                case "669":
                case "0":
                case "1":
                case "2":
                case "3":
                case "5":
                case "9":
                case "10":
                case "16":
                case "18":
                case "19":
                case "21":
                case "22":
                case "23":
                case "24":
                case "25":
                case "39":
                case "40":
                case "46":
                case "49":
                case "50":
                case "51":
                case "55":
                case "56":
                case "93":
                case "98":
                case "99":
                case "100":
                case "101":
                case "102":
                case "103":
                case "108":
                case "109":
                case "115":
                case "116":
                case "117":
                case "118":
                case "119":
                case "120":
                case "121":
                case "122":
                case "123":
                case "124":
                case "125":
                case "176":
                case "177":
                case "179":
                case "192":
                case "193":
                case "195":
                case "208":
                case "209":
                case "224":
                case "225":
                case "320":
                case "321":
                case "352":
                case "353":
                case "354":
                case "355":
                case "386":
                case "387":
                case "388":
                case "389":
                case "390":
                case "391":
                case "396":
                case "397":
                case "412":
                case "413":
                case "415":
                case "476":
                case "477":
                case "478":
                case "508":
                case "509":
                case "510":
                case "536":
                case "537":
                case "538":
                case "539":
                case "540":
                case "541":
                case "542":
                case "497":
                case "565":
                case "566":
                case "567":
                case "666":
                case "667":
                case "600":
                case "601":
                case "602":
                case "603":
                case "604":
                case "605":
                case "632":
                case "633":
                case "634":
                case "635":
                case "568":
                case "569":
                case "571":
                case "572":
                case "573":
                case "696":
                case "697":
                case "698":
                case "638":
                case "670":
                case "671":
                case "796":
                case "797":
                case "798":
                case "799":
                case "827":
                case "828":
                case "829":
                case "830":
                case "831":
                case "859":
                case "860":
                case "861":
                    return LoadTile(location, type, CollisionType.Passable, level, e);

                // Tiles given CollisionType.Platform.
                case "7":
                case "8":
                case "42":
                case "52":
                case "53":
                case "54":
                case "533":
                case "534":
                case "535":
                    return LoadTile(location, type, CollisionType.Platform, level, e);

                // Each lock tile (144, 147, 150, 153) gets the lockType matching the keyType of
                // the enemy blocks 145, 148, 151 and 154. The tiles between them (146, 149, 152,
                // 155) stay plain impassable.
                case "144":
                    e = LoadTile(location, type, CollisionType.Impassable, level, e);
                    e.lockType = LockType.Chakra;
                    return e;
                case "146":
                    return LoadTile(location, type, CollisionType.Impassable, level, e);
                case "147":
                    e = LoadTile(location, type, CollisionType.Impassable, level, e);
                    e.lockType = LockType.Lotus;
                    return e;
                case "149":
                    return LoadTile(location, type, CollisionType.Impassable, level, e);
                case "150":
                    e = LoadTile(location, type, CollisionType.Impassable, level, e);
                    e.lockType = LockType.Conch;
                    return e;
                case "152":
                    return LoadTile(location, type, CollisionType.Impassable, level, e);
                case "153":
                    e = LoadTile(location, type, CollisionType.Impassable, level, e);
                    e.lockType = LockType.Mace;
                    return e;
                case "155":
                    return LoadTile(location, type, CollisionType.Impassable, level, e);

                // Passable tiles marked as doors.
                case "96":
                case "97":
                case "112":
                case "113":
                case "175":
                case "178":
                case "184":
                case "185":
                case "200":
                case "201":
                case "191":
                case "194":
                    e = LoadTile(location, type, CollisionType.Passable, level, e);
                    e.IsDoor = true;
                    return e;

                // Passable water with no Direction set.
                case "44":
                case "45":
                case "143":
                    e = LoadTile(location, type, CollisionType.Passable, level, e);
                    e.IsWater = true;
                    return e;

                // The three water pairs that follow differ only in Direction, which has magnitude
                // 2: +X for 302/303, -X for 405/406 and +Y for 335/437.
                case "302":
                case "303":
                    e = LoadTile(location, type, CollisionType.Passable, level, e);
                    e.IsWater = true;
                    e.Direction = new Vector2(2, 0);
                    return e;

                case "405":
                case "406":
                    e = LoadTile(location, type, CollisionType.Passable, level, e);
                    e.IsWater = true;
                    e.Direction = new Vector2(-2, 0);
                    return e;

                case "335":
                case "437":
                    e = LoadTile(location, type, CollisionType.Passable, level, e);
                    e.IsWater = true;
                    e.Direction = new Vector2(0, 2);
                    return e;

                // Passable tiles marked as ladders.
                case "385":
                case "464":
                case "496":
                    e = LoadTile(location, type, CollisionType.Passable, level, e);
                    e.IsLadder = true;
                    return e;

                default:
                    // Unknown types return the claimed entity with only Position set. It is not
                    // reconstructed and keeps the reset values.
                    return e;
            }
        }

        // Places the entity at the bottom center of the given tile and reconstructs it.
        public Entity LoadTile(Vector2 location, string type, CollisionType collisionType, Level level, Entity availableEntity)
        {
            // location holds tile indices. The casts truncate toward zero, so (3.7, 2.2) reads as
            // tile (3, 2). GetBounds then turns the indices into that tile's pixel rectangle.
            int x = (int)location.X;
            int y = (int)location.Y;

            // reconstruct receives the GetBottomCenter point of the tile rectangle, whereas
            // LoadEnemyTile uses the tile's top-left corner.
            Vector2 position = GetBounds(x, y).GetBottomCenter();

            // The pooled entity is rebuilt in place and the same object is returned, so the
            // caller's reference and the return value are interchangeable.
            availableEntity.reconstruct(position, texture, type, collisionType, level);

            return availableEntity;
        }

        // Reconstructs the enemy at the given tile position with its collision type and dialogue.
        public Enemy LoadEnemyTile(Vector2 location, string type, CollisionType collisionType, Level level, EnemyType enemyType, int movement, float moveAcceleration, Enemy availableEnemy, string[] dialogue)
        {
            // Scales tile units to pixels without rounding, so fractional locations land between
            // tiles. Example with 16×16 tiles: (5, 3) gives (80, 48), the top-left corner of that
            // tile.
            Vector2 position = new Vector2(location.X * Global.TileWidth, location.Y * Global.TileHeight);
            availableEnemy.reconstruct(position, texture, type, collisionType, level, enemyType, movement, moveAcceleration, dialogue);
            // Every enemy leaves here as a Walker. Callers that need a different move type must
            // set it after this call, as the Jumper, Stationary and Flyer cases do.
            availableEnemy.enemyMoveType = EnemyMoveType.Walker;
            return availableEnemy;
        }

        // Returns a Rectangle depicting the location of a tile given the index of the TileSetMap.
        public Rectangle GetBounds(int x, int y)
        {
            // Example with 16×16 tiles: indices (3, 2) give a 16×16 rectangle at (48, 32).
            // Negative indices give negative coordinates, because no clamping is done.
            return new Rectangle(
                x * Global.TileWidth, y * Global.TileHeight,
                Global.TileWidth, Global.TileHeight);
        }

        /// <summary>
        /// Reads and writes the same field as the public texture member.
        /// </summary>
        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// Write-only. It replaces the player whose level supplies the stage name for dialogue
        /// lookups.
        /// </summary>
        public Player Player
        {
            set { player = value; }
        }

        /// <summary>
        /// Accepts any int. getAvailableEnemy reduces it with % before indexing, but C# keeps the
        /// sign of a negative operand, so values set here need to be non-negative.
        /// </summary>
        public int NextEnemySlot
        {
            get { return nextEnemySlot; }
            set { nextEnemySlot = value; }
        }

        /// <summary>
        /// The only way this cursor goes down. The modulo in getAvailableEntity's loop header maps
        /// any non-negative value into the pool.
        /// </summary>
        public int NextEntitySlot
        {
            get { return nextEntitySlot; }
            set { nextEntitySlot = value; }
        }

        /// <summary>
        /// Gives an enemy back by clearing Visible on its slot, which getAvailableEnemy then treats
        /// as free. The slots are compared with == in order and the scan stops at the first match,
        /// so an enemy from outside this pool changes nothing. The enemy cursor is not moved and no
        /// level call is made here.
        /// </summary>
        public void makeInvisible(Enemy enemy)
        {
            for (int i = 0; i < enemyArray.Count; i++)
            {
                if (enemyArray[i] == enemy)
                {
                    enemyArray[i].Visible = false;
                    return;
                }
            }
        }
    }
}
